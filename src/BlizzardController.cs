using UnityEngine;

/// <summary>
/// Owns the blizzard effect object of the train view; regions and the tunnel switch it.
/// </summary>
public class BlizzardController : Singleton<BlizzardController>
{
    [SerializeField]
    private GameObject blizzard;

    public void SetActive(bool _active)
    {
        blizzard.SetActive(_active);
    }
}
