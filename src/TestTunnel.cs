/*
 * testTunnel slides this object's sprite from x to -x over transitionTime seconds, then snaps it
 * to (x, 0, 0), so it ends back at its starting x with y and z set to zero.
 */
using UnityEngine;
using DG.Tweening;

public class TestTunnel : MonoBehaviour
{
    private SpriteRenderer tunnelSprite;
    public float transitionTime = 5f;

    void Start()
    {
        tunnelSprite = GetComponent<SpriteRenderer>();
    }

    public void testTunnel()
    {
        float targetX = tunnelSprite.transform.position.x;
        tunnelSprite.transform.DOMoveX(-targetX, transitionTime)
            .OnComplete(() =>
            {
                // 튜토리얼판에서 판이 이동한 후 멈추게 하기 위해 포지션 동기화
                tunnelSprite.transform.position = new Vector3(targetX, 0, 0);
            });
    }
}
