/*
 * Swaps the renderer's material for a dissolve material loaded from Resources. With iTween, it
 * then drives the material's _Amount back and forth between 0 and 1 over DuritionTime, using the
 * chosen ease type.
 */
using UnityEngine;

public class Dissolve : MonoBehaviour
{
    
    Material cacheMat;
    int AmoutId;
    public float DuritionTime = 1f;
    public iTween.EaseType Type = iTween.EaseType.linear;
	// Use this for initialization
	void Start () {
        cacheMat = gameObject.renderer.material;
        Material dissolveMat = Resources.Load<Material>("DissolveEffect/Dissolve");
        if (dissolveMat != null)
        {
            dissolveMat.name = "Dissolve";
            renderer.material = dissolveMat;
            AmoutId = Shader.PropertyToID("_Amount");
            iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "easetype", Type, "time", DuritionTime, "onupdate", "UpdateValue", "looptype", iTween.LoopType.pingPong));
        }
	}

    /// <summary>
    /// iTween calls this on each update with the tweened value.
    /// </summary>
    void UpdateValue(float value)
    {
        renderer.material.SetFloat(AmoutId, value);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
