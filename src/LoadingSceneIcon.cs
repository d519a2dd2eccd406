/*
 * Rotates the icon by a further -45 degrees each loop, easing along curve over rotateTime, then
 * pausing waitTime.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LoadingSceneIcon : MonoBehaviour
{
    [SerializeField]
    private Image img;

    [SerializeField]
    private AnimationCurve curve;

    private Sequence sequence;
    [SerializeField]
    private float rotateTime;
    [SerializeField]
    private float waitTime;

    private void Start()
    {
        sequence = DOTween.Sequence();

        sequence.Append(transform.DOLocalRotate(new Vector3(0f, 0f, -45f), rotateTime).SetEase(curve));
        sequence.AppendInterval(waitTime);
        // With auto-kill off and infinite incremental loops, the sequence keeps running on
        // unscaled time until OnDestroy kills it.
        sequence.SetAutoKill(false);
        sequence.SetUpdate(true);
        sequence.SetLoops(-1, LoopType.Incremental);
    }

    private void OnDestroy()
    {
        sequence.Kill();
    }
}
