/*
 * One gem package entry in the payment list. SetContents fills it from payout data, UpdatePrice
 * later sets the store price, and a click passes the item to onGemsItemClick. The cost label stays
 * blank until UpdatePrice runs.
 */
using System;
using UnityEngine;
using PrivetorLab.KPay;
using PrivetorUtilities;

public class PaymentItem : MonoBehaviour
{
		public delegate void clickDelegate(PaymentItem item);

		public UILabel gems;
		public UITexture gemsIcon;
		public UILabel cost;
		public UISprite light;
		public UILabel guildPoint;
		public UILabel special;
		public UISprite specialbg;
		public UISprite sp;

		public clickDelegate onGemsItemClick;

		public KPayProduct storeData;

		public PayoutVO.Payout payoutData;

		void Awake()
		{
		}

		void Start()
		{
				// Registers the click through UIEventListener, replacing any onClick handler
				// already set on this object.
				UIEventListener.Get(this.gameObject).onClick = this.OnButtonClick;
		}

		public void SetContents(PayoutVO.Payout payout)
		{
				// The guild point label is cleared first, so a payout with no points shows no tip.
				Utils.SetLabel(this.guildPoint, string.Empty);
				this.payoutData = payout;

				if (payout.guildGiftPoint > 0)
				{
						string guildGiftTip = DataStr.getString("guild.gift.getPoints", payout.guildGiftPoint);
						Utils.SetLabel(this.guildPoint, guildGiftTip);
				}

				gems.text = payout.currency.ToString();
				Utils.SetLabel(cost, string.Empty); 

				// The icon name is the last dot-separated part of the product id; for example,
				// "a.b.gems100" loads "Payment/gems100". An id without a dot sets no icon.
				string[] idParts = payout.itunes_productid.Split(new char[] { '.' });
				if (idParts.Length > 1)
				{
						string pic = idParts[idParts.Length - 1];
						
						Utils.SetTexture(this.gemsIcon, "Payment/" + pic);
				}

				// The badge is shown only for non-empty special text; this method never hides it.
				if (!string.IsNullOrEmpty(payout.special))
				{
						this.specialbg.gameObject.SetActive(true);
						this.special.gameObject.SetActive(true);
						Utils.SetLabel(this.special, payout.special);
				}
		}

		/// <summary>
		/// Releases the icon texture through TextureHelper when the icon exists.
		/// </summary>
		public void Clean()
		{
				if (null != gemsIcon)
				{
						TextureHelper.UnloadTexture(gemsIcon);
				}
		}

		public void UpdatePrice(KPayProduct product)
		{
				this.storeData = product;

				Utils.SetLabel(cost, product.formattedPrice);
		}

		public void OnButtonClick(GameObject go)
		{
				if (null != this.onGemsItemClick)
				{
						this.onGemsItemClick(this);
				}
		}

		public void SetActive(bool bActive)
		{
		}
}
