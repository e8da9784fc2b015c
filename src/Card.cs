using System;
using UnityEngine;
using PrivetorUtilities;

/// <summary>
/// A small card: its art and its stars; a tap raises clickHandler with the card's data.
/// </summary>
public class Card : MonoBehaviour
{
	public UITexture art;
	public GameObject go_starlist;
	public DeckItemVO mData;

	public event EventHandler<SimpleEventArgs> clickHandler;

	public void SetContent(DeckItemVO vo)
	{
		mData = vo;
		setSmallCardId(vo.id, true);
		int i = 0;
		foreach (Transform star in go_starlist.transform)
		{
			star.gameObject.SetActive(i++ < vo.star);
		}
	}

	/// <summary>
	/// Shows the art of that card. Callers pass true; nothing here reads it.
	/// </summary>
	public void setSmallCardId(int id, bool b)
	{
		Utils.SetTexture(art, "Card/" + id);
	}

	void OnClick()
	{
		if (clickHandler != null)
		{
			clickHandler(this, new SimpleEventArgs(mData));
		}
	}

	/// <summary>
	/// Shows an army card's art. The other arguments are unused here: callers pass null, false, false.
	/// </summary>
	public void SetContent(ArmyCardVO vo, object unused, bool unusedA, bool unusedB)
	{
		setSmallCardId(vo.id, true);
	}
}
