using UnityEngine;

public class RotateCancel : MonoBehaviour
{
    void Update()
    {
        // The quaternion's z component is negated, not an angle in degrees.
        transform.rotation = Quaternion.Euler(0, 0, transform.parent.rotation.z * -1);
    }
}
