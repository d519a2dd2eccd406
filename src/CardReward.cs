using System;

/// <summary>
/// Puts a card of trainCar into the player's inventory.
/// </summary>
[Serializable]
public class CardReward : IReward
{
    public SOTrainCar trainCar;
    public EActivateTiming _activateTiming { get; set; }
    public float _value { get; set; }
    public IRewardTarget rewardTarget { get; set; }
    public Action giveReward { get; set; }
    public Action cancelReward { get; set; }
    public Action afterCycle { get; set; }

    public void InitReward(IRewardTarget _rewardTarget = null)
    {
        rewardTarget = _rewardTarget;
        giveReward = () => GameManager.Instance.player.inventory.AddCard(trainCar, false);
    }
}
