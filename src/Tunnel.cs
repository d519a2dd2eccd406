/*
 * Starts the tunnel animation through its Enter trigger. The private methods are animation-event
 * targets: they play the horn and tunnel sounds, hide the blizzard inside the tunnel, and on exit
 * restore it and load the current background.
 */
using UnityEngine;

public class Tunnel : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer dark;

    [SerializeField]
    private float darkeningTime;
    [SerializeField]
    private float delayTime;
    [SerializeField]
    private float lighteningTime;

    [SerializeField]
    SpriteRenderer light;

    [SerializeField]
    private float fadeOutTime;

    [SerializeField]
    private float duration = 1.8f;
    [SerializeField]
    private Animator anim;

    public void Enter()
    {
        anim.SetTrigger("Enter");
    }

    private void TrainHorn()
    {
        Singleton<AudioManager>.Instance.TrainHorn();
    }
    private void EnterTunnelCallByAnimation()
    {
        Singleton<AudioManager>.Instance.EnterTunnel();
        Singleton<BlizzardController>.Instance.SetActive(false);
    }

    private void ExitTunnelCallByAnimation()
    {
        Singleton<BlizzardController>.Instance.SetActive(true);
        // Runs after the blizzard is switched on, so LoadBackground can switch it off again for
        // seabed environments.
        Singleton<ExploreManager>.Instance.exploreEnvironment.environmentData.LoadBackground();
        Singleton<AudioManager>.Instance.ExitTunnel();
    }
}
