/*
 * Asset for one text with an English variant. Clone returns a runtime copy made by Instantiate.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Text", fileName = "New Text")]
public class SOText : ScriptableObject
{
    [TextArea] public string text;
    [TextArea] public string text_eng;

    public SOText Clone()
    {
        return Instantiate(this);
    }
}
