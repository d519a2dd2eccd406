/*
 * Displays a resource figure in the TextMeshPro label on the same GameObject and can flash that
 * label red for half a second. Setting ResourceMod also hands the value to the linked pop-up, so
 * guiResourcePopUp must be assigned before the setter runs.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GUIResourceText : MonoBehaviour
{
    [SerializeField]
    private string resourceName;
    TextMeshProUGUI text;


    public GUIResourceInfoPopUp guiResourcePopUp;

    ResourceModBase resourceMod;
    public ResourceModBase ResourceMod
    {
        get { return resourceMod; }
        set { resourceMod = value; guiResourcePopUp.resourceModBase = value; }
    }

    /// <summary>
    /// The two- and three-argument overloads show _maxValue unrounded, while the one-argument
    /// overload rounds, so 7.6 shows as 8.
    /// </summary>
    public void UpdateValue(float _currentValue, float _maxValue, float _mod)
    {
        text.text = _maxValue.ToString();
    }
    public void UpdateValue(float _currentValue, float _maxValue)
    {
        text.text = _maxValue.ToString();
    }
    public void UpdateValue(float _currentValue)
    {
        text.text = Mathf.Round(_currentValue).ToString();
    }

    public void HighlightUI()
    {
        StartCoroutine(IE_highlightText());
    }

    IEnumerator IE_highlightText()
    {
        text.color = Color.red;
        yield return new WaitForSeconds(0.5f);
        text.color = Color.white;
    }


    private void Awake()
    {
        // If no TextMeshProUGUI is attached, text stays null.
        TryGetComponent(out text);
    }
}
