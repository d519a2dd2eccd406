/*
 * Three button handlers each prepare save data, show the dark screen and run its material's
 * _FadeAmount from 1 to -0.1 over one second. Each then loads sceneName through the loading scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneLoader : MonoBehaviour
{
    [SerializeField]
    private Image darkScreen;
    /// <summary>
    /// Scene handed to LoadingSceneManager once the fade ends; it can also be set through
    /// SceneName.
    /// </summary>
    [SerializeField]
    private string sceneName;

    //Loadingscene에 들어가는 변수
    public string SceneName { get { return sceneName; } set { sceneName = value; } }

    public void OnClickSceneChange()
    {
        SaveManager.Instance.CallSavedData(false);
        darkScreen.gameObject.SetActive(true);

        darkScreen.material.DOFloat(-0.1f, "_FadeAmount", 1f)
            .From(1f)
            .OnComplete(() =>
            {
                LoadingSceneManager.LoadScene(sceneName);
            });
    }

    /// <summary>
    /// Passes true and loads the driver before fading. The other two handlers pass false and do the
    /// same thing as each other.
    /// </summary>
    public void OnClickSavedMainSceneChange()
    {
        SaveManager.Instance.CallSavedData(true);
        SaveManager.Instance.LoadDriver();
        darkScreen.gameObject.SetActive(true);

        darkScreen.material.DOFloat(-0.1f, "_FadeAmount", 1f)
            .From(1f)
            .OnComplete(() =>
            {
                LoadingSceneManager.LoadScene(sceneName);
            });
    }

    public void OnClickNewMainSceneChange()
    {
        SaveManager.Instance.CallSavedData(false);
        darkScreen.gameObject.SetActive(true);

        darkScreen.material.DOFloat(-0.1f, "_FadeAmount", 1f)
            .From(1f)
            .OnComplete(() =>
            {
                LoadingSceneManager.LoadScene(sceneName);
            });
    }
}
