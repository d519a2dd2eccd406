using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records where this train icon has been and puts its follower where the icon was indexDistance
/// recorded steps ago, so the cars of the map's train follow the head along its path.
/// </summary>
public class MarkerManager : MonoBehaviour
{
    public Transform follower;
    public int indexDistance;
    public bool isStart;
    private List<Vector3> positions = new List<Vector3>();
    private List<Quaternion> rotations = new List<Quaternion>();

    public void ClearMarkerList()
    {
        positions.Clear();
        rotations.Clear();
    }

    /// <summary>
    /// _rate is the old speed over the new one: a faster train records longer steps, so fewer of
    /// them keep the same gap.
    /// </summary>
    public void SpeedChange(float _rate)
    {
        indexDistance = Mathf.Max(1, Mathf.RoundToInt(indexDistance * _rate));
        while (positions.Count > indexDistance)
        {
            positions.RemoveAt(0);
            rotations.RemoveAt(0);
        }
    }

    private void Update()
    {
        if (!isStart || follower == null) return;
        // A step is recorded only when the icon has moved, so a stopped train keeps its gaps.
        if (positions.Count == 0 || positions[positions.Count - 1] != transform.position)
        {
            positions.Add(transform.position);
            rotations.Add(transform.rotation);
        }
        if (positions.Count > indexDistance)
        {
            follower.position = positions[0];
            follower.rotation = rotations[0];
            positions.RemoveAt(0);
            rotations.RemoveAt(0);
        }
    }
}
