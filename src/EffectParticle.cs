/*
 * Moves a particle system to a point and plays it, optionally replacing its first burst count;
 * Awake caches the emission module.
 */
using UnityEngine;

public class EffectParticle : MonoBehaviour
{
    private ParticleSystem ps;
    private ParticleSystem.EmissionModule emissionModule;

    public void Initialize()
    {
        TryGetComponent(out ps);
        emissionModule = ps.emission;
    }

    public void PlayOneShot(Vector2 _position, int _burstCount = -1)
    {
        transform.position = _position;

        // Passing -1 keeps whatever burst is already set at index 0.
        if(_burstCount != -1)
        {
            emissionModule.SetBurst(0, new ParticleSystem.Burst(0f, _burstCount));
        }

        ps.Play();
    }

    private void Awake()
    {
        Initialize();
    }
}
