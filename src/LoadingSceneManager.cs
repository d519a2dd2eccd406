/*
 * Loads scenes through an intermediate Loading scene. The static LoadScene stores the target name
 * and opens that scene, whose manager fades in and loads the target asynchronously with activation
 * held back. After at least five seconds it fades to dark and then lets the scene activate.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingSceneManager : MonoBehaviour
{
    static string nextScene;
    [SerializeField]
    private Image dark;

    public static void LoadScene(string _name)
    {
        nextScene = _name;
        SceneManager.LoadScene("Loading");
    }

    private void Start()
    {
        // WaitForSeconds uses scaled time, so a timeScale of 0 left by the previous scene would
        // stall the wait below.
        Time.timeScale = 1f;
        dark.DOFade(0f, 0.4f).From(1f);

        StartCoroutine("LoadScene");
    }

    IEnumerator LoadScene()
    {
        yield return null;
        
        AsyncOperation op = SceneManager.LoadSceneAsync(nextScene);
        op.allowSceneActivation = false;

        yield return new WaitForSeconds(5.0f);

        while (!op.isDone)
        {
            yield return null;
            // Unity holds progress at 0.9 while allowSceneActivation is false.
            if (op.progress.Equals(0.9f))
            {
                dark.DOFade(1f, 0.4f).From(0f)
                    .OnComplete(() =>
                    {
                        op.allowSceneActivation = true;
                    });
                yield break;
            }
        }
    }
}
