using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Mouse event handler that implements various Unity event system interfaces
/// </summary>
public class MouseAction : MonoBehaviour,
IPointerClickHandler,
IPointerDownHandler,
IPointerUpHandler,
IBeginDragHandler,
IDragHandler,
IEndDragHandler,
IDropHandler,
IPointerEnterHandler,
IPointerExitHandler
{
    // Events for left and right mouse button clicks
    public System.Action<PointerEventData> onClickLeft;
    public System.Action<PointerEventData> onClickRight;

    // Events for left and right mouse button press down
    public System.Action<PointerEventData> onMouseDownLeft;
    public System.Action<PointerEventData> onMouseDownRight;

    // Events for left and right mouse button release
    public System.Action<PointerEventData> onMouseUpLeft;
    public System.Action<PointerEventData> onMouseUpRight;

    // Drag events (only for left mouse button)
    public System.Action<PointerEventData> onBeginDragLeft;
    /// <summary>
    /// Drags with other buttons still toggle isDragging but raise none of these events.
    /// </summary>
    public System.Action<PointerEventData> onDragLeft;
    public System.Action<PointerEventData> onEndDragLeft;
    public System.Action<PointerEventData> onDropLeft;

    // Mouse hover events
    public System.Action<PointerEventData> onMouseEnter;
    public System.Action<PointerEventData> onMouseExit;
    public System.Action onMouseOver;  // Called every frame while mouse is over the object

    // State properties
    public bool isDragging { get; private set; } = false;
    /// <summary>
    /// Set and cleared only by the enter and exit handlers; Update reads it to drive onMouseOver.
    /// </summary>
    public bool isMouseOver { get; private set; } = false;

    // Handles mouse click events
    public void OnPointerClick(PointerEventData eventData)
    {
        // Handle left and right clicks if not currently dragging
        if (eventData.button == PointerEventData.InputButton.Left && !isDragging)
        {
            // isDragging is cleared only in OnEndDrag, so a click reported while a drag is still
            // open is not forwarded.
            onClickLeft?.Invoke(eventData);
        }

        if (eventData.button == PointerEventData.InputButton.Right && !isDragging)
        {
            onClickRight?.Invoke(eventData);
        }
    }

    // Handles mouse button press down
    public void OnPointerDown(PointerEventData eventData)
    {
        // Handle left and right button down events
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            onMouseDownLeft?.Invoke(eventData);
        }

        // The middle button raises no click, down or up event here.
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            onMouseDownRight?.Invoke(eventData);
        }
    }

    // Handles mouse button release
    public void OnPointerUp(PointerEventData eventData)
    {
        // Handle left and right button up events
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            onMouseUpLeft?.Invoke(eventData);
        }

        if (eventData.button == PointerEventData.InputButton.Right)
        {
            onMouseUpRight?.Invoke(eventData);
        }
    }

    // Begins a drag operation
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Set for every button, so a right or middle drag also blocks clicks until OnEndDrag.
        isDragging = true;

        // Only process left mouse button drag
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            onBeginDragLeft?.Invoke(eventData);
        }
    }

    // Continues a drag operation
    public void OnDrag(PointerEventData eventData)
    {
        // Only process left mouse button drag
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            onDragLeft?.Invoke(eventData);
        }
    }

    // Ends a drag operation
    public void OnEndDrag(PointerEventData eventData)
    {
        // Cleared for every button, matching OnBeginDrag.
        isDragging = false;

        // Only process left mouse button drag
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            onEndDragLeft?.Invoke(eventData);
        }
    }

    // Handles drop event when something is dropped onto this UI element
    public void OnDrop(PointerEventData eventData)
    {
        // Only process left mouse button drop
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // Raised on the element under the pointer when a drag ends; the dragged object is
            // eventData.pointerDrag.
            onDropLeft?.Invoke(eventData);
        }
    }

    // Handles mouse entering the UI element area
    public void OnPointerEnter(PointerEventData eventData)
    {
        isMouseOver = true;
        onMouseEnter?.Invoke(eventData);
    }

    // Handles mouse exiting the UI element area
    public void OnPointerExit(PointerEventData eventData)
    {
        isMouseOver = false;
        onMouseExit?.Invoke(eventData);
    }

    /// <summary>
    /// Fires onMouseOver once per frame from enter to exit, so handlers run at frame rate.
    /// </summary>
    private void Update()
    {
        // Check if mouse is over the object
        if (isMouseOver)
        {
            onMouseOver?.Invoke();
        }
    }
}
