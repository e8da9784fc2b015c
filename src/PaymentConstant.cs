/// <summary>
/// Notification names sent by the payment dialog.
/// </summary>
public class PaymentConstant
{
	//click buy button
	public const string AC_BUY = "payment_ac_buy";

	//click close dialog button
	public const string AC_CLOSE_DLG = "payment_close_dialog";

	//click card to show detail
	public const string AC_CARD_DETAIL = "payment_card_detail";
}
