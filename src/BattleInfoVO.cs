using PrivetorLab.Smogon.Common;

/// <summary>
/// One battle as the server gives it: the boss, or the rival's squads and their combos.
/// </summary>
public class BattleInfoVO
{
	public BossVO boss;
	public ArmyVO[] rivalSquads;
	public ArmyComboVO[][] rivalCombos;
}

/// <summary>
/// The boss of a battle: its art, its card (for the name), its health and level.
/// </summary>
public class BossVO
{
	public int imgID;
	public int cardId;
	public int HP;
	public int maxHP;
	public int level;
}
