/*
 * Greys out and disables the continue button unless a save file named Frostrain exists in the
 * persistent data path.
 */
using System.IO;
using TMPro;
using UnityEngine;

public class CheckContinueButton : MonoBehaviour
{
    public Color inactiveColor;

    /// <summary>
    /// The check runs only when this is called, so call it again after the save file is created or
    /// deleted.
    /// </summary>
    public void InIt()
    {
        if (File.Exists(Application.persistentDataPath + "/Frostrain"))
        {
            GetComponentInChildren<TMP_Text>(true).color = Color.white;
            GetComponent<GUIButton>().CheckInteractable(true);
        }
        else
        {
            GetComponentInChildren<TMP_Text>(true).color = inactiveColor;
            GetComponent<GUIButton>().CheckInteractable(false);
        }
    }
}
