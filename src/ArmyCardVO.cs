/// <summary>
/// One card in an army's squad.
/// </summary>
public class ArmyCardVO
{
	public int id;
}

/// <summary>
/// A squad's power; nothing here reads it yet.
/// </summary>
public class ArmyPowerVO
{
}
