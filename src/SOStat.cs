/*
 * Asset holding a stat's name, information text and flavor text.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Stats", fileName = "New Explore Node")]
public class SOStat : ScriptableObject
{
    public string statName;
    public string statInformation;
    public string statFlavor;
}
