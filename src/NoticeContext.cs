/*
 * Shows a one-line notice: Initialize caches the text, background and animator, then PrintNotice
 * sets the text, widens the background to the text's width, activates the object and plays Enter.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NoticeContext : MonoBehaviour
{
    Animator anim;
    TextMeshProUGUI text;
    Image background;

    /// <summary>
    /// Must run before PrintNotice, or the cached references are still null.
    /// </summary>
    public void Initialize()
    {
        transform.Find("Background/Text").TryGetComponent<TextMeshProUGUI>(out text);
        transform.Find("Background").TryGetComponent<Image>(out background);
        TryGetComponent<Animator>(out anim);
    }

    public void PrintNotice(string _str)
    {
        SetText(_str);
        gameObject.SetActive(true);
        anim.Play("Enter");
    }

    public void DeactivateSelf()
    {
        gameObject.SetActive(false);
    }

    private void SetText(string _str)
    {
        text.text = _str;
        SetBackgroundWidth(text.rectTransform.sizeDelta.x);
    }

    private void SetBackgroundWidth(float _width)
    {
        background.rectTransform.sizeDelta = new Vector2(_width, background.rectTransform.sizeDelta.y);
    }
}
