/*
 * Phenomenon whose Start and AffactTrain overrides only call the base versions.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Aurora : PhenomenonBase
{
    protected override void Start()
    {
        base.Start();
    }

    public override void AffactTrain()
    {
        base.AffactTrain();
    }
}
