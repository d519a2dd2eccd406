/*
 * Shows how many turns remain until a new train car is granted, keeping the count so the label can
 * be rebuilt in the current language whenever the localized strings are refreshed.
 */
using TMPro;
using UnityEngine;

public class HiddenStatAcademyTurn : HiddenStatText
{
    [SerializeField]
    private TextMeshProUGUI titleText;
    private int value = 3;
    public override void UpdateAmount(int _value)
    {
        value = _value;
        // The English suffix is plural only above one: 1 gives "Turn", 3 gives "Turns".
        valueText.text = GameManager.GetLocalizingString("", "New Train Car in ") + value.ToString() + GameManager.GetLocalizingString("턴 후 열차 지급!"," Turn" + (value > 1 ? "s" : ""));
    }

    public void UpdateLocalizingString()
    {
        UpdateAmount(value);
        titleText.text = GameManager.GetLocalizingString("아카데미", "Academy");
    }

    private void Start()
    {
        UpdateLocalizingString();
    }
}
