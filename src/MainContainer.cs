using UnityEngine;
using PrivetorUtilities;

/// <summary>
/// The scene's root script: starts the game and holds the parts every screen shares.
/// </summary>
public class MainContainer : MonoBehaviour
{
	public static MainContainer _instance;

	public GameObject RootPanel;
	public Camera mCamera;
	public UITexture background;
	public GameObject sideBar;
	public UITexture screenMask;

	void Awake()
	{
		_instance = this;
	}

	void Start()
	{
		ApplicationFacade.Startup(this);
		AudioManager.Instance.Init();
	}

	public static void SetBackground(string path)
	{
		Utils.SetTexture(_instance.background, path);
	}

	public static void HideSideBar()
	{
		_instance.sideBar.SetActive(false);
		ApplicationFacade.Instance.SendNotification("sideBarHidden");
	}

	/// <summary>
	/// The mask on or off at that alpha. Every caller passes false and null for the four in between,
	/// and nothing in this project gives them a meaning.
	/// </summary>
	public static void ShowScreenMask(bool show, bool option1, bool option2, object arg1, object arg2, float alpha)
	{
		Color c = _instance.screenMask.color;
		c.a = alpha;
		_instance.screenMask.color = c;
		_instance.screenMask.gameObject.SetActive(show);
	}
}
