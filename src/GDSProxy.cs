using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's data (cards, combos and downloadable resources' versions), read once from Resources/Data/GDS.
/// </summary>
public class GDSProxy : ScriptableObject
{
	public List<DeckItemVO> cards;
	public List<Combo> combos;
	public List<ResVersion> resVersions;

	public class Combo
	{
		public int skill;
		public int[] cards;
	}

	public class ResVersion
	{
		public string id;
		public int version;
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

	/// <summary>
	/// The version of a downloadable resource (a boss's art); 0 for one not listed.
	/// </summary>
	public int GetOTAResVersion(string resId)
	{
		ResVersion found = resVersions.Find(r => r.id == resId);
		return found == null ? 0 : found.version;
	}
}
