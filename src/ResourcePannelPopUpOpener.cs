/*
 * On pointer enter, scales a resource info pop-up in, and on pointer exit scales it out, each over
 * 0.1 s of unscaled time. isOpen is set to match. Both tweens are joined into one DOTween sequence
 * created in Awake.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class ResourcePannelPopUpOpener : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    public GUIResourceInfoPopUp guiResourcePopUp;
    Sequence sequence;
    bool isPointerDown = false;

    private void Awake()
    {
        sequence = DOTween.Sequence();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (guiResourcePopUp != null && !sequence.IsComplete())
        {
            sequence.Join(guiResourcePopUp.GetComponent<RectTransform>().DOScale(1f, 0.1f).From(0f).SetUpdate(true));
            guiResourcePopUp.isOpen = true;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Skips the shrink when the pop-up is already at zero scale, so From(1f) never flashes a
        // hidden pop-up to full size.
        if (guiResourcePopUp != null && !isPointerDown && guiResourcePopUp.GetComponent<RectTransform>().localScale.x > 0f && !sequence.IsComplete())
        {
            sequence.Join(guiResourcePopUp.GetComponent<RectTransform>().DOScale(0f, 0.1f).From(1f).SetUpdate(true));
            guiResourcePopUp.isOpen = false;
        }
    }

    private void OnDestroy()
    {
        if (guiResourcePopUp != null) guiResourcePopUp.GetComponent<RectTransform>().DOKill();
    }

}
