/*
 * Phenomenon whose Start, Appearing and AffactTrain overrides only call the base versions, so it
 * behaves just like PhenomenonBase.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Storm : PhenomenonBase
{
    protected override void Start()
    {
        base.Start();
    }

    protected override void Appearing()
    {
        base.Appearing();
    }

    public override void AffactTrain()
    {
        base.AffactTrain();
    }
}
