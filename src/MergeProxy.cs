using PureMVC.Patterns;

public class MergeProxy : Proxy
{
	public new const string NAME = "MergeProxy";

	public MergeProxy() : base(NAME)
	{
	}

	/// <summary>
	/// The player's cards that can feed an enhance, for the enhance screen.
	/// </summary>
	public void GetEnhanceCards()
	{
		DServerConnection.Request<DeckItemVO[]>("merge/enhance_cards", string.Empty, cards => SendNotification("getEnhanceCardsOk", cards));
	}
}
