/*
 * Mediator for the main container that subscribes to moduleStackShow and passes each notification
 * it receives to the audio game-state manager.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Hands module changes to the audio states.
/// </summary>
public class MainMediator : Mediator
{
	public new const string NAME = "MainMediator";

	public MainMediator(MainContainer view) : base(NAME, view)
	{
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> list = base.ListNotificationInterests();
		// ModuleStackProxy sends this with the shown module's name.
		list.Add("moduleStackShow");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		AudioManager.AudioGameStateMgr.HandleMainMediatorNotification(notification);
	}
}
