/*
 * Asset created from the ScriptableObjects/TutorialSetting menu. It holds a tutorial setting's
 * Korean and English name tags, title and description lists in both languages, and video clips.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
[CreateAssetMenu(fileName = "TutorialSetting", menuName = "ScriptableObjects/TutorialSetting", order = 1)]
public class SOTutorialSetting : ScriptableObject
{
    [Header("KOR")]
    public string settingNameTag;
    [Header("ENG")]
    public string settingNameTagENG;
    public List<string> titleText = new List<string>();
    public List<string> descText = new List<string>();
    public List<VideoClip> videoSource = new List<VideoClip>();

     public List<string> titleTextENG = new List<string>();
    public List<string> descTextENG = new List<string>();
}
