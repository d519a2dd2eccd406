/*
 * Shows and hides a popup by scaling it instantly to 1 or 0, and Initialize starts it hidden.
 */
using DG.Tweening;
using UnityEngine;

public class GUIInfoPopUpBase : MonoBehaviour
{
    public virtual void Initialize()
    {
        Close();
    }

    public virtual void Close()
    {
        transform.DOScale(0f, 0f).SetUpdate(true);
    }

    public virtual void Open()
    {
        transform.DOScale(1f, 0f).SetUpdate(true);
    }
}
