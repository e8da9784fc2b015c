/*
 * Connects the card browser view to PureMVC notifications, turning view clicks and events into
 * notifications or proxy calls and reacting to show, back, menu and FTE ping messages. Each show
 * notification records a menuMode before pushing the module. SwitchMenu reads that mode when the
 * module is switched in to decide which side toolbar tags are visible. FTE ping notifications are
 * answered with matching pong notifications that carry view objects or regions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class CardBrowserMediator : ModuleMediator
{
	public new const string NAME = "CardBrowserMediator";

	public CardBrowserMediator(CardBrowser view)
		: base(NAME, view)
	{
		view.cardClickHandler += OnCardClick;
		// Plain assignment, not +=, so this replaces any handler already set on the view rather
		// than adding to it.
		view.eventHandler = OnEvent;
	}

	public override void OnRegister()
	{
		base.OnRegister();

		// Combo card clicks reach OnComboCardClick, which passes the clicked card's id to
		// CardProxy.GetCardDetail.
		innerView.comboCardClickHandler += OnComboCardClick;

	}

	public override string GetModuleName()
	{
		return "module_card_browser";
	}

	public override IList<string> ListNotificationInterests()
	{
		// Extends the base list instead of replacing it, so notifications the base mediator
		// handles keep arriving.
		var result = base.ListNotificationInterests();
		result.Add("showCardBrowser");
		result.Add("card_browser_back");
		result.Add("sideBarHidden");
		result.Add("menu_option_merge_with_hero");
		result.Add("menu_option_gacha_try_again");
		result.Add("showCardBrowserfromGacha");
		result.Add("showCardBrowserfromCombo");
		result.Add("getCardDetailOk");
		result.Add("showCardBrowserFromCardReward");

		result.Add("fte_ping_hint_object_click_finish");
		result.Add("fte_ping_hole_mask_object");
		result.Add("fte_ping_hint_object");

		return result;
	}

	public override void OnModuleSwitchedIn()
	{
		MainContainer.SetBackground("Bg/bg_deck");
		MainContainer.HideSideBar();
		SwitchMenu();
	}

	public override void OnModuleSwitchedOut()
	{
	}

	private void SwitchMenu()
	{
		// In FTE server mode only the fte tag is shown and both normal and gacha are hidden,
		// whatever menuMode holds.
		if (DServerConnection.enableFTEServer)
		{
			SendNotification("showSideToolBarByTag", "fte");
			SendNotification("hideSideToolBarByTag", "normal");
			SendNotification("hideSideToolBarByTag", "gacha");
		}
		else
		{
			SendNotification("showSideToolBarByTag", "normal");
			SendNotification("hideSideToolBarByTag", "fte");
			// Gacha buttons appear only for mode 1; modes 0, 2 and 4 hide them, and any other
			// value leaves the gacha tag as it was.
			switch (menuMode)
			{
				case 0:
				case 2:
				case 4:
					SendNotification("hideSideToolBarByTag", "gacha");
					break;
				case 1:
					SendNotification("showSideToolBarByTag", "gacha");
					break;
			}
		}
	}

	/// <summary>
	/// Set by each show case in HandleNotification: 0 plain, 1 from gacha, 2 from combo, 4 from a
	/// card reward; it starts at 0.
	/// </summary>
	private int menuMode;

	public override void HandleNotification(INotification notification)
	{
		base.HandleNotification(notification);

		switch (notification.Name)
		{
			case "showCardBrowser":
				{
					// Returns early while the browser animates, so the show request is dropped
					// rather than queued; the gacha and card reward cases do not check this.
					if (CardBrowser.IsInAnimation) return;

					if (CardBrowser.bCouldNotBeShown) break;

					var card = notification.Body as DeckItemVO;
					// Set before Push so the mode is in place for SwitchMenu when the module is
					// next switched in.
					menuMode = 0;

					Push();
					innerView.SetContent(card);
				}
				break;
			case "showCardBrowserfromGacha":
				{
					if (CardBrowser.bCouldNotBeShown) break;

					var card = notification.Body as DeckItemVO;
					menuMode = 1;

					Push(false);

					innerView.SetContent(card, false);
				}
				break;
			case "showCardBrowserfromCombo":
				{
					if (CardBrowser.IsInAnimation) return;

					DeckItemVO card = notification.Body as DeckItemVO;
					menuMode = 2;

					Push(false);
					innerView.SetContent(card, false);

					// Clears the flag that the comboCard event sets just before it pops the
					// browser.
					CardProxy.isCardBrowerRepeating = false;
				}
				break;
			case "showCardBrowserFromCardReward":
				{
					if (CardBrowser.bCouldNotBeShown) break;

					string str = notification.Body as string;
					// The body is the card id as text; a null or non-numeric body makes
					// Int32.Parse throw.
					Int32 id = Int32.Parse(str);

					var card = GDSProxy.Instance.gds_GetDeckItemVO(id);

					menuMode = 4;

					Push(false);

					innerView.SetContent(card, false);
				}
				break;

			case "card_browser_back":
				MainContainer.HideSideBar();
				Pop();
				SendNotification("fte_command_msg", "fte_command_card_browser_close");
				SendNotification("fte_command_msg", "fte_command_finish_stage0");
				innerView.ResetData();
				break;

			case "menu_option_gacha_try_again":
				GachaProxy gacha = Facade.RetrieveProxy("GachaProxy") as GachaProxy;
				gacha.DoGachaRetry();
				break;

			case "sideBarHidden":
				innerView.CloseSelf();
				break;
			case "menu_option_merge_with_hero":
				// Merge only starts when the view holds a card; the enhance-prepare notification
				// goes out before the proxy fetches enhance cards.
				if (innerView.data != null)
				{
					SendNotification("enhanceCardPrepare", innerView.data);

					MergeProxy merge = Facade.RetrieveProxy("MergeProxy") as MergeProxy;
					merge.GetEnhanceCards();
				}
				break;
			case "getCardDetailOk":
				{
					if (CardBrowser.bCouldNotBeShown) break;
					var details = notification.Body as CardDetailVO;
					innerView.SetContent(details.detail, false);
				}
				break;

			case "fte_ping_hint_object_click_finish":
				var hint = notification.Body as String;
				// Only these two hint names get a reply; any other hint is ignored.
				if (hint == "fte_click_finish_card_browser")
				{
					SendNotification("fte_pong_no_hint_object_click", innerView.gameObject);
				}
				else if (hint == "fte_click_finish_step3")
				{
					SendNotification("fte_pong_hint_object_click_finish", innerView.comboList[0].gameObject);
				}
				break;
			case "fte_ping_hole_mask_object":
				var holeMask = notification.Body as String;
				// The view maps the hole mask name to a region, which is sent back as a Vector4.
				Vector4 region = innerView.FTEDetailRegion(holeMask);
				SendNotification("fte_pong_hole_mask_object", region);
				break;
			case "fte_ping_hint_object":
				if (!innerView.enabled) return;
				var ping = notification.Body as String;
				GameObject hintObject = innerView.pingFTEObjext(ping);
				// No pong is sent when the view finds no object for the name.
				if (hintObject != null) SendNotification("fte_pong_hint_no_change_pos", hintObject);

				break;
		}
	}

	public CardBrowser innerView { get { return ViewComponent as CardBrowser; } }

	public void OnCardClick(DeckItemVO card)
	{
		SendNotification("module_card_detail", card);
	}

	public void OnComboCardClick(object sender, SimpleEventArgs args)
	{
		// args.data must hold a boxed Int32 card id; unboxing throws otherwise.
		Int32 card = (Int32)args.data;
		CardProxy cardProxy = Facade.RetrieveProxy("CardProxy") as CardProxy;
		cardProxy.GetCardDetail(card);
	}

	public void OnEvent(string e, object data)
	{
		switch (e)
		{
			case "animEnd":
				{
					var moduleStack = ApplicationFacade.Instance.RetrieveProxy("ModuleStackProxy") as ModuleStackProxy;
					moduleStack.ShowModule(false, 1);
				}
				break;
			case "comboCard":
				{
					// If the browser is already showing it is popped and reset first, with the
					// repeating flag set, so the combo card opens as a fresh push; the
					// showCardBrowserfromCombo case then clears the flag.
					if (isActive)
					{
						CardProxy.isCardBrowerRepeating = true;
						Pop();
						innerView.ResetData();
					}
					var comboData = data as DeckItemVO;
					SendNotification("showCardBrowserfromCombo", comboData);
				}
				break;
			case "card_stats_fte":
				{
					// The card stats FTE command is sent only while active and once FTE stage 0 is
					// complete.
					if (!isActive) return;
					if (FTEProxy.IsStageComplete(0))
					{
						SendNotification("fte_command_msg", "fte_command_card_stats");
					}
				}
				break;
		}
	}
}
