/*
 * Serializable data holders that Unity can save and edit: a list of tier chances, and a
 * recorded-area threshold paired with a happiness gain.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public struct tierChancesStruct
{
    public List<float> tierChances;
}

[Serializable]
public struct guildOfExplorerSynergyData
{
    public int needRecordedArea;
    public int gainedHappiness;
}
