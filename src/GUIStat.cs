/*
 * Shows one stat's tooltip in the shared StatsPopUp while the pointer hovers over this object, and
 * hides it on exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUIStat : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    GUIStatsPopup guiStatsPopup;

    SOStat Data;

    public void OnPointerEnter(PointerEventData eventData)
    {
        guiStatsPopup.Print(Data);

        guiStatsPopup.GetComponentInChildren<UIForceRebuildLayout>().forceUpdate();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        guiStatsPopup.Erase();
    }

    void Start()
    {
        // The stat asset name is the object name after the first underscore, so Stat_Speed loads
        // ScriptableObjects/Stat/Speed; with no underscore, the whole name is used.
        string statName = transform.name.Substring(transform.name.IndexOf('_') + 1).Trim();
        Data = Resources.Load<SOStat>("ScriptableObjects/Stat/" + statName);

        guiStatsPopup = GameObject.Find("StatsPopUp").GetComponent<GUIStatsPopup>();
    }
}
