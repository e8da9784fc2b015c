using PureMVC.Patterns;

public class ApplicationFacade : Facade
{
	public static ApplicationFacade Instance
	{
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
		facade.RegisterMediator(new MainMediator(main));
		facade.RegisterMediator(new AchievementMediator(null));
	}
}
