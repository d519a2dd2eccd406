using UnityEngine;

public class RotateCancel : MonoBehaviour
{
    void Update()
    {
        // Turns back the parent's z angle (in degrees) locally, so the child stays level however the
        // parent turns.
        transform.localRotation = Quaternion.Euler(0, 0, transform.parent.eulerAngles.z * -1);
    }
}
