/*
 * Base component for a clamped integer resource. AddValue and AddMaxValue change the stored
 * numbers and then fire ConditionCheckAction so that listeners can check again, while
 * GetConditionTarget returns the current or maximum value by index. Each frame, Update pushes the
 * value pair to the assigned text, and Awake only logs a message when no text is assigned.
 */
using System;
using DG.Tweening;
using UnityEngine;

public abstract class ResourceBase : MonoBehaviour, IConditionTarget, IRewardTarget
{
    public enum ETargetDataIndex
    {
        CurrentValue,
        MaxValue,
    }


    [SerializeField] protected GUIResourceText text;
    [SerializeField] protected int currentValue;
    [SerializeField] protected int maxValue;
    [SerializeField] protected EResourceType type;

    public EResourceType Type => type;
    /// <summary>
    /// Value clamps again because currentValue and maxValue are serialized and can be set outside
    /// AddValue.
    /// </summary>
    public int Value => Mathf.Clamp(currentValue, 0, maxValue);
    public int MaxValue => maxValue;
    public Action ConditionCheckAction { get; set; }


    public virtual void AddValue(int _value)
    {
        // Clamps to the range 0 to maxValue: with a maximum of 10, a current value of 8 plus 5
        // gives 10, and 8 minus 20 gives 0.
        currentValue = Mathf.Clamp(currentValue + _value, 0, maxValue);

        // Text effect on Loss
        if (0 > _value && text != null)
        {
            text.HighlightUI();
            text.DOKill(false);
        }

        ConditionCheckAction?.Invoke();
    }

    public virtual void AddMaxValue(int _value)
    {
        maxValue += _value;
        maxValue = Mathf.Clamp(maxValue, 0, int.MaxValue);

        ConditionCheckAction?.Invoke();
    }

    #region IConditionTarget

    public virtual object GetConditionTarget(int index = (int)ETargetDataIndex.CurrentValue)
    {
        object value = null;

        switch (index)
        {
            case (int)ETargetDataIndex.CurrentValue:
                value = currentValue;
                break;
            case (int)ETargetDataIndex.MaxValue:
                value = maxValue;
                break;
        }

        return value;
    }

    #endregion


    #region Local Method

    protected virtual void Update()
    {
        if (text)
        {
            // GUI Text Update
            text.UpdateValue(currentValue, maxValue);
        }
    }

    protected virtual void Awake()
    {
        if (!text)
        {
            Debug.Log(name + "Resource Text GUI is not assigned");
        }
    }

    #endregion
}
