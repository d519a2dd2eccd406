/*
 * One reward entry with its display text in two languages and a chance weight. SerializeReference
 * lets rewards hold different IReward types.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RewardsAndChance
{
    public Sprite sprite;
    public string title;
    [TextArea]
    public string context;
    [SerializeReference]
    public List<IReward> rewards;
    public float chance;
    
    [Header("Text_Eng")]
    public string title_eng;
    [TextArea]
    public string context_eng;
}
