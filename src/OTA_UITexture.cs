public class OTA_UITexture : UITexture
{
	public void SetComboIcon(string skill)
	{
		mainTexture = TextureManager.Instance.GetCombo(skill);
	}

	/// <summary>
	/// Shows the boss's art of that version, which Resources holds as "Boss/{id}_{version}".
	/// </summary>
	public void SetBossRes(string bossId, int version)
	{
		PrivetorUtilities.Utils.SetTexture(this, "Boss/" + bossId + "_" + version);
	}
}
