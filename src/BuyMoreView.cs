/*
 * Animated buy-gems button. A click sends the "module_buy_gems" notification, and a shine sequence
 * repeats every 7 seconds. Each cycle plays the spark tween, shows star 1 at 0.8 s, star 2 at 1.8
 * s, the light sweep at 2.8 s, and hides both stars at 3.8 s, so one cycle ends before the next
 * begins.
 */
using UnityEngine;

public class BuyMoreView : MonoBehaviour 
{
		public GameObject star1;
		public GameObject star2;
		public TweenPosition lightTween;
		
		TweenScale star1Tween;
		TweenRotation star1TweenRot;
		TweenScale star1TweenScale;
		
		public TweenScale star2Tween;
		TweenRotation star2TweenRot;
		TweenScale star2TweenScale;
		
		public TweenAlpha sparkTween;

		void Start() 
		{
				// The click is wired at runtime by adding a UIButtonMessage that calls OnBuyClick
				// on this same object.
				UIButtonMessage buttonMessage = gameObject.AddComponent<UIButtonMessage>();
				buttonMessage.target = gameObject;
				buttonMessage.functionName = "OnBuyClick";
				buttonMessage.trigger = UIButtonMessage.Trigger.OnClick;

				InvokeRepeating("SparkShine", 0, 7);
				// The rotation and scale tweens are taken from each star's own object, so both
				// stars must carry both components.
				star1TweenRot = star1.GetComponent<TweenRotation>();
				star1TweenScale = star1.GetComponent<TweenScale>();
		
				star2TweenRot = star2.GetComponent<TweenRotation>();
				star2TweenScale = star2.GetComponent<TweenScale>();
		}
	
		void OnBuyClick()
		{
				ApplicationFacade.Instance.SendNotification("module_buy_gems");
		}

		void Update() 
		{

		}
	
		private void SparkShine()
		{
				sparkTween.ResetToBegin();
				sparkTween.Play(true);
		
				Invoke("ShineStar1", 0.8f);
		}
	
		private void ShineStar1()
		{
				star1.SetActive(true);
				star1TweenRot.ResetToBegin();
				star1TweenRot.Play(true);
			
				star1TweenScale.ResetToBegin();
				star1TweenScale.Play(true);

				Invoke("ShineStar2", 1f);
				Invoke("LightFluid", 2f);
				Invoke("ShineEnd", 3f);
		}
	
		private void ShineStar2()
		{
				star2.SetActive(true);
				star2TweenRot.ResetToBegin();
				star2TweenRot.Play(true);
			
				star2TweenScale.ResetToBegin();
				star2TweenScale.Play(true);		
		}
	
		/// <summary>
		/// The light tween is optional; without one the sweep is skipped.
		/// </summary>
		private void LightFluid()
		{
				if (null != lightTween)
				{
						lightTween.ResetToBegin();
						lightTween.Play(true);
				}
		}
	
		public void ShineEnd()
		{
				star1.SetActive(false);
				star2.SetActive(false);
		}
}
