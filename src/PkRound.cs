/// <summary>
/// One round of a fight: the health a side's defender gains (positive) or loses (negative).
/// </summary>
public class PkRound
{
	public int hurtHP;
}
