/*
 * Builds the game's facade at startup and registers the proxies and mediators that screens look up
 * by name. It then loads the card browser prefab under the main panel and registers that browser's
 * mediator.
 */
using UnityEngine;
using PureMVC.Patterns;

public class ApplicationFacade : Facade
{
	public static ApplicationFacade Instance
	{
		// The as cast yields null if the shared facade is not an ApplicationFacade.
		get { return instance as ApplicationFacade; }
	}

	/// <summary>
	/// Makes the game's facade with the proxies and mediators that the screens retrieve by name.
	/// </summary>
	public static void Startup(MainContainer main)
	{
		var facade = new ApplicationFacade();
		facade.RegisterProxy(new ModuleStackProxy());
		facade.RegisterProxy(new CardProxy());
		facade.RegisterProxy(new GachaProxy());
		facade.RegisterProxy(new MergeProxy());
		facade.RegisterProxy(new FTEProxy());
		facade.RegisterMediator(new MainMediator(main));
		// This mediator is registered with no view.
		facade.RegisterMediator(new AchievementMediator(null));

		GameObject browser = Object.Instantiate(Resources.Load("Prefabs/CardBrowser/CardBrowser")) as GameObject;
		// Parenting under RootPanel puts the browser at "Main/UI Root/Panel/CardBrowser".
		browser.transform.parent = main.RootPanel.transform;
		facade.RegisterMediator(new CardBrowserMediator(browser.GetComponent<CardBrowser>()));
	}
}
