/*
 * Enumerations shared across the game: level tiers, resource kinds, reward activation timings,
 * synergy types, drivers, car tags, environments, languages, comparison operators and play speeds.
 */
using UnityEngine;

public enum ELevelColor
{
    None,
    Bronze,
    Silver,
    Gold,
    Platinum
}

public enum EResourceType
{
    Population,
    Happiness,
    Zeal,
    /// <summary>
    /// Max is 3, the count of the members before it.
    /// </summary>
    Max
}


public enum EActivateTiming
{
    None,
    AddOrDeleteTrainCar,
    InitLaborVariables,
    MoveLaborerRandomCar,
    LaborSynergy,
    MoveLaborerRandomCarAfter,
    LaborSynergyAfter,
    Labor,
    LaborAfter,
    NewNode
}

public enum ESynergyType
{
    None,
    EducationSynergy,
    TrainPowerSynergy,
    RedFrostTemplarSynergy
}

public enum ETrainDriver
{
    Lim,
    Choi,
    Cho,
    /// <summary>
    /// Max is 3, the count of drivers before it.
    /// </summary>
    Max
}

public enum PlayerStateName
{
    Idle
}

public enum ECarTag
{
    Education,
    Security,
    Culture,
    Entertainment,
    TrainPower,
    Media,
    Large,
    Communication,
    CentralSupplyBureau,
    FirstClass,
    FuelAndHammerBrotherhood,
    RedFrostTemplar,
    ChildrenOfEngine,
    Academy,
    GuildOfExplorers,
    Neutral,
    /// <summary>
    /// Max is 16, the count of real tags before it.
    /// </summary>
    Max
}

public enum Environment
{
    plain,
    seabed,
    seabed2,
    ruin,
    lake,
    pollution,
    pollution2,
    pollution3,
    /// <summary>
    /// Max is 8, the count of environments listed before it.
    /// </summary>
    Max
}

public enum ELanguage
{
    Korean,
    English,
    Max
}

public enum EComparisonOperator
{
    /// <summary>
    /// InspectorName makes the Unity Inspector show the operator symbol instead of the member name.
    /// </summary>
    [InspectorName("==")] Equal,
    [InspectorName("!=")] NotEqual,
    [InspectorName(">")] GreaterThan,
    [InspectorName("<")] LessThan,
    [InspectorName(">=")] GreaterOrEqual,
    [InspectorName("<=")] LessOrEqual
}

public enum EPlayStatus
{
    Pause,
    Play,
    X2,
    X5,
    X10,
    /// <summary>
    /// Max is 5, the count of play states before it.
    /// </summary>
    Max
}
