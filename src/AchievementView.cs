using System.Collections.Generic;
using UnityEngine;
using PrivetorUtilities;

/// <summary>
/// Lists the player's achievements, one item each with its name and icon.
/// </summary>
public class AchievementView : MonoBehaviour
{
	public UIGrid grid;
	public GameObject itemPrefab;

	List<UITexture> icons = new List<UITexture>();

	public void SetContent(AchievementVO vo)
	{
		Clear();
		if (vo == null)
		{
			return;
		}
		foreach (AchievementVO.Achievement a in vo.achievements)
		{
			GameObject item = Instantiate(itemPrefab) as GameObject;
			item.transform.parent = grid.transform;
			item.transform.localScale = Vector3.one;
			Utils.SetLabel(item.transform.GetComponentInChildren<UILabel>(), a.name);
			UITexture icon = item.transform.GetComponentInChildren<UITexture>();
			icon.mainTexture = AssetPool.Instance.Get(AssetPoolId.ACHIEVEMENT_ICON, "Achievement/" + a.icon) as Texture;
			icons.Add(icon);
		}
		grid.repositionNow = true;
	}

	/// <summary>
	/// Lets go of the pooled icons, so that the pool can be released.
	/// </summary>
	public void ReleaseItems()
	{
		foreach (UITexture icon in icons)
		{
			icon.mainTexture = null;
		}
		icons.Clear();
	}

	public void Clear()
	{
		Utils.clearAllChild(grid.transform);
	}
}
