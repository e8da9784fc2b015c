using PureMVC.Patterns;

/// <summary>
/// The tutorial's progress: the stage running and how far the player has come.
/// </summary>
public class FTEProxy : Proxy
{
	public new const string NAME = "FTEProxy";

	public static string curStageID;

	/// <summary>
	/// Stages are completed in order; -1 means none yet.
	/// </summary>
	public static int lastCompleteStage = -1;

	public FTEProxy() : base(NAME)
	{
	}

	public static bool IsStageComplete(int stage)
	{
		return stage <= lastCompleteStage;
	}

	/// <summary>
	/// Leaves the running stage unfinished.
	/// </summary>
	public void BreakCurrentStage()
	{
		curStageID = null;
	}
}
