/*
 * Shows which game speed button a clear unlocked, with its icon and shortcut key, and slides away
 * on click before returning to the main flow. Print looks up btn and adds GoToMain as its click
 * listener, so it must run before any click.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GUISpeedRewardInfo : MonoBehaviour
{
    private GUIButton btn;
    [SerializeField] private Image icon5;
    [SerializeField] private Image icon10;
    [SerializeField] private TextMeshProUGUI text1;
    [SerializeField] private TextMeshProUGUI text2;

    void Start()
    {
        
    }

    public void Print()
    {
        TryGetComponent<GUIButton>(out btn);
        btn.onClicked.AddListener(GoToMain);
        // Only clear counts 1 and 3 change the view; each case sets both icons so just one is
        // visible, while any other count leaves the icons and texts as they were.
        switch (SaveManager.Instance.gameClearCount)
        {
            case 1:
                icon5.gameObject.SetActive(true);
                icon10.gameObject.SetActive(false);
                text1.text = "<b>x5</b>" + GameManager.GetLocalizingString(
                    "배속 버튼이 해금되었습니다!",
                    "Game Speed Control Button unlocked!");
                // The shortcut digit is appended after the localized label, so for a count of 1
                // the English variant reads "Shortcut Key: 2".
                text2.text = GameManager.GetLocalizingString(
                    "단축키: ", "Shortcut Key: ") + 2.ToString();
                break;
            case 3:
                icon5.gameObject.SetActive(false);
                icon10.gameObject.SetActive(true);
                text1.text = "<b>x10</b>" + GameManager.GetLocalizingString(
                    "배속 버튼이 해금되었습니다!",
                    "Game Speed Control Button unlocked!");
                text2.text = GameManager.GetLocalizingString(
                    "단축키: ", "Shortcut Key: ") + 3.ToString();
                break;
        }
    }

    public void GoToMain()
    {
        btn.SetInteractable(false);
        // SetUpdate(true) lets the slide run independent of Time.timeScale, so it finishes in 0.5
        // s even while time is stopped, and only then does the callback resume time and go to the
        // main flow.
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
