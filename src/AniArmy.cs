using UnityEngine;

namespace PrivetorLab.Smogon.Common
{
	/// <summary>
	/// A force's animations: its own action clips (on ani_army_action, which the force assigns), the
	/// hit and skill effects, and the health change shown as floating text.
	/// </summary>
	public class AniArmy : MonoBehaviour
	{
		public Animation ani_army_action;
		// Hit and health effects; buff effects have their own animation, as a skill plays one of each.
		public Animation ani_effect;
		public Animation ani_buff;
		public FadingText hpText;

		/// <summary>
		/// Puts the animations back at their start.
		/// </summary>
		public void Reset()
		{
			ani_effect.Rewind();
			ani_buff.Rewind();
			ani_army_action.Rewind();
		}

		/// <summary>
		/// Clears the health text of the last battle.
		/// </summary>
		public void Clean()
		{
			hpText.SetContext("");
		}

		public void PlayAni_ArmyAction(string clip)
		{
			Play(ani_army_action, clip);
		}

		public void PlayAni_Attack()
		{
			Play(ani_effect, "Attack");
		}

		public void PlayAni_Use_AddHP()
		{
			Play(ani_effect, "Use_AddHP");
		}

		public void PlayAni_Use_CutHP()
		{
			Play(ani_effect, "Use_CutHP");
		}

		public void PlayAni_Use_Buff()
		{
			Play(ani_buff, "Use_Buff");
		}

		public void PlayAni_Use_Debuff()
		{
			Play(ani_buff, "Use_Debuff");
		}

		/// <summary>
		/// Shows the change signed: a gain green ("+120"), a loss red ("-300").
		/// </summary>
		public void PlayAni_AddHP_Text(int n)
		{
			hpText.PlayAni(n > 0 ? "+" + n : n.ToString(), n > 0 ? Color.green : Color.red);
		}

		// Rewinding first replays a clip that is already playing.
		private void Play(Animation ani, string clip)
		{
			ani.Rewind();
			ani.Play(clip);
		}
	}
}
