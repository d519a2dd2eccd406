/*
 * Asset tying a car tag to a title and reward list. SerializeReference lets the list store
 * concrete IReward implementations, and Clone makes a runtime copy.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New TrainSynergy Data", menuName = "ScriptableObjects/Train/TrainSynergy")]
public class SOTrainSynergy : ScriptableObject
{
    [Header("Context Data")]
    public ECarTag CarTag;
    public string title;
    
    [Header("Synergy Data")]
    [SerializeReference]
    public List<IReward> rewards = new List<IReward>();
    
    public SOTrainSynergy Clone()
    {
        return Instantiate(this);
    }
}
