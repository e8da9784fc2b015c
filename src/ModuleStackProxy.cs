using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// The stack of shown modules: the top one is the module on screen.
/// </summary>
public class ModuleStackProxy : Proxy
{
	public new const string NAME = "ModuleStackProxy";

	List<ModuleMediator> stack = new List<ModuleMediator>();

	public ModuleStackProxy() : base(NAME)
	{
	}

	public ModuleMediator Top
	{
		get { return stack.Count > 0 ? stack[stack.Count - 1] : null; }
	}

	/// <summary>
	/// Shows the module on top; with bAnim the module below stays shown until ShowModule hides it.
	/// </summary>
	public void Push(ModuleMediator module, bool bAnim)
	{
		ModuleMediator below = Top;
		stack.Remove(module);
		stack.Add(module);
		if (below != null && below != module)
		{
			below.OnModuleSwitchedOut();
			if (!bAnim)
			{
				Show(below, false);
			}
		}
		Show(module, true);
		module.OnModuleSwitchedIn();
		SendNotification("moduleStackShow", module.GetModuleName());
	}

	public void Pop(ModuleMediator module)
	{
		bool wasTop = module == Top;
		stack.Remove(module);
		Show(module, false);
		module.OnModuleSwitchedOut();
		if (wasTop && Top != null)
		{
			Show(Top, true);
			Top.OnModuleSwitchedIn();
			SendNotification("moduleStackShow", Top.GetModuleName());
		}
	}

	/// <summary>
	/// Shows or hides the module depth places below the top.
	/// </summary>
	public void ShowModule(bool show, int depth)
	{
		int i = stack.Count - 1 - depth;
		if (i >= 0)
		{
			Show(stack[i], show);
		}
	}

	static void Show(ModuleMediator module, bool show)
	{
		Component view = module.ViewComponent as Component;
		if (view != null)
		{
			view.gameObject.SetActive(show);
		}
	}
}
