/// <summary>
/// Data holder pairing an army's card array with its power status.
/// </summary>
public class ArmyVO
{
	public ArmyCardVO[] cards;
	public ArmyPowerVO status;

	public ArmyVO ()
	{
	}
	
}
