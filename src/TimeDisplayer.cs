/*
 * Finds the day label and the happiness cut-off gauge by path on Start, then rewrites the day
 * label whenever TimeSystem calls UpdateTimeGUI, which it does every frame.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TimeDisplayer : MonoBehaviour
{
    private Transform dateGUI;
    private TMP_Text dayGUI;
    public Image cutOffGauge;

    public void UpdateTimeGUI(int currentTime, int currentDate)
    {
        // The text is a localized prefix, the day number and a localized suffix.
        dayGUI.text = GameManager.GetLocalizingString("", "Day ") + currentDate.ToString() + GameManager.GetLocalizingString("일차", "");
    }

    private void Start()
    {
        dateGUI = transform.Find("UpperPanel/HappinessPanel/Date_BG");
        transform.Find("UpperPanel/HappinessPanel/HappinessSlot_BG/HappinessSlot_GaugeBar/HappinessSlot_GaugeFill_E62353").TryGetComponent(out cutOffGauge);
        dateGUI.Find("Date_TMP").TryGetComponent(out dayGUI);
    }
}
