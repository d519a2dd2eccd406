/*
 * Pins the synergy panel's pivot to its top centre while this object is enabled and restores the
 * centre pivot when it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollbarForSynergyPanel : MonoBehaviour
{
    [SerializeField] private GameObject GUISynergyPanelObj;

    private void OnEnable()
    {
        GUISynergyPanelObj.transform.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1f);
    }

    private void OnDisable()
    {
        GUISynergyPanelObj.transform.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
    }
}
