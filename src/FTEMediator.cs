public class FTEMediator
{
	/// <summary>
	/// True while a tutorial screen is shown.
	/// </summary>
	public static bool bIsInFTEScreen;
}
