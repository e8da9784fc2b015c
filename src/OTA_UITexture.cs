public class OTA_UITexture : UITexture
{
	public void SetComboIcon(string skill)
	{
		mainTexture = TextureManager.Instance.GetCombo(skill);
	}
}
