/// <summary>
/// A reward entry: a name paired with an integer amount.
/// </summary>
public class QuestRewardNewVO
{
	public string name;
	public int amount;
}
