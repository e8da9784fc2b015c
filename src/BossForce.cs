using UnityEngine;
using System.Collections;
using PrivetorUtilities;
using System;
using PrivetorLab.Smogon.Common;

/// <summary>
/// Boss side of a battle: drives the health bar, the hurt shrink of the boss texture and a dimmed
/// background shown while skills and defence play.
/// </summary>
public class BossForce : BaseForce
{
	public HpSlider slider_hp;
	public UILabel lb_bossName;
	public UILabel lb_bossHP;
	public OTA_UITexture ota_boss;
	public float maxHp = 1f;
	public float lastHp;
	public Animation ani;
	public EffectObject go_smokeRoot;
	public AniArmy aniArmyPrefab;
	protected AniArmy aniArmy;
	//Boss Level on Wall
	public UILabel lb_bossLv;
	public TweenPosition dieTweenPos;  
	//boss effect
	public UITexture effectBG;
	private float showEffectBGWaitTime = 0.4f;
	private float showEffectTime = 1.2f;
	private int showCounter = 0;
	#region shrink
	private bool bHurt;
	private Vector3 curScale = new Vector3();
	private float minScale = 0.98f;
	private float tParm;
	private Vector2 oriScale = new Vector2();
	private float shrinkSpeed = 5.0f;
	private float shrinkWaitTime = 0.25f;
	private float shrinkTime = 1.0f;
	private Vector2 temScale = new Vector2();
	#endregion
	/**
 * Awake is used to initialize any variables or game state before the game starts. 
 * Awake is called only once during the lifetime of the script instance. 
 * 
 * Awake is always called before any Start functions 
 * This allows you to order initialization of scripts
 */
	void Awake()
	{
		// smokeRoot
		if (null != go_smokeRoot)
		{
			go_smokeRoot.Stop();
		}

		// The army animation is created once here, so SetContent can reuse it for each battle
		// through Reset and Clean.
		aniArmy = UnityEngine.Object.Instantiate(aniArmyPrefab) as AniArmy;
		aniArmy.transform.parent = this.gameObject.transform;
		/* 900*600 iphone4 bottom center */
		aniArmy.transform.localPosition = new Vector3(-1 * this.gameObject.transform.localPosition.x + UIRoot.screenWidth / 2 - 150, 
			-250, 
			-100);
		
		aniArmy.transform.localScale = Vector3.one;
		aniArmy.ani_army_action = ani;
		
		
		Shader shader = Shader.Find("Unlit/Transparent Colored");
		if (null != effectBG && null != shader)
		{
			effectBG.material = new Material(shader);
			effectBG.color = new Color(0, 0, 0, 0.6f);
			HideEffectBG();
		}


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
		// The background counter is reset on enable, because Invoke calls that were still pending
		// when the object was disabled can leave it unbalanced.
		showCounter = 0;  
		if(null != dieTweenPos)
		{
			dieTweenPos.ResetToBegin();
		}
	}

	void OnDisable()
	{
		if (null != go_smokeRoot)
		{
			go_smokeRoot.Stop();
		}
		bHurt = false;
	}
	
	/************************************************************/

	public override void SetContent(BattleInfoVO data)
	{
		base.SetContent(data);

		aniArmy.Reset();
		aniArmy.Clean();

		string bossId = data.boss.imgID.ToString();
		int version = GDSProxy.Instance.GetOTAResVersion(bossId);

		ota_boss.SetBossRes(bossId, version);

		//file size up, modify from front to locate in center
		ota_boss.transform.localScale = new Vector3(541, 761, 1);
		ota_boss.GetComponent<UITexture>().pivot = UIWidget.Pivot.Bottom;
		ota_boss.transform.localPosition = new Vector3(0, -380.5f, 0);

		oriScale.x = ota_boss.transform.localScale.x;
		oriScale.y = ota_boss.transform.localScale.y;

		String bossName = DataStr.getString("card.name." + data.boss.cardId);
		Utils.SetLabel(lb_bossName, bossName);
		Utils.SetLabel(lb_bossHP, data.boss.HP);
		Utils.SetLabel(lb_bossLv, data.boss.level);
		
		maxHp = data.boss.maxHP;
		lastHp = data.boss.HP;
		// For example, 300 HP of 1200 max sets the bar to 0.25.
		slider_hp.sliderValue = lastHp / maxHp;
		
		ani.transform.localScale = Vector3.one;
	}

	public override void Attack(BaseForce defender)
	{
		//show foreground to increase contrast
		HideEffectBG();
		
		aniArmy.PlayAni_ArmyAction("BossAttack");
		StartCoroutine(WaitForAttackEnd());
	}

	public IEnumerator WaitForAttackEnd()
	{
		yield return new WaitForSeconds(1f);
		OnAttackEnd();
		SoundHelper.PlaySFX("SFX/Boss/Attack");
	}

	public override void Defend()
	{
		ShowEffectBG();
		// Defence waits until the dimmed background has shown before playing and applying damage.
		Invoke("RealDefend", showEffectBGWaitTime);
	}

	private void RealDefend()
	{
		aniArmy.PlayAni_Attack();
		aniArmy.PlayAni_ArmyAction("BossDefend");
		UpdateHP(mRound.hurtHP);
		StartCoroutine(WaitForDefendEnd());
	}

	public void Update()
	{
		temScale.x = ota_boss.transform.localScale.x;
		temScale.y = ota_boss.transform.localScale.y;

		// Once the texture is below 98% of its original height the shrink stops for good, which
		// keeps repeated hits from making it smaller and smaller.
		if (temScale.y / oriScale.y < minScale)
			return;
		
		if (bHurt)
		{
			float fullRatio = 1.0f;
			float targetRatio;
			// Above 10% health the target ratio is 1 - value*0.02; for example, 0.5 health gives
			// 0.99. At or below 10% it uses minScale.
			if (null != slider_hp && slider_hp.sliderValue > 0.1)
			{
				targetRatio = fullRatio - slider_hp.sliderValue * (1.0f - minScale);
			}
			else
			{
				targetRatio = minScale;
			}
			if (this.tParm < shrinkTime)
			{
				// tParm grows at five times real time, so it reaches shrinkTime (1.0) after about
				// 0.2 seconds. Lerp clamps, so it stops at the target.
				this.tParm += Time.deltaTime * shrinkSpeed;
				ota_boss.transform.localScale = curScale * Mathf.Lerp(fullRatio, targetRatio, tParm);
			}
			Debug.Log("Scale:"+ota_boss.transform.localScale);
		}
		else
		{
			// Outside a hurt phase the interpolation restarts from full size.
			tParm = 0;
		}
	}

	public IEnumerator WaitForDefendEnd()
	{
		// Hiding is scheduled separately, so the background may still be shown when the defend end
		// event fires.
		Invoke("HideEffectBG", showEffectTime);
		yield return new WaitForSeconds(1f);
		OnDefendEnd();
		bHurt = false;
	}

	public override void OnAttackEnd()
	{
		base.OnAttackEnd();
		// The current scale is taken as the base for the next shrink.
		curScale = ota_boss.transform.localScale;
	}

	public override void UpdateHP(int hurtHP, bool bAni = true)
	{
		lastHp += hurtHP;
		// Health is kept between 0 and maxHp. A positive hurtHP heals and a negative one damages.
		lastHp = Mathf.Max(0, Mathf.Min(lastHp, maxHp));
		slider_hp.sliderValue = lastHp / maxHp;
		Utils.SetLabel(lb_bossHP, Mathf.FloorToInt(lastHp)); 
	
		if (bAni && hurtHP != 0)
		{
			aniArmy.PlayAni_AddHP_Text(hurtHP);
		}
		// The shrink starts after a short delay, so the number and the bar update first.
		Invoke("StartShrink", shrinkWaitTime);
	}

	public void StartShrink()
	{
		bHurt= true;
		curScale = ota_boss.transform.localScale;
	}



	//boss show skill effect;
	private void ShowEffectBG()
	{
		// The counter pairs every show with one hide, so overlapping effects keep the background
		// on until the last one hides it.
		showCounter ++;
		if (null != effectBG)
		{ effectBG.gameObject.SetActive(true);
		}
	}

	private void HideEffectBG()
	{
		showCounter --;
		if (null != effectBG && showCounter < 1)
		{
			effectBG.gameObject.SetActive(false);
			// Clamped at 0, so an extra hide cannot leave the counter negative.
			showCounter= 0;
		}
	}

	private IEnumerator RealUseSkill(PkSkill skill)
	{
		yield return new WaitForSeconds(showEffectBGWaitTime);
		PkSkillDetail	detail = skill.skillDetail;
		if (detail.HP > 0)
		{
			aniArmy.PlayAni_Use_AddHP();
		}
		else if (detail.HP < 0)
		{
			aniArmy.PlayAni_Use_CutHP();
		}
		
		// Any ATK that is zero or less plays the debuff animation.
		if (detail.ATK > 0)
		{
			aniArmy.PlayAni_Use_Buff();
		}
		else
		{
			aniArmy.PlayAni_Use_Debuff();
		}
		UpdateHP(skill.skillDetail.HP);
		
		Invoke("HideEffectBG", showEffectTime);
		OnUseSkillEnd();
	}

	public override void UseSkill(PkSkill skill)
	{
		ShowEffectBG();
		// The coroutine is started by name, so its method name must stay "RealUseSkill".
		StartCoroutine("RealUseSkill", skill);
	}

	public override void OnDefeated()
	{
		StartCoroutine(PlayBossDieAni());
	}

	public IEnumerator PlayBossDieAni()
	{
		dieTweenPos.Play(true);
		yield return new WaitForSeconds(0.625f);
		SoundHelper.PlaySFX("SFX/Boss/Death");
	}
}
