/// <summary>
/// One card as the player holds it.
/// </summary>
public class DeckItemVO
{
	public int id;
	public int baseId;
	public int level;
	public int maxLevel;
	public int star;
	public int skillId;
	public int HP;
	public int ATK;
	public int cost;
	public int evolveLevel;
	public int resType;
	public int clan;
}
