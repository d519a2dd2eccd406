/*
 * Shows a current/max space counter, fading the icon and text to 0.6 alpha while current is below
 * max. Otherwise both fade out over one second.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class SpareSpaceIndicator : Singleton<SpareSpaceIndicator>
{
    SpriteRenderer sr;
    TextMeshPro text;

    public void UpdateSpareSpace(int _current, int _max)
    {
        if (_current < _max)
        {
            text.text = _current.ToString() + "/" + _max.ToString();
            TurnOn();
        }
        else TurnOff();
    }

    void Awake()
    {
        transform.Find("Icon").TryGetComponent<SpriteRenderer>(out sr);
        transform.Find("Text").TryGetComponent<TextMeshPro>(out text);
    }

    public void TurnOn()
    {
        // Killing running fades first keeps a fade in the other direction from fighting this one.
        sr.DOKill();
        text.DOKill();

        sr.DOFade(0.6f, 0.4f).SetUpdate(true);
        text.DOFade(0.6f, 0.4f).SetUpdate(true);
    }

    public void TurnOff()
    {
        sr.DOKill();
        text.DOKill();

        sr.DOFade(0f, 1f).SetUpdate(true);
        text.DOFade(0f, 1f).SetUpdate(true);
    }
}
