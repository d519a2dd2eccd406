using UnityEngine;

/// <summary>
/// One frame of the player's input, read by PlayerController. Buttons are bit masks of eButtons.
/// </summary>
public class InputData
{
    [System.Flags]
    public enum eButtons : uint
    {
        Click = 1,
        View = 2,
        Shift = 4,
        Esc = 8
    }

    public uint buttons;
    public uint buttonsDown;
    public uint buttonsUp;
    public Vector2 look;
    public Vector3 direction;
    public Vector2 scrollWheel;

    public static bool IsButtonOn(uint _buttons, eButtons _button)
    {
        return (_buttons & (uint)_button) != 0;
    }
}
