/*
 * Starts the game from its scene prefab and checks the facade's proxies and mediators, the module
 * stack and the achievement screen. Module is a minimal screen that registers its own mediator
 * with a widget view and records each switch in and out. Tests can therefore push and pop screens
 * and see which are shown and which are active. Audio is checked by capturing what Fabric logs
 * while the game starts or a screen is pushed.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
	// A screen of the game that this project does not hold, with a view of its own.
	class Module : GameModuleMediator
	{
		readonly string module;
		public readonly List<string> switches = new List<string>();

		/// <summary>
		/// The constructor registers the mediator, so creating a Module is enough for the facade to
		/// know it.
		/// </summary>
		public Module(string module) : base(module, new GameObject(module).AddComponent<UIWidget>())
		{
			this.module = module;
			ApplicationFacade.Instance.RegisterMediator(this);
		}

		public override string GetModuleName()
		{
			return module;
		}

		public override void OnModuleSwitchedIn()
		{
			switches.Add("in");
		}

		public override void OnModuleSwitchedOut()
		{
			switches.Add("out");
		}

		/// <summary>
		/// This reads the view object's active flag, which is separate from the stack's isActive.
		/// </summary>
		public bool shown
		{
			get { return ((Component)ViewComponent).gameObject.activeSelf; }
		}
	}

	[Fact]
	public void TheScenePrefabStartsTheFacadeItsMediatorsAndTheAudio()
	{
		string log = Capture(() => StartGame());

		ApplicationFacade facade = ApplicationFacade.Instance;
		Assert.IsType<ModuleStackProxy>(facade.RetrieveProxy("ModuleStackProxy"));
		Assert.IsType<MainMediator>(facade.RetrieveMediator("MainMediator"));
		Assert.IsType<AchievementMediator>(facade.RetrieveMediator("achievement_mediator"));
		Assert.Contains("Fabric: PlaySound MUS/Loading", log);
	}

	[Fact]
	public void AModuleShownOnTheStackMovesTheAudioState()
	{
		StartGame();
		var home = new Module("module_home");

		string log = Capture(() => home.Push(false));

		Assert.Contains("Fabric: PlaySound MUS/Home", log);
	}

	[Fact]
	public void TheStackKeepsTheModuleBelowShownUntilHiddenAndShowsItAgainOnPop()
	{
		StartGame();
		List<INotification> shows = Record("moduleStackShow");
		var home = new Module("module_home");
		var shop = new Module("module_shop");

		// After shop is pushed, home stays shown but inactive. ShowModule(false, 1) then hides the
		// module one below the top, and popping shop shows and reactivates home.
		home.Push(false);
		shop.Push();
		Assert.True(home.shown && shop.shown && shop.isActive);
		Assert.False(home.isActive);
		var stack = (ModuleStackProxy)ApplicationFacade.Instance.RetrieveProxy("ModuleStackProxy");
		stack.ShowModule(false, 1);
		Assert.False(home.shown);
		shop.Pop();

		Assert.True(home.shown && home.isActive);
		Assert.False(shop.shown);
		// Home switched in, out when shop covered it, and in again on pop; moduleStackShow fired
		// with each module that reached the top.
		Assert.Equal(new[] { "in", "out", "in" }, home.switches);
		Assert.Equal(new object[] { "module_home", "module_shop", "module_home" }, shows.ConvertAll(n => n.Body));
	}

	[Fact]
	public void AchievementsOpenUnderTheRootPanelAndCloseOnGoingHome()
	{
		MainContainer main = StartGame();
		var vo = new AchievementVO();
		vo.achievements.Add(new AchievementVO.Achievement { name = "First win", icon = "first_win" });
		vo.achievements.Add(new AchievementVO.Achievement { name = "Collector", icon = "collector" });

		Send("module_achievement", vo);

		AchievementView view = GameObject.Find("AchievementView").GetComponent<AchievementView>();
		Assert.Equal(main.RootPanel.transform, view.transform.parent);
		UILabel[] names = view.grid.GetComponentsInChildren<UILabel>();
		UITexture[] icons = view.grid.GetComponentsInChildren<UITexture>();
		Assert.Equal(new[] { "First win", "Collector" }, System.Array.ConvertAll(names, l => l.text));
		Assert.Equal(new[] { "first_win", "collector" }, System.Array.ConvertAll(icons, t => t.mainTexture.name));
		var stack = (ModuleStackProxy)ApplicationFacade.Instance.RetrieveProxy("ModuleStackProxy");
		Assert.Equal("module_achievement", stack.Top.GetModuleName());
		Assert.Equal("bg_deck", main.background.mainTexture.name);
		Texture icon = icons[0].mainTexture;

		// Going home destroys the view, so Unity's == reports it null. It also clears the icon
		// textures, and the pool then hands out a new icon texture.
		Send("menu_option_go_home");

		Assert.True(view == null);
		Assert.Null(icons[0].mainTexture);
		Assert.NotSame(icon, AssetPool.Instance.Get(AssetPoolId.ACHIEVEMENT_ICON, "Achievement/first_win"));
		// Opening again builds a new view with both entries.
		Send("module_achievement", vo);
		AchievementView again = GameObject.Find("AchievementView").GetComponent<AchievementView>();
		Assert.NotSame(view, again);
		Assert.Equal(2, again.grid.GetComponentsInChildren<UILabel>().Length);
	}
}
