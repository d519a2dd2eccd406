/*
 * Sets a 1920x1080 fullscreen resolution and starts the opening animation after a one-second
 * delay. After 1.5 seconds, any key press fades the dark screen to opaque and loads the Title
 * scene.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class OpeningManager : MonoBehaviour
{
    [SerializeField]
    private Animator openingAnimator;
    [SerializeField]
    private Image darkScreen;
    private Sequence openingSequence;

    private void Awake()
    {
        SetScreenResolution();
    }

    private void Start()
    {
        OpeningSequence();

        StartCoroutine(WaitForInput());
    }

    private void SetScreenResolution()
    {
        Screen.SetResolution(1920, 1080, true);
    }

    private void OpeningSequence()
    {
        openingAnimator.enabled = false;

        openingSequence = DOTween.Sequence().AppendInterval(1f)
            .AppendCallback(() =>
            {
                openingAnimator.enabled = true;
            });
    }

    private void CompleteAnimation()
    {
        darkScreen.DOFade(1f, 1f)
            .OnComplete(() =>
            {
                SceneManager.LoadScene("Title");
            });
    }

    private void DarkScreenFadeIn() {
        darkScreen.DOFade(0f, 1f);
    }

    private void DarkScreenFadeOut() {
        darkScreen.DOFade(1f, 1f);
    }

    private IEnumerator WaitForInput() {
        // Uses scaled time, so a slowed or zero timeScale stretches or blocks this wait.
        yield return new WaitForSeconds(1.5f);

        while(!Input.anyKeyDown){
            yield return null;
        }
        // Kill(false) ends the sequence without completing it, so a callback that has not fired
        // yet is dropped.
        openingSequence.Kill(false);
        CompleteAnimation();
    }
}
