using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One kind of train car at one level. Two of the same kind and level merge into nextSOTrainCar,
/// which is null at the last level.
/// </summary>
[CreateAssetMenu(fileName = "New TrainCar", menuName = "ScriptableObjects/Train/TrainCar")]
public class SOTrainCar : ScriptableObject
{
    public Sprite sprite;
    public Sprite cardSprite;
    public SOTrainCar nextSOTrainCar;
    public int level = 1;
    public int tier = 1;
    public bool isSecurityTrainCar;
    public bool isIvoryTower;
    public List<ECarTag> carTags = new List<ECarTag>();

    public bool CanMergeWith(SOTrainCar _other)
    {
        return _other != null && nextSOTrainCar != null && _other.name == name && _other.level == level;
    }
}
