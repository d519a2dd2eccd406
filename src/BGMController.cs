/*
 * Crossfades background music between two AudioSources. current is the one heard and other waits
 * for the next change. ChangeBGM maps an environment to a clip index. BlendedTransition loads that
 * clip on other, fades current out and other in over three seconds, then swaps the two roles.
 * Initialize must run before Play, Stop or ChangeBGM so both roles are set.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Audio;

public class BGMController : MonoBehaviour
{
    [SerializeField] private AudioSource source1;
    [SerializeField] private AudioSource source2;
    /// <summary>
    /// Indexed by EBGMOrder, so clip order must follow that enum, from plain at 0 to storm at 5.
    /// </summary>
    [SerializeField] private List<AudioClip> clips = new List<AudioClip>();
    
    private AudioSource current;
    private AudioSource other;
    
    private const float VOLUME_PLAYING = 0.6f;
    private const float VOLUME_STOPPED = 0f;
    
    private const float TRANSITION_TIME = 3f;

    private enum EBGMOrder
    {
        plain,
        lake,
        seabed,
        ruin,
        polluition,
        storm,
    }
    
    public void Initialize()
    {
        current = source1;
        other = source2;
    }

    public void Play()
    {
        current.Play();
    }

    public void Stop()
    {
        current.Stop();
    }
    
    public void ChangeBGM(Environment _environment)
    {
        // Environment values with no case leave the music unchanged, and EBGMOrder.storm is never
        // chosen here.
        switch (_environment)
        {
            case Environment.plain:
                BlendedTransition(EBGMOrder.plain);
                break;
            case Environment.lake:
                BlendedTransition(EBGMOrder.lake);
                break;
            case Environment.seabed:
            case Environment.seabed2:
                BlendedTransition(EBGMOrder.seabed);
                break;
            case Environment.ruin:
                BlendedTransition(EBGMOrder.ruin);
                break;
            case Environment.pollution:
            case Environment.pollution2:
            case Environment.pollution3:
                BlendedTransition(EBGMOrder.polluition);
                break;
        }
    }

    private void BlendedTransition(EBGMOrder _next)
    {
        // Captured before the swap so the fade-out callback stops the source that was playing, not
        // whichever is current when the fade ends.
        var willBeStopped = current;
        
        other.clip = clips[(int)_next];

        // A change within the transition time ends the previous fades first, so the earlier
        // fade-out's callback can't stop the source that now plays the new track.
        current.DOKill();
        other.DOKill();

        // From(VOLUME_PLAYING) first snaps the outgoing track to 0.6, even if it was mid-fade,
        // then fades it to 0.
        current.DOFade(VOLUME_STOPPED, TRANSITION_TIME).From(VOLUME_PLAYING).SetUpdate(true)
            .OnComplete(() => { willBeStopped.Stop(); });
        other.DOFade(VOLUME_PLAYING, TRANSITION_TIME).From(VOLUME_STOPPED).SetUpdate(true);
        other.Play();

        // After the swap, current is the source now fading in, so the next change fades that one
        // out.
        SwitchCurrent();
    }
    
    private void SwitchCurrent()
    {
        if (current == source1)
        {
            current = source2;
            other = source1;
        }
        else
        {
            current = source1;
            other = source2;
        }
    }
}
