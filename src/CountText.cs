/*
 * Shows a signed count on a child TextMeshPro named Text, in green for gains and red for losses,
 * and blank for zero. Awake looks up the child, so SetText works right after spawning.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class CountText : MonoBehaviour
{
    private TextMeshPro text;

    private static Color32 colorPlus = new Color32(157, 250, 135, 255);
    private static Color32 colorMinus = new Color32(173, 7, 7, 255);

    public void Initialize()
    {
        transform.Find("Text").TryGetComponent(out text);
    }

    public void SetText(int _amount)
    {
        // 5 formats as "+5" and -3 as "-3"; zero never uses this string because it returns early
        // below.
        string result = _amount.ToString("+#;-#,0");

        if(_amount > 0)
        {
            text.color = colorPlus;
        }
        else if( _amount < 0)
        {
            text.color = colorMinus;
        }
        else
        {
            // Zero clears the text but leaves the previous colour in place.
            text.text = "";
            return;
        }

        text.text = result;
    }

    public void DeactivateSelf()
    {
        gameObject.SetActive(false);
    }

    private void Awake()
    {
        Initialize();
    }
}
