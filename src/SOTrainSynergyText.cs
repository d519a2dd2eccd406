using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The synergy of one car tag as shown: its name, the car counts that reach each level, the
/// colour of each level (entry 0 for none, so one more than the scales) and a sprite per colour.
/// </summary>
[CreateAssetMenu(fileName = "New TrainSynergy Text", menuName = "ScriptableObjects/Train/TrainSynergyText")]
public class SOTrainSynergyText : ScriptableObject
{
    public ECarTag carTag;
    public string title;
    public string title_eng;
    public List<int> levelScales = new List<int>();
    public List<ELevelColor> levelColorList = new List<ELevelColor>();
    public List<Sprite> spriteList = new List<Sprite>();
}
