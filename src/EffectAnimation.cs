/*
 * Turns its own GameObject off whenever DeactivateEffect is called.
 */
using UnityEngine;

public class EffectAnimation : MonoBehaviour
{
    public void DeactivateEffect()
    {
        gameObject.SetActive(false);
    }
}
