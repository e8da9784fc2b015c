using PureMVC.Patterns;

/// <summary>
/// A screen of the game, shown and hidden through the module stack.
/// </summary>
public abstract class ModuleMediator : Mediator
{
	/// <summary>
	/// Base for screen mediators, which push and pop themselves on the registered ModuleStackProxy,
	/// and the stack calls their switched-in and switched-out hooks.
	/// </summary>
	public ModuleMediator(string name, object view) : base(name, view)
	{
	}

	public abstract string GetModuleName();

	public abstract void OnModuleSwitchedIn();

	public abstract void OnModuleSwitchedOut();

	ModuleStackProxy Stack
	{
		// Looked up on each use, so the proxy must be registered before Push, Pop or isActive.
		get { return Facade.RetrieveProxy(ModuleStackProxy.NAME) as ModuleStackProxy; }
	}

	/// <summary>
	/// With bAnim true, the module below stays shown.
	/// </summary>
	public void Push(bool bAnim = true)
	{
		Stack.Push(this, bAnim);
	}

	public void Pop()
	{
		Stack.Pop(this);
	}

	public bool isActive
	{
		get { return Stack.Top == this; }
	}
}

public abstract class GameModuleMediator : ModuleMediator
{
	public GameModuleMediator(string name, object view) : base(name, view)
	{
	}
}
