/*
 * Turns the OnClick message this object receives into a clickHandler event.
 */
using UnityEngine;
using System;

public class BuyView : MonoBehaviour 
{
		public event EventHandler<EventArgs> clickHandler;

		void Start() 
		{
		
		}
	
		void OnClick()
		{
				clickHandler(this, new EventArgs());
		}

		void Update() 
		{

		}
}
