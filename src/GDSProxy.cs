using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's data (cards and combos), read once from Resources/Data/GDS.
/// </summary>
public class GDSProxy : ScriptableObject
{
	public List<DeckItemVO> cards;
	public List<Combo> combos;

	public class Combo
	{
		public int skill;
		public int[] cards;
	}

	static GDSProxy instance;

	public static GDSProxy Instance
	{
		get
		{
			if (instance == null)
			{
				instance = Resources.Load<GDSProxy>("Data/GDS");
			}
			return instance;
		}
	}

	public DeckItemVO gds_GetDeckItemVO(int id)
	{
		return cards.Find(c => c.id == id);
	}
}
