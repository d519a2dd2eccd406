/*
 * Rebuilds this object's layout immediately when it is enabled or when forceUpdate is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIForceRebuildLayout : MonoBehaviour
{
    public void forceUpdate()
    {
        // The cast throws unless the object has a RectTransform.
        LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)transform);
    }
    private void OnEnable()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)transform);
    }
}
