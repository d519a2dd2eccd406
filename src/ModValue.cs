/*
 * Computes a float as a base value plus the sum of its modifiers and caches that sum. The sum is
 * recomputed only while isChanged is set. Modifiers are added, found, replaced or removed by their
 * origin object.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModValue
{
    /// <summary>
    /// Starts true so the first read of Value computes the sum.
    /// </summary>
    public bool isChanged = true;
    public float baseValue;
    float lastValue;
    public float Value
    {
        get
        {
            // With baseValue 10 and mods of +3 and -1, this gives 12, and later reads return 12
            // until isChanged is set again; writing baseValue directly does not set the flag.
            if (isChanged == true)
            {
                float value = baseValue;
                // 수정치 더해줌.
                foreach (ModValueModifier mod in mods)
                {
                    value += mod.Value;
                }
                lastValue = value;

                isChanged = false;
                return value;
            }
            else
            {
                return lastValue;
            }
        }
    }

    [SerializeField]
    List<ModValueModifier> mods = new List<ModValueModifier>();

    public List<ModValueModifier> Mods
    {
        get
        {
            return mods;
        }
        set
        {
            mods = value;
        }
    }

    public void AddMods(ModValueModifier _mod)
    {
        mods.Add(_mod);
        isChanged = true;
    }

    public void RemoveModsFrom(object _origin)
    {
        int index = 0;
        // index advances only when nothing was removed, so two matching modifiers next to each
        // other are both removed.
        while (index < mods.Count)
        {
            // == on object operands compares references, so the caller must pass the same origin
            // instance that the modifier holds.
            if (mods[index].origin == _origin)
            {
                mods.RemoveAt(index);
            }
            else
            {
                index++;
            }
        }
        isChanged = true;
    }

    /// <summary>
    /// Returns the first modifier from _origin, or null after logging when none matches.
    /// </summary>
    public ModValueModifier GetModsFrom(object _origin)
    {
        for (int i = 0; i < mods.Count; i++)
        {
            if (mods[i].origin == _origin)
            {
                return mods[i];
            }
        }
        Debug.Log("No " + _origin.ToString() + "in mods");
        return null;
    }

    /// <summary>
    /// Replaces only the first match; if nothing matches, the list and isChanged stay as they were.
    /// </summary>
    public void ChangeModsFrom(object _origin, ModValueModifier newMod)
    {
        for (int i = 0; i < mods.Count; i++)
        {
            if (mods[i].origin == _origin)
            {
                mods[i] = newMod;
                isChanged = true;
                break;
            }
        }
    }

    public void ChangeModsFrom(object _origin, float newValue)
    {
        for (int i = 0; i < mods.Count; i++)
        {
            if (mods[i].origin == _origin)
            {
                // Changes the modifier object in place, so anything else holding it sees the new
                // Value.
                mods[i].Value = newValue;
                isChanged = true;
                break;
            }
        }
    }
}
