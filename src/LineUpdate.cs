/*
 * Draws a path on a LineRenderer from a list of transforms each frame while canDraw is set.
 * SetPosition must run first: it fetches the LineRenderer, stores the current node and moves the
 * parent onto the GridController object. Normally the line starts at the train's position offset
 * by the current node and then follows the points. In shift-hover mode it follows only the points.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineUpdate : MonoBehaviour
{
    public bool canDraw = false;
    private bool isShiftHover = false;
    private List<Transform> points = new List<Transform>();
    private LineRenderer lr;
    private ExploreNode currentNode;

    [SerializeField] private Transform train;

    public void SetPoints(List<Transform> _points, bool _isShiftHover = false)
    {
        // The list is stored by reference, so RemovePoints and ClearPoints change the caller's
        // list too.
        points = _points;
        canDraw = true;
        isShiftHover = _isShiftHover;
    }

    public void RemovePoints(Transform _point)
    {
        points.Remove(_point);
    }

    public List<Transform> GetPoints()
    {
        return points;
    }

    public void ClearPoints()
    {
        points.Clear();
        lr.positionCount = 0;
        canDraw = false;
        isShiftHover = false;
    }

    private void Update()
    {
        if (canDraw)
        {
            // An empty list leaves the previous line visible, because positionCount is not reset
            // here.
            if (points.Count <= 0)
            {
                return;
            }

            if (isShiftHover)
            {
                lr.positionCount = points.Count;

                for (int i = 0; i < points.Count; i++)
                {
                    lr.SetPosition(i, points[i].localPosition);
                }

                return;
            }
            
            // One slot more than the points, because slot 0 holds the train's position.
            lr.positionCount = points.Count + 1;
            lr.SetPosition(0, train.localPosition + currentNode.transform.localPosition);

            for (int j = 0; j < points.Count; j++)
            {
                lr.SetPosition(j + 1, points[j].localPosition);
            }
        }
    }

    public void SetPosition(ExploreNode _node)
    {
        TryGetComponent(out lr);

        currentNode = _node;

        transform.parent.transform.position = GameObject.Find("GridController").transform.position;
        transform.localPosition = Vector3.zero;
    }
}
