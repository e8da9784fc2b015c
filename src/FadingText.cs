using UnityEngine;
using PrivetorUtilities;

/// <summary>
/// Label whose alpha follows mAlpha every frame, so an Animation can fade the text by animating
/// that field.
/// </summary>
public class FadingText : MonoBehaviour 
{
		public Animation ani;
		public UILabel lb;
		
		//filling fading text animation
		public float mAlpha;

		/**
 * Awake is used to initialize any variables or game state before the game starts. 
 * Awake is called only once during the lifetime of the script instance. 
 * 
 * Awake is always called before any Start functions 
 * This allows you to order initialization of scripts
 */
		void Awake()
		{
	
		}

		void Update()
		{
				// This is rewritten every frame, so any alpha set directly on the label is
				// overwritten.
				this.SetAlpha(mAlpha);
		}

		private void SetAlpha(float v)
		{
				if (null != lb)
				{ 
						Color color = lb.color;
						color.a = v;
						lb.color = color;
				}	
		}

		public void SetContext(object o)
		{
				Utils.SetLabel(lb, o);
		}

		public void PlayAni(object ctx, Color color)
		{
				Utils.SetLabel(lb, ctx);
				// The alpha set here is replaced on the next Update by mAlpha.
				this.lb.color = color;
				ani.Rewind();
				ani.Play();
		}
}
