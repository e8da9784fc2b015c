using System.Collections.Generic;

using Fabric;

/// <summary>
/// Used to cache audio component information
/// </summary>
public class AudioComponentInfo
{
	/// <summary>
	/// The sound component 
	/// </summary>
	public Component _comp;

	/// <summary>
	/// The component's original volume - so we don't modify the original volume in the inspector
	/// </summary>
	public float _initialVolume;

	/// <summary>
	/// The volume that the "fade" function will change
	/// </summary>
	public float _fadeVolume;

	/// <summary>
	/// The amount that the fade volume is changed when fading in or out 
	/// </summary>
	public float _volumeStep;

	/// <summary>
	/// Caches the volume the component has on creation so fades can scale from it; the fade volume
	/// starts at full and the step at zero.
	/// </summary>
	public AudioComponentInfo(Component comp)
	{
		_comp = comp;
		_initialVolume = comp.Volume;
		_fadeVolume = 1.0f;
		_volumeStep = 0.0f;
	}

    /// <summary>
    /// Each entry contains the audio component details in a single audio event
    /// </summary>
    public static Dictionary<string, List<AudioComponentInfo>> componentInfoByEventNameDict = new Dictionary<string, List<AudioComponentInfo>>();

    /// <summary>
    /// Several listeners can share one event name, so each event keeps a list of components for
    /// fading together.
    /// </summary>
    public static void AddEventsInGroup(string groupComponentName)
    {
        // We need to fade all the events in this group in the same way - split up the events into their 
        // constituent sound components and add these individually to our component dictionary.
        Component groupComponent = FabricManager.Instance.GetComponentByName(groupComponentName);
        if (groupComponent != null)
        {
            // Listeners are found anywhere under the group component, including on the group
            // itself.
            EventListener[] eventListeners = groupComponent.GetComponentsInChildren<EventListener>();
            foreach (EventListener eventListener in eventListeners)
            {
                Component smallestComponentForEvent = eventListener.GetComponent<Fabric.Component>();
                if (smallestComponentForEvent != null)
                {
                    List<AudioComponentInfo> infoList = null;
                    if (!componentInfoByEventNameDict.TryGetValue(eventListener._eventName, out infoList))
                    {
                        infoList = new List<AudioComponentInfo>();
                        componentInfoByEventNameDict.Add(eventListener._eventName, infoList);

                        PersistentSingleton<AudioManager>.Instance.LogDebugInfo(string.Format("Added audio event {0} to component info dictionary", eventListener._eventName));
                    }

                    // Calling this twice for the same group adds a second entry for each
                    // component.
                    AudioComponentInfo compInfo = new AudioComponentInfo(smallestComponentForEvent);
                    infoList.Add(compInfo);
                    PersistentSingleton<AudioManager>.Instance.LogDebugInfo(string.Format("Component info created for {0} (volume={1})", compInfo._comp.Name, compInfo._comp.Volume));
                }
            }
        }
    }

    /// <summary>
    /// Drops every entry for each event name in the group, including entries added by other groups
    /// that share the name.
    /// </summary>
    public static void RemoveEventsInGroup(string groupComponentName)
    {
        Component groupComponent = FabricManager.Instance.GetComponentByName(groupComponentName);
        if (groupComponent != null)
        {
            EventListener[] eventListeners = groupComponent.GetComponentsInChildren<EventListener>();
            foreach (EventListener eventListener in eventListeners)
            {
                List<AudioComponentInfo> infoList = null;
                if (componentInfoByEventNameDict.TryGetValue(eventListener._eventName, out infoList))
                {
                    infoList.Clear();
                    componentInfoByEventNameDict.Remove(eventListener._eventName);
                    
                    PersistentSingleton<AudioManager>.Instance.LogDebugInfo(string.Format("Removed all component info for audio event {0}", eventListener._eventName));
                }
                else
                {
                    // An event already removed, for example when two listeners share a name,
                    // reaches this branch and is logged as an error.
                    UnityEngine.Debug.LogError(string.Format("No entry in component info dictionary for audio event {0}", eventListener._eventName));
                }
            }
        }
    }
}
