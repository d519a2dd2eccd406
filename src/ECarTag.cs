using UnityEngine;

/// <summary>
/// None is the zero value, so an unset tag reads as None. Two-letter tags are grouped by their
/// first letter.
/// </summary>
public enum ECarTag
{
    None,
    
    P,  // 손님
    W,
    K,
    
    PP, // 산
    PK,
    PW,
    
    KK, // 숲
    KP,
    KW,
    
    WW, // 물
    WK,
    WP,
}
