/*
 * Empty combo type, held in jagged arrays by ArmyForce and BattleInfoVO.
 */
namespace PrivetorLab.Smogon.Common
{
	public class ArmyComboVO
	{
	}
}
