/*
 * Decides how a run starts from the title screen. CheckTutorial stores the chosen driver, then
 * goes straight to Main for players who have cleared the game at least once, or shows the tutorial
 * prompt otherwise. SetUpTutorial marks the run as a tutorial and forces the driver to Lim.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialEnterController : MonoBehaviour
{
    public GameObject tutorialPanel;
    public SceneLoader sceneLoader;
    public ETrainDriver trainDriver;

    public void SetUpTutorial()
    {
        SaveManager.Instance.isTuto = true;
        SaveManager.Instance.trainDriver = ETrainDriver.Lim;
    }
    public void CheckTutorial()
    {
        SaveManager.Instance.trainDriver = trainDriver;
        if (SaveManager.Instance.gameClearCount > 0)
        {
            SkipTutorial();
        }
        else
        {
            AskTutorial();
        }
    }
    void AskTutorial()
    {
        tutorialPanel.SetActive(true);
    }
    void SkipTutorial()
    {
        SaveManager.Instance.isTuto = false;
        Singleton<TitleManager>.Instance.PlayStartSound();
        Singleton<TitleManager>.Instance.TurnOffParentChildButtons(Singleton<TitleManager>.Instance.SelectDriverCanvas.transform.Find("PanelConductors"));
        Singleton<TitleManager>.Instance.TurnOffParentChildButtons(Singleton<TitleManager>.Instance.SelectDriverCanvas.transform);
        sceneLoader.SceneName = "Main";
        sceneLoader.OnClickSceneChange();
    }
}
