/*
 * Plays the ending from Awake. The storm slides to x = -190 over 8 seconds while the camera widens
 * to a 120 field of view and both letterbox bars slide to y = 0. When those finish, the text fades
 * in over 3 seconds and the ending UI is then activated. SystemExit quits the application and
 * Restart reloads Main.
 */
using Cinemachine.Utility;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class TestEndingTrigger : MonoBehaviour
{
    public Camera _camera;
    public Transform _storm;

    public RectTransform _lowerBox;
    public RectTransform _upperBox;

    public GameObject _EndingUI;
    public TMP_Text _text;

    public void SystemExit()
    {
        Application.Quit();
    }

    public void Restart()
    {

        SceneManager.LoadScene("Main");
    }

    void Awake()
    {
        InitAnimation();
    }

    void InitAnimation()
    {

        _storm.DOMoveX(-190, 8f)
            .SetEase(Ease.Linear);

        // Joined tweens run together, so the sequence ends with the 5 second zoom; SetUpdate(true)
        // runs the sequence on unscaled time, so it still plays when the time scale is zero.
        DOTween.Sequence()
            .Join(_camera.DOFieldOfView(120, 5f)
                .SetEase(Ease.OutQuad))
            .Join(_lowerBox.DOAnchorPosY(0f, 2.5f)
                .SetEase(Ease.Linear))
            .Join(_upperBox.DOAnchorPosY(0f, 2.5f)
                .SetEase(Ease.Linear))
            .OnComplete(() => {
                _text.DOFade(1, 3)
                .OnComplete(() => {
                    _EndingUI.SetActive(true);
                });         
            })
            .SetUpdate(true);

    }


}
