/*
 * Asset holding scenario text lines, with a separate list for the English lines.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ScenarioText", menuName = "ScriptableObjects/ScenarioText", order = 1)]
public class SOScenarioText : ScriptableObject
{
    public List<string> scenarioText = new List<string>();
    public List<string> scenarioText_ENG = new List<string>();
}
