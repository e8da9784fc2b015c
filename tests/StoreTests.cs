/*
 * Builds store and reward widgets in code with Make and Add, then drives them with taps and engine
 * time to check labels, icons, tweens and the screen mask. PaymentItem is checked with a filled
 * offer and an empty one. BuyMoreView is followed through a timed shine cycle, and CouponReward is
 * refilled, cleared, shown and closed.
 */
using System.Collections.Generic;
using PrivetorLab.KPay;
using PureMVC.Interfaces;
using UnityEngine;
using Xunit;

public class StoreTests : SceneTest
{
	/// <summary>
	/// The special label and its background start hidden, so a test can see SetContents switch them
	/// on.
	/// </summary>
	static PaymentItem Item()
	{
		return Make<PaymentItem>(p =>
		{
			p.gems = Add<UILabel>("Gems");
			p.gemsIcon = Add<UITexture>("Icon");
			p.cost = Add<UILabel>("Cost");
			p.guildPoint = Add<UILabel>("Guild");
			p.special = Add<UILabel>("Special");
			p.specialbg = Add<UISprite>("SpecialBg");
			p.special.gameObject.SetActive(false);
			p.specialbg.gameObject.SetActive(false);
		});
	}

	[Fact]
	public void StoreItemShowsItsPayoutPriceAndIconAndAnswersATap()
	{
		PaymentItem item = Item();
		var taps = new List<PaymentItem>();
		item.onGemsItemClick = taps.Add;

		item.SetContents(new PayoutVO.Payout { currency = 500, guildGiftPoint = 20, itunes_productid = "com.cardgame.gems_small", special = "Best value" });
		// The price comes only from the store product; without this call the cost label stays
		// empty, as the next test expects.
		item.UpdatePrice(new KPayProduct { formattedPrice = "$4.99" });
		Engine.Step();
		UICamera.Click(item.gameObject);

		Assert.Equal(new[] { "500", "+20 guild gift points", "$4.99", "Best value" }, new[] { item.gems.text, item.guildPoint.text, item.cost.text, item.special.text });
		Assert.True(item.special.gameObject.activeSelf && item.specialbg.gameObject.activeSelf);
		// The icon is named after the last dot-separated part of the product id:
		// com.cardgame.gems_small gives gems_small.
		Assert.Equal("gems_small", item.gemsIcon.mainTexture.name);
		Assert.Equal(new[] { item }, taps);
		item.Clean();
		// Clean releases the icon texture.
		Assert.Null(item.gemsIcon.mainTexture);
	}

	[Fact]
	public void StoreItemWithoutGuildPointsDotOrBannerShowsNone()
	{
		PaymentItem item = Item();

		// This id has no dot, and the test expects no icon for it; zero guild points and an empty
		// special leave their labels blank or hidden.
		item.SetContents(new PayoutVO.Payout { currency = 80, guildGiftPoint = 0, itunes_productid = "gems_small", special = "" });

		Assert.Equal("", item.guildPoint.text);
		Assert.Null(item.gemsIcon.mainTexture);
		Assert.False(item.special.gameObject.activeSelf);
		Assert.Equal("", item.cost.text);
	}

	static GameObject Star()
	{
		// Stars start inactive with their tweens off, so the timeline can show when each one is
		// switched on.
		var star = new GameObject("Star");
		star.AddComponent<TweenRotation>().enabled = false;
		star.AddComponent<TweenScale>().enabled = false;
		star.SetActive(false);
		return star;
	}

	[Fact]
	public void BuyMoreSendsBuyGemsOnTapAndShinesEverySevenSeconds()
	{
		StartGame();
		List<INotification> buys = Record("module_buy_gems");
		BuyMoreView buy = Make<BuyMoreView>(b =>
		{
			b.star1 = Star();
			b.star2 = Star();
			b.lightTween = Add<TweenPosition>("Light");
			b.sparkTween = Add<TweenAlpha>("Spark");
			b.lightTween.enabled = b.sparkTween.enabled = false;
		});

		Engine.Step();
		UICamera.Click(buy.gameObject);
		Assert.Single(buys);
		// The spark starts at once on the tap, which is the start of the cycle.
		Assert.True(buy.sparkTween.enabled);
		// Times add up from the tap: star1 at 0.8 s, star2 at 1.8 s, light at 2.8 s, all off at
		// 3.8 s, and the spark again at 3.8 + 3.2 = 7.0 s, one seven-second cycle.
		Engine.Run(0.8f);
		Assert.True(buy.star1.activeSelf && buy.star1.GetComponent<TweenScale>().enabled);
		Assert.False(buy.star2.activeSelf);
		Engine.Run(1f);
		Assert.True(buy.star2.activeSelf);
		Assert.False(buy.lightTween.enabled);
		Engine.Run(1f);
		Assert.True(buy.lightTween.enabled);
		Engine.Run(1f);
		Assert.False(buy.star1.activeSelf || buy.star2.activeSelf);
		Assert.False(buy.sparkTween.enabled);
		Engine.Run(3.2f);
		Assert.True(buy.sparkTween.enabled);
	}

	[Fact]
	public void CouponRewardsListEachRewardAndToggleWithTheScreenMask()
	{
		MainContainer main = StartGame();
		CouponReward coupon = Make<CouponReward>(c =>
		{
			c.grid = Add<UIGrid>("Grid");
			c.rewardPrefab = Resources.Load("Prefabs/Reward/CommonReward") as GameObject;
		});

		coupon.setContent(new[] { new QuestRewardNewVO { name = "Gems", amount = 50 }, new QuestRewardNewVO { name = "Gold", amount = 900 } });
		Engine.Step();
		CommonReward[] rewards = coupon.grid.GetComponentsInChildren<CommonReward>();
		Assert.Equal(new[] { "Gems x50", "Gold x900" }, System.Array.ConvertAll(rewards, r => r.lb_name.text + " " + r.lb_amount.text));
		// The grid lays the second reward out 200 units along x.
		Assert.Equal(200f, rewards[1].transform.localPosition.x);
		// Each setContent replaces the earlier rewards, and null removes them all.
		coupon.setContent(new[] { new QuestRewardNewVO { name = "Ticket", amount = 1 } });
		Assert.Single(coupon.grid.GetComponentsInChildren<CommonReward>());
		coupon.setContent(null);
		Assert.Empty(coupon.grid.GetComponentsInChildren<CommonReward>());

		// Show turns the shared screen mask on at 0.6 alpha, and closing hides both the coupon and
		// the mask.
		coupon.show();
		Assert.True(main.screenMask.gameObject.activeSelf);
		Assert.Equal(0.6f, main.screenMask.color.a);
		coupon.onCloseClick();
		Assert.False(coupon.gameObject.activeSelf || main.screenMask.gameObject.activeSelf);
	}
}
