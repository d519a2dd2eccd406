/*
 * Lets an animation event hide the serialized main object by deactivating it.
 */
using UnityEngine;

public class AnimationEventHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject main;

    public void DeactivateMainModule()
    {
        main.SetActive(false);
    }
}
