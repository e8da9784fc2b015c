using UnityEngine;
using System;
using PrivetorLab.Smogon.Common;

/// <summary>
/// Health bar that moves toward each new value over a number of frames instead of jumping straight
/// to it.
/// </summary>
public class HpSlider : MonoBehaviour
{
		public UISlider slider;
		public int durationMs = 250;
	
		private float slope;
		private float final_value;
		private int nCount;
		private int nFrame;

		/**
 * Awake is used to initialize any variables or game state before the game starts. 
 * Awake is called only once during the lifetime of the script instance. 
 * 
 * Awake is always called before any Start functions 
 * This allows you to order initialization of scripts
 */
		void Awake()
		{
				slider.sliderValue = 1f;
		}

		void Update()
		{
				// After the last step the slider is set to the exact target, so rounding in the
				// step size does not build up.
				if (nCount++ < nFrame)
				{
						slider.sliderValue += slope;
						if (nCount == nFrame)
						{
								slider.sliderValue = final_value;
						}
				}
		}

		public void SetValue(float v, int durationMS = 300)
		{
				final_value = v;
				// The frame count is fps times the duration; for example, 60 fps and 250 ms gives
				// 15 frames, never fewer than 1.
				nFrame = Mathf.Max(1, Convert.ToInt32((FPSDisplay.currentFps / 1000f) * durationMS));
				slope = ( final_value - slider.sliderValue) / nFrame;
				nCount = 0;
		}
	
		public float sliderValue
		{
				get
				{
						// Returns the target value, not the value currently shown, so reading it
						// straight after a set gives the new health.
						return final_value;
				}
				set
				{ 
						// Kept above zero and no higher than 1.001.
						value = Mathf.Max(Mathf.Min(value, 1.001f), float.Epsilon);
						SetValue(value, durationMs);
				}
		}
}
