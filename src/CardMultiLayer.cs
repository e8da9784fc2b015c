using UnityEngine;
using PrivetorUtilities;

namespace OTA
{
	/// <summary>
	/// A card drawn from layers: a background behind the figure.
	/// </summary>
	public class CardMultiLayer : MonoBehaviour
	{
		public UITexture background;
		public UITexture figure;

		public void SetContent(DeckItemVO vo)
		{
			Utils.SetTexture(background, "CardLayers/" + vo.id + "_bg");
			Utils.SetTexture(figure, "CardLayers/" + vo.id + "_figure");
		}
	}
}
