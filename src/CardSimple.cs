using UnityEngine;
using PrivetorUtilities;

namespace OTA
{
	/// <summary>
	/// A card drawn from one picture.
	/// </summary>
	public class CardSimple : MonoBehaviour
	{
		public UITexture art;

		public void SetContent(DeckItemVO vo)
		{
			Utils.SetTexture(art, "Card/" + vo.id);
		}
	}
}
