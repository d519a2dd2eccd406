/*
 * Asset holding loading-screen text lines, with one list per language.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "LoadingText", menuName = "ScriptableObjects/LoadingText", order = 1)]
public class SOLoadingText : ScriptableObject
{
    public List<string> LoadingText_kor = new List<string>();
    public List<string> LoadingText_eng = new List<string>();
}
