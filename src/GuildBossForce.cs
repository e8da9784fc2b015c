/*
 * Guild boss version of BossForce. It reports each HP change as a fill ratio through OnHpChanged,
 * and when defeated it plays a colour tween on the boss texture instead of the position tween.
 */
using UnityEngine;
using System.Collections;
using PrivetorUtilities;
using System;
using PrivetorLab.Smogon.Common;

public class GuildBossForce : BossForce
{
		public Action<float> OnHpChanged;
		public TweenColor bossTextureTween;

		/// <summary>
		/// Unlike BossForce.SetContent, this assigns mBattle directly and skips aniArmy.Clean, the
		/// pivot and position changes and the level label. The colour tween is reset and disabled
		/// until defeat.
		/// </summary>
		public override void SetContent(BattleInfoVO data)
		{
				mBattle = data;
				aniArmy.Reset();

				string bossId = data.boss.imgID.ToString();
				int version = GDSProxy.Instance.GetOTAResVersion(bossId);

				ota_boss.SetBossRes(bossId, version);
				
				//file size up, modify from front to locate in center
				ota_boss.transform.localScale = new Vector3(541, 761, 1);
				
				String bossName = DataStr.getString("card.name." + data.boss.cardId);
				Utils.SetLabel(lb_bossName, bossName);
				Utils.SetLabel(lb_bossHP, data.boss.HP);
				
				maxHp = data.boss.maxHP;
				lastHp = data.boss.HP;
				slider_hp.sliderValue = lastHp / maxHp;
				
				ani.transform.localScale = Vector3.one;

				this.bossTextureTween.ResetToBegin();
				this.bossTextureTween.enabled = false;
		}

		/// <summary>
		/// HP is clamped as in the base class, but no shrink is scheduled. With maxHp 100, lastHp
		/// 30 and hurtHP -50, HP becomes 0; HpSlider raises its value to float.Epsilon, so
		/// OnHpChanged receives float.Epsilon rather than 0.
		/// </summary>
		public override void UpdateHP(int hurtHP, bool bAni = true)
		{
				lastHp += hurtHP;
				lastHp = Mathf.Max(0, Mathf.Min(lastHp, maxHp));
				slider_hp.sliderValue = lastHp / maxHp;

				Utils.SetLabel(lb_bossHP, Mathf.FloorToInt(lastHp));
				
				if (bAni && hurtHP != 0)
				{ 
						aniArmy.PlayAni_AddHP_Text(hurtHP);
				}
				
				if (null != this.OnHpChanged)
				{
						this.OnHpChanged(this.slider_hp.sliderValue);
				}
		}

		public override void OnDefeated()
		{
				StartCoroutine(this.PlayBossDieAni());
		}

		/// <summary>
		/// The new keyword hides BossForce.PlayBossDieAni; OnDefeated is overridden in this class
		/// so that this version runs.
		/// </summary>
		public new IEnumerator PlayBossDieAni()
		{
				this.bossTextureTween.ResetToBegin();
				this.bossTextureTween.Play(true);
				yield return new WaitForSeconds(0.625f);
				SoundHelper.PlaySFX("SFX/Boss/Death");
		}
}
