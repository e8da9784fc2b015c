/*
 * Drives the battle-screen forces through the scene harness. Each test builds a force with its
 * inspector fields already set, feeds it battle data and calls its phase methods. It then advances
 * the engine clock and checks labels, bar values, animations, logged sounds and which end events
 * were raised. Boss builds a wired BossForce or subclass; Battle, Skill and Defend build the data,
 * and Defend is the Prepare-then-Defend pair every hit goes through. Timings are checked by
 * running just short of and then just past the moment an effect is due.
 */
using System;
using System.Collections.Generic;
using PrivetorLab.Smogon.Common;
using UnityEngine;
using Xunit;

public class BattleTests : SceneTest
{
	// A boss as the battle screen holds it: bar, labels, art, its animation, the army prefab, the
	// dimmed background, smoke and the die tween (off until the boss dies).
	static T Boss<T>(Action<T> more = null) where T : BossForce
	{
		return Make<T>(b =>
		{
			b.slider_hp = Make<HpSlider>(h => h.slider = Add<UISlider>("Bar"));
			b.lb_bossName = Add<UILabel>("Name");
			b.lb_bossHP = Add<UILabel>("HP");
			b.lb_bossLv = Add<UILabel>("Lv");
			b.ota_boss = Add<OTA_UITexture>("Boss");
			b.ani = Add<Animation>("BossAni");
			b.effectBG = Add<UITexture>("EffectBG");
			b.go_smokeRoot = Add<EffectObject>("Smoke");
			// The army prefab is loaded from Resources; a test below finds an AniArmy among the
			// boss's children, so the boss is expected to instantiate it.
			b.aniArmyPrefab = Resources.Load<GameObject>("Prefabs/Battle/AniArmy").GetComponent<AniArmy>();
			b.dieTweenPos = Make<TweenPosition>(t =>
			{
				t.enabled = false;
				t.to = new Vector3(0, -800, 0);
			});
			// The extra setup runs inside Make's inactive window, so the fields it sets are in
			// place before the boss's Awake, as the guild boss test needs for its colour tween.
			if (more != null) more(b);
		});
	}

	/// <summary>
	/// Level is fixed at 12, which is what the boss's level label is checked against.
	/// </summary>
	static BattleInfoVO Battle(int imgID, int cardId, int hp, int maxHP)
	{
		return new BattleInfoVO { boss = new BossVO { imgID = imgID, cardId = cardId, HP = hp, maxHP = maxHP, level = 12 } };
	}

	static PkSkill Skill(int hp, int atk)
	{
		return new PkSkill { skillDetail = new PkSkillDetail { HP = hp, ATK = atk } };
	}

	/// <summary>
	/// A hit is a round with only hurtHP set; the tests pass negative values to take health away.
	/// </summary>
	static void Defend(BossForce boss, int hurtHP)
	{
		boss.Prepare(new PkRound { hurtHP = hurtHP });
		boss.Defend();
	}

	[Fact]
	public void EachPhaseRaisesItsEndEventAfterItsTimeoutAndOneSkillEndPassesTheSkill()
	{
		BaseForce force = Make<BaseForce>();
		var ends = new List<string>();
		// Each handler only records the phase name, so the list shows which end events fired and
		// in what order.
		Func<string, EventHandler<SimpleEventArgs>> on = name => (sender, e) => ends.Add(name);
		force.activeComboListEndHandler += on("combo");
		force.embattleEndHandler += on("embattle");
		force.attackEndHandler += on("attack");
		force.defendEndrHandler += on("defend");
		force.reviveEndHandler += on("revive");
		force.useComboListEndHandler += on("useCombo");
		force.showSkillListEndHandler += on("skillList");
		force.useSkillEndHandler += on("skill");

		force.ActiveComboList();
		force.Embattle();
		force.Retreat();
		force.Attack(null);
		force.Defend();
		force.Revive();
		force.UseComboList();
		force.ShowSkillList();
		force.UseSkill(null);
		// One step is not enough for any phase to end; the second step is.
		Engine.Step();
		Assert.Empty(ends);
		Engine.Step();
		// 30 ms on: every phase ended, Retreat (no listener) with nothing raised.
		Assert.Equal(new[] { "combo", "embattle", "attack", "defend", "revive", "useCombo", "skillList", "skill" }, ends);

		PkSkill skill = Skill(100, 0);
		object passed = null;
		force.showOneSkillEndHandler += (sender, e) => passed = e.data;
		// Listeners receive the very skill object as e.data, not a copy.
		force.OnShowOneSkillEnd(skill);
		Assert.Same(skill, passed);
	}

	[Fact]
	public void BossShowsItselfAttacksDefendsUsesSkillsAndDies()
	{
		AudioManager.Instance.Init();
		BossForce boss = Boss<BossForce>();
		AniArmy army = boss.GetComponentInChildren<AniArmy>();
		UILabel hpText = army.hpText.lb;
		var ends = new List<string>();
		boss.attackEndHandler += (sender, e) => ends.Add("attack");
		boss.defendEndrHandler += (sender, e) => ends.Add("defend");
		boss.useSkillEndHandler += (sender, e) => ends.Add("skill");

		// 600 of 1200 health: the HP label shows 600 and the bar 600 / 1200 = 0.5.
		boss.SetContent(Battle(7001, 9001, 600, 1200));
		Assert.Equal(new[] { "Stone Golem", "600", "12", "7001_2" }, new[] { boss.lb_bossName.text, boss.lb_bossHP.text, boss.lb_bossLv.text, boss.ota_boss.mainTexture.name });
		Assert.Equal(0.5f, boss.slider_hp.sliderValue);

		// The attack sound is not yet logged at 0.95 s but is by 1.05 s, and no end event has
		// fired within that time.
		string log = Capture(() =>
		{
			boss.Attack(null);
			Engine.Run(0.95f);
			Assert.Empty(ends);
		});
		Assert.True(boss.ani.IsPlaying("BossAttack"));
		Assert.DoesNotContain("SFX/Boss/Attack", log);
		Assert.Contains("PlaySound SFX/Boss/Attack", Capture(() => Engine.Run(0.1f)));

		// A 1000-point hit on 600 health turns the dim background on at once. The label still
		// reads 600 at 0.35 s and shows 0, not -400, by 0.45 s. The army's text shows the raw
		// -1000 in red and the bar empties.
		Defend(boss, -1000);
		Assert.True(boss.effectBG.gameObject.activeSelf);
		Assert.Equal(new Color(0, 0, 0, 0.6f), boss.effectBG.color);
		Engine.Run(0.35f);
		Assert.Equal("600", boss.lb_bossHP.text);
		Engine.Run(0.1f);
		Assert.Equal(new[] { "0", "-1000" }, new[] { boss.lb_bossHP.text, hpText.text });
		Assert.Equal(0f, boss.slider_hp.sliderValue, 6);
		Assert.Equal(Color.red.g, hpText.color.g);
		Assert.True(boss.ani.IsPlaying("BossDefend") && army.ani_effect.IsPlaying("Attack"));
		// After another second both attack and defend have ended, in that order.
		Engine.Run(1f);
		Assert.Equal(new[] { "attack", "defend" }, ends);

		// Healing 2000 from 0 stops at maxHP: label 1200, bar 1, text +2000, with the heal and
		// buff clips.
		boss.UseSkill(Skill(2000, 50));
		Engine.Run(0.45f);
		Assert.Equal(new[] { "1200", "+2000" }, new[] { boss.lb_bossHP.text, hpText.text });
		Assert.Equal(1f, boss.slider_hp.sliderValue);
		Assert.True(army.ani_effect.IsPlaying("Use_AddHP") && army.ani_buff.IsPlaying("Use_Buff"));
		// Cutting 300 from 1200 gives 900 and a bar of 900 / 1200 = 0.75, with the cut and debuff
		// clips; each skill raises its own end event.
		boss.UseSkill(Skill(-300, 0));
		Engine.Run(0.45f);
		Assert.Equal("900", boss.lb_bossHP.text);
		Assert.Equal(0.75f, boss.slider_hp.sliderValue);
		Assert.True(army.ani_effect.IsPlaying("Use_CutHP") && army.ani_buff.IsPlaying("Use_Debuff"));
		Assert.Equal(new[] { "attack", "defend", "skill", "skill" }, ends);

		// By 0.6 s the die tween is enabled and has moved the boss below -400; the death sound
		// comes between 0.6 s and 0.65 s.
		log = Capture(() =>
		{
			boss.OnDefeated();
			Engine.Run(0.6f);
		});
		Assert.True(boss.dieTweenPos.enabled && boss.dieTweenPos.transform.localPosition.y < -400);
		Assert.DoesNotContain("SFX/Boss/Death", log);
		Assert.Contains("PlaySound SFX/Boss/Death", Capture(() => Engine.Run(0.05f)));
	}

	[Fact]
	public void BossStopsShrinkingForGoodOnceBelow98PercentOfItsHeight()
	{
		BossForce boss = Boss<BossForce>();
		boss.SetContent(Battle(7001, 9001, 1000, 1000));
		// Heights are the art's y scale over 761, the scale the guild boss test expects after a
		// hit that does not shrink it.
		var heights = new List<float>();
		for (int i = 0; i < 3; i++)
		{
			// Each hit takes 10% of the 1000 health and gets 1.5 s to finish its shrink.
			Defend(boss, -100);
			Engine.Run(1.5f);
			heights.Add(boss.ota_boss.transform.localScale.y / 761f);
		}

		// At 90% health a hit shrinks to 1 - 0.9 * 2%; the next one stops on its first frame below 98%.
		Assert.Equal(0.982f, heights[0], 4);
		Assert.InRange(heights[1], 0.975f, 0.98f);
		// The third hit leaves the height where the second left it, so shrinking stays off once it
		// has stopped.
		Assert.Equal(heights[1], heights[2]);
	}

	[Fact]
	public void DimmedBackgroundStaysUntilTheLastOverlappingEffectHidesIt()
	{
		BossForce boss = Boss<BossForce>();
		boss.SetContent(Battle(7001, 9001, 1000, 1000));

		// The skill effect starts at 0 s and the hit at 0.5 s. At 1.7 s the background is still
		// on, so the first effect to end did not hide it; by 2.2 s the last one has.
		boss.UseSkill(Skill(-100, 0));
		Engine.Run(0.5f);
		Defend(boss, -100);
		Engine.Run(1.2f);
		Assert.True(boss.effectBG.gameObject.activeSelf);
		Engine.Run(0.5f);
		Assert.False(boss.effectBG.gameObject.activeSelf);
	}

	[Fact]
	public void GuildBossReportsTheBarRatioNeverShrinksAndFadesItsColourOnDeath()
	{
		GuildBossForce boss = Boss<GuildBossForce>(b =>
		{
			// The colour tween is attached during setup, so it exists before Awake; it fades
			// towards red.
			b.bossTextureTween = b.ota_boss.gameObject.AddComponent<TweenColor>();
			b.bossTextureTween.to = Color.red;
		});
		var ratios = new List<float>();
		boss.OnHpChanged = ratios.Add;

		// 800 of 1000 less a 200 hit leaves 600, reported once through OnHpChanged as 600 / 1000 =
		// 0.6.
		boss.SetContent(Battle(7002, 9002, 800, 1000));
		Defend(boss, -200);
		Engine.Run(2f);
		Assert.Equal(new[] { "Frost Wyrm", "600", "7002_0" }, new[] { boss.lb_bossName.text, boss.lb_bossHP.text, boss.ota_boss.mainTexture.name });
		Assert.Equal(new[] { 0.6f }, ratios);
		// Unlike the plain boss, the art keeps its 761 scale and white colour after the hit.
		Assert.Equal(761f, boss.ota_boss.transform.localScale.y);
		Assert.Equal(Color.white, boss.ota_boss.color);

		// Half a second into death the green channel is between 0.4 and 0.6, part way from white
		// (1) to red (0).
		boss.OnDefeated();
		Engine.Run(0.5f);
		Assert.True(boss.bossTextureTween.enabled);
		Assert.InRange(boss.ota_boss.color.g, 0.4f, 0.6f);
	}

	[Fact]
	public void EnemyForceIsTheRivalWithTheBattlesRivalSquadsAndCombos()
	{
		EnemyForce enemy = Make<EnemyForce>();
		var battle = new BattleInfoVO
		{
			rivalSquads = new[] { new ArmyVO { cards = new[] { new ArmyCardVO { id = 1001 } } } },
			rivalCombos = new[] { new[] { new ArmyComboVO() } },
		};

		// The rival's lists are the very arrays in the battle data, not copies.
		enemy.SetContent(battle);

		Assert.Equal("rival", enemy.GetActor());
		Assert.Same(battle.rivalSquads, enemy.GetArmyList());
		Assert.Same(battle.rivalCombos, enemy.GetComboList());
	}

	[Fact]
	public void SoldierShowsItsCardAndLightsAndRaisesItPerActorAndSpeed()
	{
		Soldier soldier = Make<Soldier>(s =>
		{
			s.cardPrefab = Resources.Load<GameObject>("Prefabs/Card/Card").GetComponent<Card>();
			s.go_card = new GameObject("CardSlot");
			s.go_light = Add<UISlicedSprite>("Light");
			s.animation = Add<Animation>("Raise");
		});
		// The card is looked up under the slot before SetContent, so the soldier is expected to
		// have created it from the prefab on activation.
		Card card = soldier.go_card.transform.GetComponentInChildren<Card>();

		soldier.SetContent(new ArmyCardVO { id = 1002 }, "self");
		Assert.True(card.gameObject.activeSelf);
		Assert.Equal("1002", card.art.mainTexture.name);
		// Null content hides both the card and the light.
		soldier.SetContent(null, "self");
		Assert.False(card.gameObject.activeSelf || soldier.go_light.gameObject.activeSelf);

		// A quick raise lights yellow for either side; a long one lights green for self and red
		// for rival, each with its own clip.
		var moves = new[]
		{
			("self", true, Color.yellow, "Raise_Soldier"),
			("rival", true, Color.yellow, "Raise_Enemy"),
			("self", false, Color.green, "Raise_Soldier_Long"),
			("rival", false, Color.red, "Raise_Enemy_Long"),
		};
		foreach (var (actor, quick, color, clip) in moves)
		{
			soldier.Move(actor, quick);
			Assert.True(soldier.go_light.gameObject.activeSelf && soldier.animation.IsPlaying(clip));
			Assert.Equal(color, soldier.go_light.color);
			// OnMoveEnd turns the light off again after every move.
			soldier.OnMoveEnd();
			Assert.False(soldier.go_light.gameObject.activeSelf);
		}
	}
}
