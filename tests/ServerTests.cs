/*
 * Runs the game against a local GameServer on a free loopback port and checks that menu options,
 * combo list taps and failed card detail requests go through it. Each test records the
 * notifications it expects and triggers an action. It then steps engine frames with Until until an
 * answer or a log line shows up, or ten seconds pass. Answer waits for a notification and Failure
 * waits for a logged error. The constructor sets the API address to the chosen port before it
 * starts the game.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PureMVC.Interfaces;
using UnityEngine;
using Xunit;

public class ServerTests : SceneTest, IDisposable
{
	readonly GameServer server;

	public ServerTests()
	{
		// Binding port 0 lets the system pick a free port; the listener is stopped so the server
		// can bind that same number.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = new GameServer(port);
		ApplicationVO.apiServer = "http://127.0.0.1:" + port + "/";
		StartGame();
	}

	public void Dispose()
	{
		server.Dispose();
	}

	// Frames run, in real time as well, until the request is done or ten seconds have passed.
	static void Until(Func<bool> done)
	{
		// On timeout the loop simply ends and reports nothing, so a missing answer surfaces as a
		// failed assertion in the caller rather than a hang.
		for (var clock = Stopwatch.StartNew(); !done() && clock.ElapsedMilliseconds < 10000; Thread.Sleep(2))
		{
			UnityEngine.Engine.Step();
		}
	}

	static object Answer(List<INotification> seen, Action request)
	{
		request();
		Until(() => seen.Count > 0);
		// Gives null when nothing arrived within the wait, otherwise the body of the first
		// notification even if more followed.
		return seen.Count == 0 ? null : seen[0].Body;
	}

	// What the game logs until it has logged the request's failure.
	static string Failure(Action request)
	{
		var log = new StringWriter();
		Capture(() =>
		{
			// Console output goes into log while Capture runs, and the wait stops at the first
			// text containing the failure message.
			Console.SetOut(log);
			request();
			Until(() => log.ToString().Contains("Error: Server request"));
		});
		return log.ToString();
	}

	static T Proxy<T>(string name) where T : class
	{
		return ApplicationFacade.Instance.RetrieveProxy(name) as T;
	}

	[Fact]
	public void MergeAndGachaMenuOptionsGoThroughTheServer()
	{
		List<INotification> prepared = Record("enhanceCardPrepare");
		Send("menu_option_merge_with_hero");
		// Merging before any card is shown must not prepare an enhancement.
		Assert.Empty(prepared);
		Send("showCardBrowserFromCardReward", "1001");

		var cards = (DeckItemVO[])Answer(Record("getEnhanceCardsOk"), () => Send("menu_option_merge_with_hero"));
		var drawn = (DeckItemVO)Answer(Record("showCardBrowserfromGacha"), () => Send("menu_option_gacha_try_again"));

		// Once card 1001 is shown, the merge sends exactly one enhanceCardPrepare, and its body is
		// that card.
		Assert.Equal(1001, ((DeckItemVO)prepared.Single().Body).id);
		Assert.Equal(2, cards.Length);
		Assert.Equal(DataStr.getString("card.name." + drawn.id), Browser.lb_name.text);
	}

	[Fact]
	public void AComboListItemShowsItsMembersAndATapShowsThatCardsDetailInTheBrowser()
	{
		Send("showCardBrowserFromCardReward", "2001");
		var item = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs/CardBrowser/CardComboListItem")) as GameObject).GetComponent<CardComboListItem>();
		item.transform.parent = Browser.transform;
		ComboItemVO combo = DeckProxy.GetComboListByCardID(1001)[0];

		item.setContent(combo);
		// Setting the same combo twice checks that members are replaced, not added again; the card
		// list must still hold only 1001 and 1002.
		item.setContent(combo);

		Card[] cards = item.cardList.transform.GetComponentsInChildren<Card>();
		Assert.Equal(new[] { "Vanguard", "Knight and Archer: attack +10%." }, new[] { item.comboName.text, item.comboEffect.text });
		Assert.Equal("601", item.comboIcon.material.mainTexture.name);
		Assert.Equal(new[] { 1001, 1002 }, cards.Select(c => c.mData.id));
		Assert.All(cards, c => Assert.False(c.go_starlist.activeSelf || c.GetComponent<BoxCollider>() == null || c.GetComponent<UIDragPanelContents>() == null));
		Assert.Equal(140f, item.sp_bg.transform.localScale.y);
		// Tapping the second member asks the server for its detail, after which the browser shows
		// that card's name and level.
		Answer(Record("getCardDetailOk"), () => UICamera.Click(cards[1].gameObject));
		Assert.Equal(new[] { "Archer", "Lv.5" }, new[] { Browser.lb_name.text, Browser.lb_lv.text });
	}

	[Fact]
	public void AFailedRequestIsLoggedAndSendsNothing()
	{
		List<INotification> seen = Record("getCardDetailOk");
		string log = Failure(() => Proxy<CardProxy>("CardProxy").GetCardDetail(4242));
		// The second request runs with the server shut down, so the two failures come from
		// different causes.
		server.Dispose();
		log += Failure(() => Proxy<CardProxy>("CardProxy").GetCardDetail(1001));

		Assert.Empty(seen);
		// Splitting on the message yields one more piece than it has occurrences, so two means one
		// failure logged per request.
		Assert.Equal(2, log.Split("Error: Server request").Length - 1);
	}
}
