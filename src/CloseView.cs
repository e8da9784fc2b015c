/*
 * Forwards the OnClick message this object receives as a clickHandler event.
 */
using UnityEngine;
using System;
public class CloseView : MonoBehaviour 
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
