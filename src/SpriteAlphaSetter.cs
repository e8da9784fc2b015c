using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Requires one sprite on this object, yet the alpha is applied only to sprites in BaseSpriteList.
/// </summary>
[RequireComponent(typeof(tk2dBaseSprite))]
public class SpriteAlphaSetter : MonoBehaviour
{
    public List<tk2dBaseSprite> BaseSpriteList;
    public float Alpha = 1.0f;

    /// <summary>
    /// Applies Alpha to every listed sprite each frame; a null list or a null entry throws here.
    /// </summary>
    protected void Update()
    {
        foreach (var sprite in BaseSpriteList)
        {
            // A sprite already at Alpha is skipped; the sprites after it are still updated.
            if (Mathf.Abs(Alpha - sprite.color.a) < float.Epsilon)
            {
                continue;
            }
            Color c = sprite.color;
            c.a = Alpha;
            sprite.color = c;
        }
    }
}
