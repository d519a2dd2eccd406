/*
 * Drives the game's audio. Awake initializes the five channels and the BGM controller, then
 * applies the SFX and BGM levels read from PlayerPrefs under "SFX" and "BGM", each defaulting to
 * 1. Game events such as tunnels, camera zoom and the explore map then change channel volumes and
 * reverb. Sound effects are picked by enum value from a clip list. Group volumes are written to an
 * AudioMixer in decibels. The zoom methods record cameraZoomLevel, which later decides how loud
 * the bell alarm starts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : Singleton<AudioManager>
{
    /// <summary>
    /// Indexed by the integer value of ESoundType, so clip order must follow the enum: the clip at
    /// index 16 plays for TrainHorn. Any enum value past the list's end throws.
    /// </summary>
    [SerializeField] private List<AudioClip> soundClips = new List<AudioClip>();
    
    [SerializeField] private AudioChannel windSound;
    [SerializeField] private AudioChannel trainSound;
    [SerializeField] private BGMController bgmSound;
    [SerializeField] private AudioChannel sfx;
    [SerializeField] private AudioChannel bellAlarm;
    
    [SerializeField] private AudioMixer mixer;

    private const float WIND_VOLUME_ZERO = 0;
    private const float WIND_VOLUME_MIN = .2f;
    private const float WIND_VOLUME_MAX = .8f;
    
    private const float TRAIN_VOLUME_ZERO = 0;
    private const float TRAIN_VOLUME_MIN = .2f;
    private const float TRAIN_VOLUME_MIDDLE = .3f;
    private const float TRAIN_VOLUME_MAX = .8f;

    private const float BELL_VOLUME_MIN = .4f;
    private const float BELL_VOLUME_MAX = .8f;
    
    /// <summary>
    /// Last zoom level chosen. PlayBellAlarm uses BELL_VOLUME_MAX only when this is 1. It stays 0
    /// until a zoom method runs.
    /// </summary>
    private int cameraZoomLevel = 0;
    
    /// <summary>
    /// The explicit values are positions in soundClips, so inserting a member shifts every later
    /// clip.
    /// </summary>
    public enum ESoundType
    {
        ButtonHover = 0,
        ButtonNegativeClose = 1,
        ButtonNeturalSetting = 2,
        CardChyack = 3,
        CardSnap = 4,
        CardSsak = 5,
        DroneFlySteady = 6,
        DroneTransition = 7,
        HoverWindowClose = 8,
        HoverWindowOpen = 9,
        TrainAirRelease = 10,
        TrainBell = 11,
        TrainDrop = 12,
        TrainDropMerge = 13,
        TrainDropSnap = 14,
        TrainPickup = 15,
        TrainHorn = 16,
        EventPopup = 17,
        ExploreTransition = 18,
        HappinessUp = 19,
        HappinessDown = 20,
        HappinessParticleUp = 21,
        HappinessParticleDown = 22,
        PeopleMurMur = 23,
        PeopleEnter1 = 24,
        PeopleEnter2 = 25,
        PeopleEnter3 = 26,
        EventPopupOpen = 27,
        TrainGacha = 28,
        CardHover = 29,
        CardClick = 30,
    }

    public void PlayAmbience()
    {
        windSound.Play();
        trainSound.Play();
        bgmSound.Play();
    }

    public void StopAmbience()
    {
        windSound.Stop();
        trainSound.Stop();
        bgmSound.Stop();
    }

    public void ChangeBGM(Environment _environment)
    {
        bgmSound.ChangeBGM(_environment);
    }
    
    public void TrainHorn()
    {
        PlaySFXOneShot(ESoundType.TrainHorn, 0.2f);
    }
    
    public void EnterTunnel()
    {
        // Wind fades to silence in a tunnel. ExitTunnel always restores WIND_VOLUME_MAX, not the
        // earlier level, so leaving a tunnel while on the explore map sets wind to 0.8 rather than
        // 0.2.
        windSound.SetVolume(WIND_VOLUME_ZERO);
        trainSound.SetReverb(true);
        sfx.SetReverb(true);
        bellAlarm.SetReverb(true);
    }

    public void ExitTunnel()
    {
        windSound.SetVolume(WIND_VOLUME_MAX);
        trainSound.SetReverb(false);
        sfx.SetReverb(false);
        bellAlarm.SetReverb(false);
    }
    
    public void CameraZoom1()
    {
        cameraZoomLevel = 1;
        trainSound.SetVolume(TRAIN_VOLUME_MAX);
        // The bell takes the train's maximum of 0.8, the same value as BELL_VOLUME_MAX.
        bellAlarm.SetVolume(TRAIN_VOLUME_MAX);
    }
    
    public void CameraZoom2()
    {
        cameraZoomLevel = 2;
        trainSound.SetVolume(TRAIN_VOLUME_MIDDLE);
        bellAlarm.SetVolume(BELL_VOLUME_MIN);
    }
    
    public void CameraZoom3()
    {
        cameraZoomLevel = 3;
        // Level 3 leaves the bell at whatever volume it already had.
        trainSound.SetVolume(TRAIN_VOLUME_MIN);
    }
    
    public void EnterExploreMap()
    {
        trainSound.SetVolume(TRAIN_VOLUME_ZERO);
        windSound.SetVolume(WIND_VOLUME_MIN);
        // SetReverb(true) clears bypassEffects, so effects on the wind source's own chain become
        // audible.
        windSound.SetReverb(true);
    }

    public void ExitExploreMap()
    {
        trainSound.SetVolume(TRAIN_VOLUME_MIN);
        windSound.SetVolume(WIND_VOLUME_MAX);
        windSound.SetReverb(false);
    }
    
    public void PlaySFX(ESoundType _type)
    {
        // Replaces the sfx channel's clip and restarts it, cutting off the last clip played this
        // way. The one-shot variants layer on top instead.
        sfx.Play(soundClips[(int)_type]);
    }
    
    public void PlaySFXOneShot(ESoundType _type)
    {
        sfx.PlayOneShot(soundClips[(int)_type]);
    }

    public void PlaySFXOneShot(ESoundType _type, float _volume)
    {
        sfx.PlayOneShot(soundClips[(int)_type], _volume);
    }

    public void PlayBellAlarm()
    {
        // Ends any fade-out started by StopBellAlarm first; otherwise that fade's completion would
        // stop the alarm just restarted below.
        bellAlarm.KillTween();
        if(cameraZoomLevel == 1) bellAlarm.SetVolume(BELL_VOLUME_MAX);
        else bellAlarm.SetVolume(BELL_VOLUME_MIN);

        bellAlarm.Play();
    }

    public void StopBellAlarm()
    {
        bellAlarm.KillTween();
        // The fade length passed is BELL_VOLUME_MIN, so the alarm fades out over 0.4 seconds.
        bellAlarm.StopWithFade(BELL_VOLUME_MIN);
    }
    
    /// <param name="_type">SetType Select</param>
    /// <param name="_volume01">value (0.0f - 1.0f)</param>
    public void SetVolume(EAudioGroupType _type, float _volume01)
    {
        string typeString = GetAudioType(_type);

        // Converts a linear level to decibels: 1 gives 0 dB and 0.5 about -6 dB. 0 is clamped to
        // 0.0001, giving -80 dB, since Log10(0) would be negative infinity.
        float volume = 20f * Mathf.Log10(Mathf.Clamp(_volume01, 0.0001f, 1f));
            
        // The mixer must expose a parameter whose name matches the string from GetAudioType.
        mixer.SetFloat(typeString, volume);
    }
    
    public float GetVolume(EAudioGroupType _type)   // 볼륨 값 체크
    {
        float returnValue = -1f;
        bool found = mixer.GetFloat(GetAudioType(_type), out returnValue);

        if (!found)
        {
            Debug.Log($"Error : There is no {_type} type in AudioGroup!"); 
        }

        // Reverses SetVolume's conversion: -80 dB gives 0.0001, -6 dB about 0.5, and 0 dB gives 1.
        returnValue = Mathf.Pow(10, returnValue / 20);

        return returnValue;
    }

    private void Awake()
    {
        windSound.Initialize();
        trainSound.Initialize();
        sfx.Initialize();
        bgmSound.Initialize();
        bellAlarm.Initialize();
        
        // Runs after the channels are initialized, and in Awake so saved levels apply before
        // anything plays.
        SetVolume(EAudioGroupType.SFX, PlayerPrefs.GetFloat("SFX", 1));
        SetVolume(EAudioGroupType.BGM, PlayerPrefs.GetFloat("BGM", 1));
    }
    
    private string GetAudioType(EAudioGroupType _type)
    {
        // Each group maps to a mixer parameter of the same spelling. Other values are only logged.
        string typeString = "";
        switch (_type)
        {
            case EAudioGroupType.Master:
                typeString = "Master";
                break;
            case EAudioGroupType.BGM:
                typeString = "BGM";
                break;
            case EAudioGroupType.SFX:
                typeString = "SFX";
                break;
            default:
                Debug.Log($"Error : There is no {_type} type in AudioGroup!");
                break;
        }

        return typeString;
    }

    public enum EAudioGroupType
    {
        Master,
        BGM,
        SFX,
    }
}
