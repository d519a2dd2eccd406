/*
 * Wraps the AudioSource on this GameObject for playing, stopping and fading. Initialize must run
 * first, because every other method uses the source it fetches.
 */
using DG.Tweening;
using UnityEngine;

public class AudioChannel : MonoBehaviour
{
    private AudioSource source;

    public void Initialize()
    {
        TryGetComponent(out source);
    }

    public void Play()
    {
        source.Play();
    }

    public void Play(AudioClip _clip)
    {
        source.clip = _clip;
        source.Play();
    }
    
    public void Stop()
    {
        source.Stop();
    }

    public void KillTween()
    {
        source.DOKill();
    }

    public void StopWithFade(float _duration)
    {
        source.DOFade(0f, _duration).SetUpdate(true).OnComplete(source.Stop);
    }

    public void PlayOneShot(AudioClip _clip)
    {
        source.PlayOneShot(_clip);
    }

    public void PlayOneShot(AudioClip _clip, float _volume)
    {
        source.PlayOneShot(_clip, _volume);
    }

    public void SetVolume(float _volume)
    {
        // Ramps from the current volume to the target over 0.2 seconds. SetUpdate(true) keeps the
        // tween running while time scale is zero.
        DOVirtual.Float(source.volume, _volume, 0.2f, x => source.volume = x).SetUpdate(true);
    }

    public void SetReverb(bool b)
    {
        source.bypassEffects = !b;
    }
}
