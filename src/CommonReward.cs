using UnityEngine;
using PrivetorUtilities;

/// <summary>
/// Shows one reward: what it is and how many.
/// </summary>
public class CommonReward : MonoBehaviour
{
	public UILabel lb_name;
	public UILabel lb_amount;

	public void SetContent(QuestRewardNewVO reward)
	{
		Utils.SetLabel(lb_name, reward.name);
		Utils.SetLabel(lb_amount, "x" + reward.amount);
	}
}
