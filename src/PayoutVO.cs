public class PayoutVO
{
	/// <summary>
	/// One store offer: the gems it gives, guild gift points, the store product and a banner.
	/// </summary>
	public class Payout
	{
		public int currency;
		public int guildGiftPoint;
		public string itunes_productid;
		public string special;
	}
}
