/*
 * Caches the Animator in Awake so that Rattle can play its "Rattle" state on demand.
 */
using DG.Tweening;
using UnityEngine;

public class TrainCarShakeModule : MonoBehaviour
{
    private Animator anim;

    public void Initialize()
    {
        TryGetComponent(out anim);
    }

    public void Rattle()
    {
        anim.Play("Rattle");
    }

    private void Awake()
    {
        Initialize();
    }
}
