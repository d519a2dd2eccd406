using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A game event: it waits on the agenda for `time` seconds of game time, then shows its text and
/// choices. The choices are `choices`, or, with `randomRewards` naming a table of
/// GameEventManager.soRandomRewardsList (a name, so that a saved event keeps it),
/// `randomRewardCount` of its entries drawn by chance (the drone supply: as many as the driver
/// allows).
/// </summary>
[CreateAssetMenu(fileName = "New Event Data", menuName = "ScriptableObjects/EventData")]
public class SOEventData : ScriptableObject
{
    public Sprite icon_sprite;
    public string title;
    [TextArea]
    public string context;
    public float time = 30f;
    /// <summary>
    /// How many more times the event may run; the callers lower it as they use it.
    /// </summary>
    public int eventCount = 1;
    public List<RewardsAndChance> choices = new List<RewardsAndChance>();
    public string randomRewards;
    public int randomRewardCount = 1;
    public bool isDroneSupply;

    [Header("Text_Eng")]
    public string title_eng;
    [TextArea]
    public string context_eng;

    /// <summary>
    /// A runtime copy, so changing it (e.g. its count) leaves the asset as it is.
    /// </summary>
    public SOEventData Clone()
    {
        return Instantiate(this);
    }
}
