/*
 * Collects this object's children as snake segments, in hierarchy order, and links each segment's
 * MarkerManager to the next segment as its follower. Init must run before CallSpeedChange, which
 * forwards a rate to those same markers.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using DG.Tweening;
using Cinemachine;

public class SnakeMovement : SerializedMonoBehaviour
{
    [SerializeField]
    private List<GameObject> bodyParts = new List<GameObject>();
    [SerializeField]
    private List<GameObject> snakeBody = new List<GameObject>();
    private int indexDistance = 240;

    public void Init()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            snakeBody.Add(transform.GetChild(i).gameObject);
        }

        // The last segment has no follower, so it is skipped here and in CallSpeedChange.
        for (int i = 0; i < snakeBody.Count - 1; i++)
        {
            var marker = snakeBody[i].GetComponent<MarkerManager>();
            marker.follower = snakeBody[i + 1].transform;
            marker.indexDistance = indexDistance;
            marker.isStart = true;
            marker.ClearMarkerList();
        }

    }


    public void CallSpeedChange(float _rate)
    {
        for (int i = 0; i < snakeBody.Count - 1; i++)
        {
            snakeBody[i].GetComponent<MarkerManager>().SpeedChange(_rate);
        }
    }
}
