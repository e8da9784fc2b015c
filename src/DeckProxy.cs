using System.Collections.Generic;

public static class DeckProxy
{
	/// <summary>
	/// The combos that the card takes part in, each with its member cards.
	/// </summary>
	public static List<ComboItemVO> GetComboListByCardID(int baseId)
	{
		var list = new List<ComboItemVO>();
		foreach (GDSProxy.Combo combo in GDSProxy.Instance.combos)
		{
			if (System.Array.IndexOf(combo.cards, baseId) < 0)
			{
				continue;
			}
			var item = new ComboItemVO { skill = combo.skill };
			foreach (int id in combo.cards)
			{
				item.deckItems.Add(GDSProxy.Instance.gds_GetDeckItemVO(id));
			}
			list.Add(item);
		}
		return list;
	}
}
