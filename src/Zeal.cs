/*
 * Resource that gains by its modifier rate each frame without updating any text and, after every
 * fractional add, reports its clamped value to a hidden-stat tracker.
 */
using DG.Tweening;
using UnityEngine;

public class Zeal : ResourceModBase
{
    protected override void Update()
    {
        AddValue(modValue.Value * Time.deltaTime);
    }

    public override void AddValue(float _value)
    {
        base.AddValue(_value);

        Singleton<HiddenStatManager>.Instance.Zeal.UpdateAmount(Value);
    }

    #region Local Method

    private void Start()
    {
        // 최대값 초기화
        maxValue = int.MaxValue;

        // 데이터 로드
        DataManager.Instance.LoadZealData();
    }

    protected override void Awake()
    {}

    #endregion
}
