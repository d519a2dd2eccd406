/*
 * Routes main notice messages to a NoticeContext and shows or fades a localized inventory-full
 * warning.
 */
using DG.Tweening;
using UnityEngine;
using TMPro;

public class NoticeManager : Singleton<NoticeManager>
{
    [SerializeField] private NoticeContext mainNotice;
    [SerializeField] private TextMeshProUGUI sellText;

    public void PrintMainNotice(string _str)
    {
        mainNotice.PrintNotice(_str);
    }

    public void ShowSellText()
    {
        sellText.text = GameManager.GetLocalizingString("공간이 부족합니다! 인벤토리를 비워주세요.", "There's not enough space!<br>Please empty your inventory.");
        // A zero-duration fade shows the text at once; SetUpdate(true) runs the tween on unscaled
        // time, so it still plays when Time.timeScale is zero.
        sellText.DOFade(1, 0).SetUpdate(true);
    }

    public void HideSellText()
    {
        // Fades out over one second.
        sellText.DOFade(0, 1).SetUpdate(true);
    }

    void Awake()
    {
        mainNotice.Initialize();
    }
}
