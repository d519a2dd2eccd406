/*
 * Holds achievement identifiers and numeric thresholds as compile-time constants on a
 * MonoBehaviour, with no methods or state of its own, so other code can read them as
 * AchievementData members without an instance.
 */
using UnityEngine;

public class AchievementData : MonoBehaviour
{
    /// <summary>
    /// Twenty string keys numbered 01 to 20, each an uppercase identifier; the numeric suffix only
    /// orders the constants and does not appear in the string values.
    /// </summary>
    public const string ACHIEVEMENT_STRING_01 = "THELASTCONDUCTOR";
    public const string ACHIEVEMENT_STRING_02 = "TRAINCOLLECTOR";
    public const string ACHIEVEMENT_STRING_03 = "ILOVE";
    public const string ACHIEVEMENT_STRING_04 = "NOTRAPTURE";
    public const string ACHIEVEMENT_STRING_05 = "EVIL";
    public const string ACHIEVEMENT_STRING_06 = "NOTHAPPY";
    public const string ACHIEVEMENT_STRING_07 = "OURTWISTEDHERO";
    public const string ACHIEVEMENT_STRING_08 = "GRANNYKNOWSBEST";
    public const string ACHIEVEMENT_STRING_09 = "TASK";
    public const string ACHIEVEMENT_STRING_10 = "SHEEP";
    public const string ACHIEVEMENT_STRING_11 = "OLDFOE";
    public const string ACHIEVEMENT_STRING_12 = "ENGINEGOD";
    public const string ACHIEVEMENT_STRING_13 = "ADDICT";
    public const string ACHIEVEMENT_STRING_14 = "MINUS4444";
    public const string ACHIEVEMENT_STRING_15 = "SHOWANDPROVE";
    public const string ACHIEVEMENT_STRING_16 = "HAPPYTRAIN";
    public const string ACHIEVEMENT_STRING_17 = "THEEXPLORER";
    public const string ACHIEVEMENT_STRING_18 = "BABELTOWER";
    public const string ACHIEVEMENT_STRING_19 = "MINUS6666";
    public const string ACHIEVEMENT_STRING_20 = "SUPERRAPIDTRAIN";

    /// <summary>
    /// A standalone string value outside the numbered 01 to 20 series.
    /// </summary>
    public const string ACHIEVEMENT_STRING_BABELTOWER = "CarIvoryTower 5";

    /// <summary>
    /// Integer constants named after some of the achievements above; their meaning depends on the
    /// code that reads them, since none is used inside this class.
    /// </summary>
    public const int ACHIEVEMENT_INT_6666 = 49;
    public const int ACHIEVEMENT_INT_4444 = 45;
    public const int ACHIEVEMENT_INT_SUPERRAPIDTRAIN = 37;
    public const int ACHIEVEMENT_INT_ENGINEGOD = 9;
    public const int ACHIEVEMENT_INT_SHEEP = 100;
    public const int ACHIEVEMENT_INT_OLDFOE = 2;
    public const int ACHIEVEMENT_INT_ADDICT = 5;
    public const int ACHIEVEMENT_INT_THEEXPLORER = 36;
}
