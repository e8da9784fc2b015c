/*
 * Caches Resources.Load results by pool id and path, so repeated Get calls share one asset, and
 * Release unloads all of a pool's assets and drops the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public enum AssetPoolId
{
	ACHIEVEMENT_ICON,
}

/// <summary>
/// Loads assets and keeps them per pool, until the pool is released.
/// </summary>
public class AssetPool
{
	static AssetPool instance;

	Dictionary<AssetPoolId, Dictionary<string, Object>> pools = new Dictionary<AssetPoolId, Dictionary<string, Object>>();

	public static AssetPool Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new AssetPool();
			}
			return instance;
		}
	}

	public Object Get(AssetPoolId id, string path)
	{
		Dictionary<string, Object> pool;
		if (!pools.TryGetValue(id, out pool))
		{
			// A pool is made on the first Get for its id.
			pools[id] = pool = new Dictionary<string, Object>();
		}
		Object asset;
		if (!pool.TryGetValue(path, out asset))
		{
			// A failed load stores null, so later Gets for that path return null without loading
			// again.
			pool[path] = asset = Resources.Load(path);
		}
		return asset;
	}

	public void Release(AssetPoolId id)
	{
		Dictionary<string, Object> pool;
		if (pools.TryGetValue(id, out pool))
		{
			foreach (Object asset in pool.Values)
			{
				// Paths whose load failed hold null and are skipped.
				if (asset != null)
				{
					Resources.UnloadAsset(asset);
				}
			}
			// After removal, the next Get loads the asset again.
			pools.Remove(id);
		}
	}
}
