/*
 * Shows a happiness bonus under a localized title, keeping the amount so UpdateLocalizingString
 * can redraw both texts in the active language.
 */
using TMPro;
using UnityEngine;

public class HiddenStatPioneering : HiddenStatText
{
    [SerializeField]
    private TextMeshProUGUI titleText;
    [SerializeField]
    private TextMeshProUGUI rewardText;

    private int amount;
    public void UpdateReward(int _amount)
    {
        amount = _amount;
        rewardText.text = GameManager.GetLocalizingString("행복도 +", "Happiness +") + amount.ToString();
    }
    public void UpdateLocalizingString()
    {
        // Reuses the stored amount, which is 0 until UpdateReward is first called.
        UpdateReward(amount);
        titleText.text = GameManager.GetLocalizingString("탐험기록", "Discovered");
    }
    private void Start()
    {
        UpdateLocalizingString();
    }
}
