/*
 * Shows the turns remaining until training starts, or an in-progress message while it runs. The
 * amount is kept so that a language refresh rebuilds the countdown.
 */
using TMPro;

using UnityEngine;

public class HiddenStatTraining : HiddenStatText
{
    [SerializeField]
    private TextMeshProUGUI titleText;
    [SerializeField]
    private TextMeshProUGUI turnText;

    private int amount = 5;
    public void UpdateTurn(int _amount)
    {
        amount = _amount;
        turnText.text = GameManager.GetLocalizingString("", "Training starts in ") + amount.ToString() + GameManager.GetLocalizingString("턴 후 심사", " Turn" + (amount > 1 ? "s" : ""));
    }

    /// <summary>
    /// This replaces the countdown text; a later UpdateLocalizingString brings the countdown back
    /// from the stored amount.
    /// </summary>
    public void UpdateTurnEvaluation()
    {
        turnText.text = GameManager.GetLocalizingString("심사중...", "Training...");
    }

    public void UpdateLocalizingString()
    {
        UpdateTurn(amount);
        titleText.text = GameManager.GetLocalizingString("훈련도", "Training");
    }
    private void Start()
    {
        UpdateLocalizingString();
    }
}
