/*
 * Fades a quest panel in on start: it looks up its own Image, the Title(TMP) and Desc(TMP) texts
 * and a child Image, then tweens each one to full alpha.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TempQuestPanel : MonoBehaviour
{
    Image panelUI;
    TMP_Text titleUI;
    TMP_Text descUI;
    Image dividUI;


    void Start()
    {
        panelUI = GetComponent<Image>();
        titleUI = transform.Find("Title(TMP)").GetComponent<TMP_Text>();
        descUI = transform.Find("Desc(TMP)").GetComponent<TMP_Text>();
        dividUI = GetComponentInChildren<Image>();

        panelUI.DOFade(1f, 0.3f);
        titleUI.DOFade(1, 0.5f);
        dividUI.DOFade(1f, 0.5f);
        descUI.DOFade(1, 0.5f);
    }

}
