/*
 * Tracks whether a tutorial panel is checked. Setting IsChecked to true shows the button. Setting
 * it to false hides the button and resets the check image to the unchecked sprite.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TutorialPanelController : MonoBehaviour
{
    [SerializeField] private Sprite checkSign;
    [SerializeField] private Sprite uncheckSign;
    [SerializeField] private Image checkSignUI;
    [SerializeField] private Button button;

    private bool isChecked = false;
    public bool IsChecked
    {
        get => isChecked;
        set
        {
            // Both branches need button to be assigned. Without it, only the flag changes.
            if (value && button != null)
            {
                button.gameObject.SetActive(true);
            }
            else if (button != null)
            {
                checkSignUI.sprite = uncheckSign;
                button.gameObject.SetActive(false);
            }

            isChecked = value;
        }
    }
}
