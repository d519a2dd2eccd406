using System;
using UnityEngine;

/// <summary>
/// Puts a card of trainCar, an asset name under ScriptableObjects/TrainCarContent (a name, as the
/// saves keep cars, so a saved event still knows its card), into the player's inventory.
/// </summary>
[Serializable]
public class CardReward : IReward
{
    public string trainCar;
    public EActivateTiming _activateTiming { get; set; }
    public float _value { get; set; }
    public IRewardTarget rewardTarget { get; set; }
    public Action giveReward { get; set; }
    public Action cancelReward { get; set; }
    public Action afterCycle { get; set; }

    public void InitReward(IRewardTarget _rewardTarget = null)
    {
        rewardTarget = _rewardTarget;
        giveReward = () => GameManager.Instance.player.inventory.AddCard(Resources.Load<SOTrainCar>("ScriptableObjects/TrainCarContent/" + trainCar), true);
    }
}
