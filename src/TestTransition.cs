/*
 * On test, the tunnel sprite slides over transitionTime seconds to the negative of this object's x
 * position, not the sprite's own x.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Unity.VisualScripting;

public class TestTransition : MonoBehaviour
{
    [SerializeField] private SpriteRenderer TunnelSprite;
    [SerializeField] private float transitionTime;

    public void test()
    {
        float originalX = transform.position.x;
        TunnelSprite.transform.DOMoveX(-originalX, transitionTime);
    }
}
