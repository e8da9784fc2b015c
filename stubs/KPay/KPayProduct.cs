// Stand-in for the store's billing SDK (KPay): a product's store data only; nothing in it can pay.
namespace PrivetorLab.KPay
{
	public class KPayProduct
	{
		public string formattedPrice;
	}
}
