/*
 * Asset for a route joining two explore nodes, with its environment, value, distance and arrival
 * time.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Explore/ExploreRoute", fileName = "New Explore Route")]
public class SOExploreEdge : ScriptableObject
{
    public SOExploreNode a;
    public SOExploreNode b;
    public Environment environment;
    public float environmentValue;
    public float distance;
    public float arrivalTime;
}
