/*
 * Asset holding one environment's display data, with English text in the _eng fields, plus an
 * effect value, icon, area color and tunnel flag.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Environment", menuName = "ScriptableObjects/Environment")]
public class SOEnvironment : ScriptableObject
{
    public Environment environment;
    public string environmentName;
    public string informationText;
    public float effectValue;
    public Sprite icon;
    public Color colorAreaTextureSetter; //열차 위치에 따른 환경 텍스쳐 설정에 사용
    public bool isTunnel;
    
    [Header("Text_Eng")]
    public string environmentName_eng;
    public string informationText_eng;
}
