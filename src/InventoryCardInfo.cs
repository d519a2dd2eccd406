using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The visible face of an inventory card: the part that is pointed at, dragged and animated.
/// </summary>
public class InventoryCardInfo : MonoBehaviour
{
    public MouseAction mouseAction;
    public Image image;

    public void Init()
    {
        TryGetComponent(out mouseAction);
        TryGetComponent(out image);
    }
}
