namespace PrivetorLab.Smogon.Common
{
	/// <summary>
	/// A side of a battle fought with card squads rather than a boss.
	/// </summary>
	public abstract class ArmyForce : BaseForce
	{
		public abstract ArmyVO[] GetArmyList();

		public abstract ArmyComboVO[][] GetComboList();
	}
}
