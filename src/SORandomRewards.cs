using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A table of choices that events draw from by their chance.
/// </summary>
[CreateAssetMenu(fileName = "New Random Rewards", menuName = "ScriptableObjects/RandomRewards")]
public class SORandomRewards : ScriptableObject
{
    public List<RewardsAndChance> rewards = new List<RewardsAndChance>();
}
