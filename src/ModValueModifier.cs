/*
 * Data for one modifier. The time argument defaults to 0, and remainingTime is left at 0.
 */
using UnityEngine;

public class ModValueModifier
{
    public string name;
    public object origin;
    public float Value;
    public float time;
    public float remainingTime;
    public ModValueModifier(string _name, object _origin, float _value, float _time = 0)
    {
        name = _name;
        origin = _origin;
        Value = _value;
        time = _time;
    }
}
