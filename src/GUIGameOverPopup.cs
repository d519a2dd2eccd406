using UnityEngine;

/// <summary>
/// The game over popup, and the game clear popup when rewardPopup is set. Hidden by scale, so the
/// object stays active and GameObject.Find still finds it. Print shows it with time stopped.
/// </summary>
public class GUIGameOverPopup : MonoBehaviour
{
    [SerializeField]
    private GUIButton button;
    [SerializeField]
    private GUIGameClearRewardPopup rewardPopup;

    private void Start()
    {
        transform.localScale = Vector3.zero;
        button.onClicked.AddListener(OnClickButton);
    }

    public void Print()
    {
        GameManager gameManager = Singleton<GameManager>.Instance;
        transform.localScale = Vector3.one;
        gameManager.TimeStop(true);
        gameManager.SetTimeControlPossibility(false);
        if (rewardPopup != null)
        {
            gameManager.isEnding = true;
        }
    }

    /// <summary>
    /// Game over: leaves the game without a save. Game clear: counts the clear and opens the reward
    /// popup, whose card leads back to the title; past the last reward (count 5 on) it goes there
    /// at once.
    /// </summary>
    private void OnClickButton()
    {
        GameManager gameManager = Singleton<GameManager>.Instance;
        if (rewardPopup == null)
        {
            gameManager.GameOverExit();
            return;
        }
        button.SetInteractable(false);
        transform.localScale = Vector3.zero;
        gameManager.CheckGameClearCount();
        if (SaveManager.Instance.gameClearCount <= 4)
        {
            rewardPopup.gameObject.SetActive(true);
            return;
        }
        gameManager.TimeStop(false);
        gameManager.SetTimeControlPossibility(true);
        gameManager.GoToMain();
    }
}
