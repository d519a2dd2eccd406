/*
 * Asset naming one node that explore routes connect.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Explore/ExploreNode", fileName = "New Explore Node")]
public class SOExploreNode : ScriptableObject
{
    public string nodeName;
}
