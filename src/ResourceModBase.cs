/*
 * Resource whose value drifts each frame by a rate held in a ModValue built from modifiers. A
 * coroutine removes modifiers with a positive time once that time runs out, and every add, remove
 * or change fires ConditionCheckAction. Fractional gains from each frame are carried over in
 * remainValue, so only whole units reach the integer value.
 */
using System.Collections;
using UnityEngine;

public class ResourceModBase : ResourceBase, IConditionTarget, IRewardTarget
{
    /// <summary>
    /// Hides the base enum to add ModValue as index 2 for GetConditionTarget.
    /// </summary>
    public new enum ETargetDataIndex
    {
        CurrentValue,
        MaxValue,
        ModValue
    }


    protected ModValue modValue = new ModValue();
    protected float remainValue;

    public ModValue ModValue
    {
        get { return modValue; }
        set { modValue = value; }
    }

    public virtual void AddMods(ModValueModifier _mod)
    {
        modValue.AddMods(_mod);
        if (_mod.time > 0)
        {
            // Timed modifiers get a countdown coroutine, while a time of zero or less keeps the
            // modifier until it is removed by origin.
            StartCoroutine(RemoveModsFromAfterTime(_mod, _mod.origin, _mod.time));
        }
        ConditionCheckAction?.Invoke();

    }

    public virtual void RemoveModsFrom(object _origin)
    {
        modValue.RemoveModsFrom(_origin);
        ConditionCheckAction?.Invoke();
    }

    public virtual IEnumerator RemoveModsFromAfterTime(ModValueModifier _mod, object _origin, float _time)
    {
        float remainingTime = _time;
        while (remainingTime > 0)
        {
            remainingTime -= Time.deltaTime;
            // Writes the countdown into the modifier each frame, and the value can drop slightly
            // below zero on the last frame.
            _mod.remainingTime = remainingTime;
            yield return null;
        }
        RemoveModsFrom(_origin);
    }

    public void ChangeModsFrom(object _origin, ModValueModifier _newMod)
    {
        modValue.ChangeModsFrom(_origin, _newMod);
        ConditionCheckAction?.Invoke();
    }
    public void ChangeModsFrom(object _origin, float _newValue)
    {
        modValue.ChangeModsFrom(_origin, _newValue);
        ConditionCheckAction?.Invoke();
    }

    #region IConditionTarget

    public override object GetConditionTarget(int index = (int)ETargetDataIndex.CurrentValue)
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
            case (int)ETargetDataIndex.ModValue:
                value = modValue.Value;
                break;
        }

        return value;
    }

    #endregion


    #region Local Method

    public virtual void AddValue(float _value)
    {
        remainValue += _value;
        // Flooring keeps the remainder between 0 and 1: a carried 0.3 plus 1.9 gives 2.2, which
        // adds 2 and keeps 0.2, while -0.5 floors to -1 and keeps 0.5.
        int addValue = Mathf.FloorToInt(remainValue);
        remainValue -= addValue;
        base.AddValue(addValue);
    }

    protected override void Update()
    {
        AddValue(modValue.Value * Time.deltaTime);

        if (text)
        {
            // GUI Text Update
            text.UpdateValue(currentValue, maxValue, modValue.Value);
        }
    }

    protected override void Awake()
    {
        if (text)
        {
            text.ResourceMod = this;
        }
        else
        {
            Debug.Log(name + "Resource Text GUI is not assigned");
        }
    }

    #endregion
}
