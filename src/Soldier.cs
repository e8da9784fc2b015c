using UnityEngine;
using System;
using PrivetorLab.Smogon.Common;
/// <summary>
/// One card slot in an army row, with a highlight frame and raise animations.
/// </summary>
public class Soldier : MonoBehaviour
{
		private Card card;
		public Card cardPrefab;
		public GameObject go_card;
		public ArmyCardVO data;
		public UISlicedSprite go_light;
		public Animation animation;
		
		/**
 * Awake is used to initialize any variables or game state before the game starts. 
 * Awake is called only once during the lifetime of the script instance. 
 * 
 * Awake is always called before any Start functions 
 * This allows you to order initialization of scripts
 */
		void Awake()
		{
				// The card is created once and reused. A null data value hides it instead of
				// destroying it.
				card = UnityEngine.Object.Instantiate(cardPrefab) as Card;
				card.transform.parent = go_card.transform;
				card.transform.localPosition = Vector3.zero;
				card.transform.localScale = Vector3.one;
		}

		/**
  	* Start is called on the frame when a script is enabled just before
  	* any of the Update methods is called the first time. 
  	* Like the Awake function, Start is called exactly once in the lifetime of the script.
  	* However, Awake is called when the script object is initialised, 
  	* regardless of whether or not the script is enabled. 
  	* Start may not be called on the same frame as Awake if the script is not enabled at initialisation time.
  	*/
		void Start()
		{
		
		}
	
		void OnEnable()
		{
				go_light.gameObject.SetActive(false);
		}

		void Update()
		{
		
		}
	
		public void HighLight(bool flag)
		{
				go_light.gameObject.SetActive(flag);
		}

		public void SetContent(ArmyCardVO vo, string actor)
		{
				data = vo;
				HighLight(false);
				if (null == vo)
				{
						card.gameObject.SetActive(false);
				}
				else 
				{
						card.gameObject.SetActive(true);
						card.SetContent(vo, null, false, false);
				}
		}
	
		public void Move(string actor, bool quickMove)
		{
				// Yellow marks a quick move; otherwise green is used for "self" and red for any
				// other actor.
				go_light.color = quickMove ? Color.yellow : ( actor == "self" ? Color.green : Color.red );
				HighLight(true);
				// animation play
				string animationStr;
				if (quickMove)
				{
						 // Quick moves use the short clips and others the "_Long" ones. Any actor
						 // except "self" gets the enemy clip.
						 animationStr = actor == "self" ? "Raise_Soldier" :
							"Raise_Enemy";
				}
				else
				{
						animationStr = actor == "self" ? "Raise_Soldier_Long" : "Raise_Enemy_Long";
				}
				// Rewinding first lets the clip restart when it is already playing.
				animation.Rewind();
				animation.Play(animationStr);
		}
	
		/// <summary>
		/// Clears the highlight that Move turned on at the end of the move.
		/// </summary>
		public void OnMoveEnd()
		{
				HighLight(false);
		}
}
