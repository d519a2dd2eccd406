/*
 * Tooltip that Print fills with a stat's name, description and flavour text and grows in over 0.1
 * seconds, while Erase shrinks it away. SetUpdate(true) keeps both tweens running while the game
 * is paused.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GUIStatsPopup : MonoBehaviour
{
    private TextMeshProUGUI statNameTMP;
    private TextMeshProUGUI statInformationTMP;
    private TextMeshProUGUI statFlavorTMP;

    public void Print(SOStat _data)
    {
        statNameTMP.text = _data.statName;
        statInformationTMP.text = _data.statInformation;
        statFlavorTMP.text = _data.statFlavor;

        transform.DOScale(1f, 0.1f).SetUpdate(true);
    }

    public void Erase()
    {
        transform.DOScale(0f, 0.1f).SetUpdate(true);
    }

    void Start()
    {
        // Print writes to these fields, so it must not be called before Start has found them.
        statNameTMP = transform.Find("Panel/StatName_TMP").GetComponent<TextMeshProUGUI>();
        statInformationTMP = transform.Find("Panel/Content/StatInformation_TMP").GetComponent<TextMeshProUGUI>();
        statFlavorTMP = transform.Find("Panel/Content/StatFlavor_TMP").GetComponent<TextMeshProUGUI>();

        Erase();
    }
}
