/*
 * Shows a driver-unlock notice chosen by the saved clear count, then slides itself off the top of
 * the screen on click before returning to the main flow. Print assigns btn and wires the click, so
 * it must run before GoToMain.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GUIDriverRewardInfo : MonoBehaviour
{
    private GUIButton btn;
    [SerializeField] private Image Choi;
    [SerializeField] private Image Cho;
    [SerializeField] private TextMeshProUGUI text1;

    public void Print()
    {
        // Both portraits are hidden first so only the matching case turns one on; for any count
        // other than 2 or 4 both stay hidden and text1 keeps its current text.
        Choi.gameObject.SetActive(false);
        Cho.gameObject.SetActive(false);
        TryGetComponent<GUIButton>(out btn);
        btn.onClicked.AddListener(GoToMain);

        switch (SaveManager.Instance.gameClearCount)
        {
            case 2:
                Choi.gameObject.SetActive(true);
                text1.text = GameManager.GetLocalizingString(
                    "<b>최순자</b> 기관사가\n해금되었습니다!",
                    "<b>Mrs.Choi</b>\nis unlocked!");
                break;
            case 4:
                Cho.gameObject.SetActive(true);
                text1.text = GameManager.GetLocalizingString(
                    "<b>조미미</b> 기관사가\n해금되었습니다!",
                    "<b>Cho</b>\nis unlocked!");
                break;
        }
    }

    public void GoToMain()
    {
        btn.SetInteractable(false);
        // SetUpdate(true) makes the tween ignore Time.timeScale, so the 0.5 s slide to
        // Screen.height still plays while game time is stopped.
        transform.GetComponent<RectTransform>().DOAnchorPosY
            (Screen.height, 0.5f, false).SetUpdate(true).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                Singleton<MainCanvasController>.Instance.guiTrainCarHoverSynergyInfo.HideAllSynergyInfo();
                Singleton<GameManager>.Instance.TimeStop(false);
                Singleton<GameManager>.Instance.SetTimeControlPossibility(true);
                Singleton<GameManager>.Instance.GoToMain();
            });

    }
}
