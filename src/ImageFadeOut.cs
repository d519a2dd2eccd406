/*
 * Sets the image fully opaque, holds it one second, fades it out over one second on unscaled time,
 * then deactivates this object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ImageFadeOut : MonoBehaviour
{
    [SerializeField]
    private Image image;

    private void Start()
    {
        DOTween.Sequence()
            .Append(image.DOFade(1f, 0f))
            .AppendInterval(1f)
            .Append(image.DOFade(0f, 1f))
            .SetUpdate(true)
            .OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
    }
}
