using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// The game's button: a left click raises onClicked while it is interactable. SetInteractable is
/// the passing switch (transitions, one-shot buttons); CheckInteractable is the standing
/// condition (e.g. a save exists), and both must allow the click.
/// </summary>
public class GUIButton : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public UnityEvent onClicked = new UnityEvent();

    [SerializeField]
    private bool interactable = true;
    private bool checkedInteractable = true;

    public bool IsPointerEnter { get; private set; }

    public void SetInteractable(bool _interactable)
    {
        interactable = _interactable;
    }

    public void CheckInteractable(bool _interactable)
    {
        checkedInteractable = _interactable;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left && interactable && checkedInteractable)
        {
            onClicked.Invoke();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        IsPointerEnter = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        IsPointerEnter = false;
    }

    private void OnDisable()
    {
        IsPointerEnter = false;
    }
}
