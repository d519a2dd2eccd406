/*
 * The panel's visibility follows the base tag threshold, and it is also shown whenever valueText
 * holds a positive number.
 */
using TMPro;
using UnityEngine;

public class HiddenStatZeal : HiddenStatText
{
    [SerializeField]
    private TextMeshProUGUI titleText;
    public void UpdateLocalizingString()
    {
        titleText.text = GameManager.GetLocalizingString("열성", "Zeal");
    }
    public override void Check()
    {
        base.Check();
        // Requires valueText to hold an integer, as written by UpdateAmount.
        if (int.Parse(valueText.text) > 0)
        {
            SetActive(true);
        }
    }
    private void Start()
    {
        UpdateLocalizingString();
    }
}
