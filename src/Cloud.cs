/*
 * Sets the cloud's affected flag and fades its Image to transparent over one second.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Cloud : MonoBehaviour
{
    public bool isAffect;

    public void AffactCloud()
    {
        isAffect = true;
        transform.GetComponent<Image>().DOFade(0, 1f);
    }
}
