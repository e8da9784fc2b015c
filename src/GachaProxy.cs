using PureMVC.Patterns;

public class GachaProxy : Proxy
{
	public new const string NAME = "GachaProxy";

	public GachaProxy() : base(NAME)
	{
	}

	/// <summary>
	/// Draws again from the player's last gacha; the card browser shows the drawn card.
	/// </summary>
	public void DoGachaRetry()
	{
		DServerConnection.Request<DeckItemVO>("gacha/retry", string.Empty, card => SendNotification("showCardBrowserfromGacha", card));
	}
}
