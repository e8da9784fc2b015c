/// <summary>
/// A skill used in a fight, with what it does.
/// </summary>
public class PkSkill
{
	public PkSkillDetail skillDetail;
}

/// <summary>
/// What a skill does to its target: health gained or lost, attack raised (above 0) or lowered.
/// </summary>
public class PkSkillDetail
{
	public int HP;
	public int ATK;
}
