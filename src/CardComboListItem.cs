/*
 * Fills one combo row in the card browser with the combo's name, effect text, icon and a small
 * card for each deck item, then sizes the background to fit. setContent can be called again on the
 * same item: each call destroys the previous cards and icon material before building new ones.
 * Clicks on those cards go to the CardBrowser found among the item's parents, with the clicked
 * card's id.
 */
using UnityEngine;
using System.Collections.Generic;
using PrivetorUtilities;

public class CardComboListItem : MonoBehaviour
{

	public UISlicedSprite sp_bg;
	public UITexture comboIcon;
	public UILabel comboName;
	public UILabel comboEffect;

	public Card cardPrefab;
	public GameObject cardList;
	List<Card> cards = new List<Card>();
	Material iconMaterial;

	public void setContent(ComboItemVO combo)
	{
		
		HDebug.Log("Combo is is " + combo.skill + "\n");

		comboName.text = DataStr.getString("skill.name." + combo.skill);
		Utils.SetLabel(comboEffect, DataStr.getString("skill.effect." + combo.skill) );

		Texture2D t = TextureManager.Instance.GetCombo(combo.skill.ToString());
		
		Shader shader = Shader.Find("Unlit/Transparent Colored");
		// A new material is made on every call, so reusing the item does not change the texture
		// shown by other items; the one made by the previous call is destroyed.
		if (iconMaterial != null)
		{
			Destroy(iconMaterial);
		}
		iconMaterial = new Material(shader);
		comboIcon.material = iconMaterial;
		comboIcon.material.mainTexture = t;
		
		comboIcon.pivot = UIWidget.Pivot.Center;

		// Old cards are destroyed and the list cleared first, so the row holds only the current
		// combo's cards.
		foreach ( Card c in cards )
		{
			DestroyObject(c.gameObject);
		}
		cards.Clear();

		foreach (DeckItemVO it in combo.deckItems)
		{
			Card c = Instantiate(cardPrefab) as Card;
			cards.Add(c);
			c.transform.parent = cardList.transform;	
			c.transform.localPosition = Vector3.zero;
			// Cards are shown at 0.45 of prefab scale (0.25 × 1.8), each placed at the local
			// origin of cardList.
			c.transform.localScale = new Vector3(0.25f*1.8f, 0.25f*1.8f, 1.0f);
			c.clickHandler += OnCardClick;
			
			BoxCollider boxCollider = c.gameObject.AddComponent<BoxCollider>();
			// The collider makes the card clickable, and UIDragPanelContents lets drags on it
			// scroll the containing panel.
			boxCollider.size = new Vector3(126, 126, 1);

			c.gameObject.AddComponent<UIDragPanelContents>();
			
			c.go_starlist.SetActive(false);
			c.SetContent(it);
			
			UITexture icon = c.GetComponentInChildren<UITexture>();
			
			if (icon != null)
			{
				icon.depth = 10;
			}
		}
		
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
		
		// Background height follows the row's content but never drops below 140: content 90 tall
		// gives 140, and content 220 tall gives 220. Width stays 400.
		float bgY = Mathf.Max(140, b.size.y);
		sp_bg.gameObject.transform.localScale = new Vector3(400, bgY, 1);
	
	}

	public void OnCardClick(object sender, SimpleEventArgs args)
	{
		HDebug.Log("card is clicked\n");
		Card c = sender as Card;
		
		CardBrowser browser = NGUITools.FindInParents<CardBrowser>(this.gameObject);
		// A click does nothing when the item has no CardBrowser parent.
		if (browser != null)
		{
			browser.OnComboCardClick(c.mData.id);
		}
	}
}
