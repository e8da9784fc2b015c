/*
 * Exercises the card browser inside the running game. Each test starts the scene prefab and opens
 * the browser by sending one of its notifications. It then clicks its parts, advances the clock
 * and checks the panel, the card shown, the combo icons and the notifications recorded from the
 * facade. Tutorial state lives in static fields, so the constructor resets it before starting, and
 * tests needing a tutorial stage set it again before opening the browser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OTA;
using PureMVC.Interfaces;
using UnityEngine;
using Xunit;

public class CardBrowserTests : SceneTest
{
	readonly MainContainer main;
	readonly CardBrowser browser;

	public CardBrowserTests()
	{
		// These tutorial fields are static and outlive a test, so they are reset before the game
		// starts.
		FTEProxy.curStageID = null;
		FTEProxy.lastCompleteStage = -1;
		FTEMediator.bIsInFTEScreen = false;
		main = StartGame();
		browser = Browser;
	}

	static DeckItemVO Data(int id)
	{
		return GDSProxy.Instance.gds_GetDeckItemVO(id);
	}

	static object[] Bodies(List<INotification> seen)
	{
		// Tutorial commands and toolbar notifications become "name body", so a show and a hide of
		// the same tag can be told apart; other notifications give the body alone.
		return seen.Select(n => n.Name.StartsWith("fte_command") || n.Name.Contains("SideToolBar") ? n.Name + " " + n.Body : n.Body).ToArray();
	}

	string[] Panel()
	{
		// The nine labels are read in a fixed order, which the expected arrays follow.
		return new[] { browser.lb_name, browser.lb_rare, browser.lb_lv, browser.lb_maxLv, browser.lb_skill_name, browser.lb_skill_desc, browser.lb_hp, browser.lb_atk, browser.lb_cost }.Select(l => l.text).ToArray();
	}

	string[] Combos()
	{
		// Only combos whose parent slot is active count, giving their icon names in list order.
		return browser.comboList.Where(c => c.transform.parent.gameObject.activeSelf).Select(c => c.mainTexture.name).ToArray();
	}

	GameObject CardShown(bool multiLayer)
	{
		// The simple and the multi-layer card are alternatives under the left panel; null means
		// that kind is not shown.
		Component card = multiLayer ? (Component)browser.go_leftPanel.transform.GetComponentInChildren<CardMultiLayer>() : browser.go_leftPanel.transform.GetComponentInChildren<CardSimple>();
		return card == null ? null : card.gameObject;
	}

	[Fact]
	public void TheDeckPathFliesTheCardInAndThenHidesTheModuleBelow()
	{
		Send("module_achievement");
		GameObject below = GameObject.Find("AchievementView");
		UICamera.Click(main.sideBar);
		List<INotification> tags = Record("showSideToolBarByTag", "hideSideToolBarByTag");

		Send("showCardBrowser", Data(1001));

		Assert.Equal(new[] { "Knight", "Rare", "Lv.1", "Max Lv.30", "Shield Wall", "Blocks the first hit of each round.", "1200", "300", "5" }, Panel());
		Assert.Equal(3, browser.stars.Count(s => s.activeSelf));
		Assert.Equal(0, browser.evolveLevel.Count(s => s.activeSelf));
		Assert.Equal("1001", CardShown(false).GetComponent<CardSimple>().art.mainTexture.name);
		Assert.Null(CardShown(true));
		// While the browser animates in, the module below stays shown and the collider sits at z
		// -200. By 0.3 s the module is hidden, the collider is back at 0 and the card is at full
		// scale.
		Assert.True(below.activeSelf && CardBrowser.IsInAnimation);
		Assert.Equal(-200f, browser.GetComponent<BoxCollider>().center.z);
		Engine.Run(0.3f);
		Assert.False(below.activeSelf || CardBrowser.IsInAnimation);
		Assert.Equal(0f, browser.GetComponent<BoxCollider>().center.z);
		Assert.Equal(Vector3.one, browser.animNode.transform.localScale);
		// Combo icons appear only after a further second.
		Engine.Run(1f);
		Assert.Equal(new[] { "601", "602" }, Combos());
		Assert.Equal(new object[] { "showSideToolBarByTag normal", "hideSideToolBarByTag fte", "hideSideToolBarByTag gacha" }, Bodies(tags));
	}

	[Fact]
	public void EachOtherPathShowsItsArtPlaysTheCardsSoundAndSetsTheToolbar()
	{
		List<INotification> tags = Record("showSideToolBarByTag", "hideSideToolBarByTag");
		var sounds = new List<string>();

		// Each path is captured separately, so its log can be checked for its own card sound.
		sounds.Add(Capture(() => Send("showCardBrowserFromCardReward", "91006")));
		Assert.Equal("91006_figure", CardShown(true).GetComponent<CardMultiLayer>().figure.mainTexture.name);
		Assert.Null(CardShown(false));
		Assert.Empty(Combos());
		sounds.Add(Capture(() => Send("showCardBrowserfromGacha", Data(2001))));
		Assert.Equal("Druid", browser.lb_name.text);
		sounds.Add(Capture(() => Send("getCardDetailOk", new CardDetailVO { detail = Data(91005) })));
		Assert.Equal("Turkey", browser.lb_name.text);
		sounds.Add(Capture(() => Send("showCardBrowserfromCombo", Data(1002))));
		Assert.Equal(new[] { "601" }, Combos());

		string[] cards = { "SFX/Card/Reindeer", "SFX/Card/Druid", "SFX/Card/Turkey" };
		// Substring(9) drops "SFX/Card/", so a log containing SFX/Card/Druid maps to Druid. The
		// combo path logs none of the three sounds and maps to "".
		Assert.Equal(new[] { "Reindeer", "Druid", "Turkey", "" }, sounds.Select(log => cards.Where(log.Contains).Select(c => c.Substring(9)).FirstOrDefault() ?? "").ToArray());
		Assert.Contains("showSideToolBarByTag gacha", Bodies(tags));
		// Across these four opens, the gacha tag is shown once and hidden twice.
		Assert.Equal(2, Bodies(tags).Count(t => (string)t == "hideSideToolBarByTag gacha"));
	}

	[Fact]
	public void TouchesOpenTheDetailTheComboAndItsMembersAndTheBackgroundGoesBack()
	{
		List<INotification> seen = Record("module_card_detail", "fte_command_msg");
		Send("showCardBrowserFromCardReward", "1001");
		GameObject card = CardShown(false);

		// Tapping the card sends module_card_detail with its deck item, the first recorded body.
		UICamera.Click(card);
		UICamera.Click(browser.comboList[1].gameObject);
		Assert.True(browser.comboDetail.activeSelf);
		Assert.Equal(new[] { "Wild Pact", "Knight and Druid: health +15%." }, new[] { browser.comboName.text, browser.comboDesc.text });
		Assert.Equal(new[] { "1001", "2001" }, browser.comboCards.Where(c => c.gameObject.activeSelf).Select(c => c.art.mainTexture.name));
		Assert.Equal("602", browser.comboIcon.mainTexture.name);
		// With the combo detail open, a tap on the card is not handled.
		Assert.False(UICamera.Click(card));

		UICamera.Click(browser.comboCards[1].gameObject);
		Assert.Equal("Druid", browser.lb_name.text);
		Assert.False(browser.comboDetail.activeSelf);
		Assert.True(CardShown(true).activeSelf);
		// A background tap before 0.4 s leaves the browser open; the same tap after that closes it
		// and clears data.
		UICamera.Click(browser.gameObject);
		Assert.True(browser.gameObject.activeSelf);
		Engine.Run(0.4f);
		UICamera.Click(browser.gameObject);

		Assert.False(browser.gameObject.activeSelf);
		Assert.Null(browser.data);
		Assert.Equal(new object[] { Data(1001), "fte_command_msg fte_command_card_stats_combo", "fte_command_msg fte_command_card_browser_close", "fte_command_msg fte_command_finish_stage0" }, Bodies(seen));
	}

	[Fact]
	public void TutorialPingsAreAnsweredWithTheirPongs()
	{
		Send("showCardBrowserFromCardReward", "1001");
		List<INotification> pongs = Record("fte_pong_no_hint_object_click", "fte_pong_hint_object_click_finish", "fte_pong_hole_mask_object", "fte_pong_hint_no_change_pos");

		// Seven pings are sent, the last with the browser disabled; five pongs come back, in the
		// order asserted below.
		Send("fte_ping_hint_object_click_finish", "fte_click_finish_card_browser");
		Send("fte_ping_hint_object_click_finish", "fte_click_finish_step3");
		Send("fte_ping_hole_mask_object", "fte_hole_combo");
		Send("fte_ping_hole_mask_object", "fte_hole_unknown");
		Send("fte_ping_hint_object", "fte_skill_combo1");
		Send("fte_ping_hint_object", "fte_other");
		browser.enabled = false;
		Send("fte_ping_hint_object", "fte_skill_combo1");

		Assert.Equal(new object[] { browser.gameObject, browser.comboList[0].gameObject, new Vector4(460, 160, 440, 80), new Vector4(460, 600, 440, 200), browser.comboList[0].transform.parent.gameObject }, Bodies(pongs));
	}

	[Fact]
	public void AfterStageZeroTheStatsHintHoldsCancellingBackForItsTimeout()
	{
		// With stage 0 completed, the first message is the stats hint. A tap at 0.5 s still does
		// not close the browser, but one at 0.8 s does.
		FTEProxy.lastCompleteStage = 0;
		List<INotification> seen = Record("fte_command_msg");
		Send("showCardBrowserFromCardReward", "1001");

		Engine.Run(0.5f);
		UICamera.Click(browser.gameObject);
		Assert.True(browser.gameObject.activeSelf);
		Engine.Run(0.3f);
		UICamera.Click(browser.gameObject);

		Assert.False(browser.gameObject.activeSelf);
		Assert.Equal("fte_command_msg fte_command_card_stats", Bodies(seen)[0]);
	}

	[Fact]
	public void StageSixLimitsTapsAndLeavingDuringItBreaksTheStage()
	{
		FTEMediator.bIsInFTEScreen = true;
		FTEProxy.curStageID = "6";
		FTEProxy.lastCompleteStage = 5;
		List<INotification> details = Record("module_card_detail");
		Send("showCardBrowserFromCardReward", "1001");

		// In stage 6 on the tutorial screen, taps on the card and on the second combo do nothing;
		// only the first combo opens its detail.
		UICamera.Click(CardShown(false));
		UICamera.Click(browser.comboList[1].gameObject);
		Assert.False(browser.comboDetail.activeSelf);
		UICamera.Click(browser.comboList[0].gameObject);
		Assert.True(browser.comboDetail.activeSelf);
		Assert.Empty(details);

		// Leaving through card_browser_back while the stage runs clears the current stage.
		Send("card_browser_back");
		Assert.Null(FTEProxy.curStageID);
	}
}
