/*
 * Base fighter for a turn-based battle. A caller invokes an action method and then waits for the
 * matching completion event. Each action here does no work of its own: it defers its paired
 * On...End method through FPSDisplay.SetTimeout with 30, and that method raises the event with
 * this instance as sender. Subclasses such as BossForce override the actions to play animations
 * and call the same On...End methods when they finish, so listeners get the same completion event
 * in both cases. SetContent and Prepare store the battle data and the current round for later
 * actions to read.
 */
using UnityEngine;
using System;

public class BaseForce : MonoBehaviour 
{
	// Event handler for showing combo skill in boss fighting
	public Action showSkillinBossFightingHandler;
	// Event handler for do defend in boss fighting
	public Action doDefendHandler;
	// Event
	public event EventHandler<SimpleEventArgs> activeComboListEndHandler;
	// Event
	public event EventHandler<SimpleEventArgs> defendEndrHandler;
	// Event
	public event EventHandler<SimpleEventArgs> attackEndHandler;
	// Event
	public event EventHandler<SimpleEventArgs> embattleEndHandler;
	// Event
	public event EventHandler<SimpleEventArgs> retreatEndHandler;
	// Event
	public event EventHandler<SimpleEventArgs> useComboListEndHandler;
	// Event
	public event EventHandler<SimpleEventArgs> reviveEndHandler;
	// Event
	public event EventHandler<SimpleEventArgs> prepareEndHandler;
	// Event
	public event EventHandler<SimpleEventArgs> showSkillListEndHandler;
	// Event
	public event EventHandler<SimpleEventArgs> showOneSkillEndHandler;
	// Event
	public event EventHandler<SimpleEventArgs> useSkillEndHandler;

	/// <summary>
	/// Round in progress, set by Prepare; subclasses read from it, as BossForce uses its hurtHP
	/// when defending.
	/// </summary>
	public PkRound mRound;
	/// <summary>
	/// Battle data stored by SetContent; subclasses read squads, combos and boss stats from it.
	/// </summary>
	public BattleInfoVO mBattle;
	public BaseForce opponent;

	public virtual void SetContent(BattleInfoVO vo)
	{
		mBattle = vo;
	}

	/// <summary>
	/// Stores the round only and raises no event, so OnPrepareEnd has to be called separately to
	/// signal that preparation is done.
	/// </summary>
	public virtual void Prepare(PkRound round)
	{
		mRound = round;
	}

	/// <summary>
	/// Side tag read by callers; subclasses override it, as EnemyForce returns "rival".
	/// </summary>
	public virtual string GetActor()
	{
		return "boss";
	}

	public virtual void ActiveComboList()
	{
		FPSDisplay.SetTimeout(
			30, 
			delegate() 
			{ 
				OnActiveComboListEnd(); 
			}
		);
	}

	/// <summary>
	/// Does nothing here. In BossForce the value is added to the current HP, so a positive hurtHP
	/// heals and a negative one damages.
	/// </summary>
	public virtual void UpdateHP(int hurtHP, bool bAni = true)
	{
	}

	public virtual void Embattle()
	{
		FPSDisplay.SetTimeout(
			30, 
			delegate() 
			{ 
				OnEmbattleEnd(); 
			}
		);
	}

	public virtual void Retreat()
	{
		FPSDisplay.SetTimeout(
			30, 
			delegate() 
			{ 
				OnRetreatEnd(); 
			}
		);
	}

	/// <summary>
	/// The defender is not read here; the attack simply completes after the timeout.
	/// </summary>
	public virtual void Attack(BaseForce defender)
	{
		FPSDisplay.SetTimeout(
			30, 
			delegate() 
			{ 
				OnAttackEnd(); 
			}
		);
	}

	public virtual void Defend()
	{
		FPSDisplay.SetTimeout(
			30, 
			delegate() 
			{ 
				OnDefendEnd(); 
			}
		);
	}

	public virtual void Revive()
	{
		FPSDisplay.SetTimeout(
			30, 
			delegate() 
			{ 
				OnReviveEnd(); 
			}
		);
	}

	public virtual void UseComboList()
	{
		FPSDisplay.SetTimeout(
			30, 
			delegate() 
			{ 
				OnUseComboListEnd(); 
			}
		);
	}

	/// <summary>
	/// The type argument is not read by this implementation.
	/// </summary>
	public virtual void ShowSkillList(string type = "combo")
	{
		FPSDisplay.SetTimeout(
			30, 
			delegate() 
			{ 
				OnShowSkillListEnd(); 
			}
		);
	}

	public virtual void UseSkill(PkSkill skill)
	{
		FPSDisplay.SetTimeout(
			30, 
			delegate() 
			{ 
				OnUseSkillEnd(); 
			}
		);
	}

	/// <summary>
	/// Each On...End method checks for subscribers first, because raising an event with none
	/// attached throws. The arguments are null for every event except the one raised by
	/// OnShowOneSkillEnd.
	/// </summary>
	public virtual void OnPrepareEnd()
	{
		if (null != prepareEndHandler)
		{
			Output("prepareEndHandler called");
			prepareEndHandler(this, null);
		}
	}

	public virtual void OnActiveComboListEnd()
	{
		if (null != activeComboListEndHandler)
		{
			Output("activeComboListEndHandler called");
			activeComboListEndHandler(this, null);
		}
	}

	public virtual void OnUseComboListEnd()
	{
		if (null != useComboListEndHandler)
		{
			Output("useComboListEndHandler called");
			useComboListEndHandler(this, null);
		}
	}

	public virtual void OnEmbattleEnd()
	{
		if (null != embattleEndHandler)
		{
			Output("embattleEndHandler called");
			embattleEndHandler(this, null);
		}
	}

	public virtual void OnRetreatEnd()
	{
		if (null != retreatEndHandler)
		{
			Output("retreatEndHandler called");
			retreatEndHandler(this, null);
		}
	}

	public virtual void OnAttackEnd()
	{
		if (null != attackEndHandler)
		{
			Output("attackEndHandler called");
			attackEndHandler(this, null);
		}
	}

	public virtual void OnDefendEnd()
	{
		if (null != defendEndrHandler)
		{
			Output("defendEndrHandler called");
			defendEndrHandler(this, null);
		}
	}

	public virtual void OnReviveEnd()
	{
		if (null != reviveEndHandler)
		{
			Output("reviveEndHandler called");
			reviveEndHandler(this, null);
		}
	}

	public virtual void OnUseSkillEnd()
	{
		if (null != useSkillEndHandler)
		{
			Output("useSkillEndHandler called");
			useSkillEndHandler(this, null);
		}
	}

	public virtual void OnShowSkillListEnd()
	{
		if (null != showSkillListEndHandler)
		{
			Output("showSkillListEndHandler called");
			showSkillListEndHandler(this, null);	
		}
	}

	/// <summary>
	/// The only completion event that carries data: the skill is wrapped in SimpleEventArgs and is
	/// null when no argument is given.
	/// </summary>
	public virtual void OnShowOneSkillEnd(PkSkill skill = null)
	{
		if (null != showOneSkillEndHandler)
		{
			Output("showOneSkillEndHandler called");
			showOneSkillEndHandler(this, new SimpleEventArgs(skill));	
		}
	}
	
	/// <summary>
	/// Empty hook; BossForce overrides it to play a death animation.
	/// </summary>
	public virtual void OnDefeated()
	{
	}
	
	public virtual void DoAttackClean()
	{
	}
	
	public virtual void DoDefendClean()
	{
	}
	
	private void Output(string log)
	{
	}
}
