/*
 * Proxy that fetches a card's details from the server.
 */
using PureMVC.Patterns;

public class CardProxy : Proxy
{
	public new const string NAME = "CardProxy";

	public static bool isCardBrowerRepeating;

	public CardProxy() : base(NAME)
	{
	}

	public void GetCardDetail(int cardId)
	{
		// getCardDetailOk is sent only when the request succeeds.
		DServerConnection.Request<DeckItemVO>("card/detail", "id=" + cardId, card => SendNotification("getCardDetailOk", new CardDetailVO { detail = card }));
	}
}
