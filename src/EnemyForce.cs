/*
 * Rival side of the battle, supplying the rival squads and combos from the battle data.
 */
using UnityEngine;
using PrivetorLab.Smogon.Common;
public class EnemyForce : ArmyForce
{
		public override string GetActor() 
		{
				return "rival";
		}
		
		public override ArmyVO[] GetArmyList()
		{
				return mBattle.rivalSquads;
		}
		
		public override ArmyComboVO[][] GetComboList()
		{
				return mBattle.rivalCombos;
		}
}
