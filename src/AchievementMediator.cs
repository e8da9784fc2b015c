/*
 * Shows and closes the achievement screen in response to PureMVC notifications. A
 * "module_achievement" notification builds the view through AchievementViewObj, fills it from the
 * AchievementVO body and pushes it, while "menu_option_go_home" closes it if shown. bIsShowing and
 * ViewComponent together record whether a view instance exists. OnClose destroys the view and
 * resets both, so the next getter call builds a fresh one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;

public class AchievementMediator : GameModuleMediator {

	#region parameters
	
	public new const string NAME = "achievement_mediator";
	
	private bool bIsShowing;

	
	private Object ViewPrefab;
	private Transform ViewParentNode;
	private AchievementVO data;
	#endregion - parameters
	
	public AchievementMediator(object view) : base (NAME, view)
	{
	}
	
	public Transform ViewParent
	{
		set{ ViewParentNode = value;}
	}
	public AchievementView AchievementViewObj{
		get {
			// A view is built only when none exists and none is marked shown. After OnClose resets
			// both, the prefab is loaded and instantiated again.
			if (ViewComponent == null && !bIsShowing)
			{
				if (ViewPrefab == null) { ViewPrefab = Resources.Load("Prefabs/Achievement/AchievementView");}
				var obj = Object.Instantiate(ViewPrefab) as GameObject;
				// Keeps the prefab's own z depth while x and y are zeroed under the root panel.
				float posz = obj.transform.localPosition.z;
				obj.transform.parent = MainContainer._instance.RootPanel.transform;
				obj.transform.localPosition = new Vector3(0, 0, posz);
				obj.transform.localScale = Vector3.one;

				AchievementView view = obj.GetComponent<AchievementView>();
				ViewComponent = view;
				bIsShowing = true;
			}
			return ViewComponent as AchievementView;
		}
	}

	public override string GetModuleName ()
	{
		return "module_achievement";
	}
	
	public override IList<string> ListNotificationInterests()
	{
		IList<string> list = base.ListNotificationInterests();
		
		list.Add("module_achievement");
        list.Add("menu_option_go_home");
		return list;
	}
	
	public override void HandleNotification(INotification notification)
	{
		base.HandleNotification(notification);
		switch (notification.Name)
		{
            case "module_achievement":
            {
				// A body of another type gives null data, which is still passed to SetContent.
				data = notification.Body as AchievementVO;
				if(AchievementViewObj != null)
				{
					AchievementViewObj.SetContent(data);
					Push(false);
				}
				break;
            }
            case "menu_option_go_home":
            {
                if (bIsShowing)
                {
					if(AchievementViewObj != null)
					{
						OnClose ();
					}
                }
                break;
            }
        }
	}
	
	public override void OnModuleSwitchedIn ()
	{
        MainContainer.SetBackground("Bg/bg_deck");
	}

	
	public override void OnModuleSwitchedOut ()
	{
	}

	public void OnClose()
	{
		// bIsShowing is still true here, so each getter call returns the existing view instead of
		// creating one, until ViewComponent is cleared below.
		AchievementViewObj.ReleaseItems ();
		AchievementViewObj.Clear ();
		AssetPool.Instance.Release (AssetPoolId.ACHIEVEMENT_ICON);
        Object.DestroyImmediate(AchievementViewObj.gameObject);
        ViewComponent = null;
        ViewPrefab = null;
        Resources.UnloadUnusedAssets();
        bIsShowing = false;
    }
}
