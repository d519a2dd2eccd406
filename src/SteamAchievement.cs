/*
 * Component whose only public method has an empty body.
 */
using UnityEngine;

public class SteamAchievement : MonoBehaviour
{
    public void TEST()
    {
    }
}
