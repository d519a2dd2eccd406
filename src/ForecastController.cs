/*
 * Destroys its own GameObject once it lies left of EndTransform and isCreating is false, and
 * optionally logs both x positions every frame.
 */
using System;
using UnityEngine;

public class ForecastController : MonoBehaviour
{
    public bool isCreating = true;

    public bool showPos;
    public RectTransform EndTransform;

    private void Update()
    {
        if (showPos)
            print(transform.position.x.ToString() + EndTransform.position.x.ToString());
        
        if (transform.position.x < EndTransform.position.x && !isCreating)
        {
            Destroy(gameObject);
        }
    }

    public Action listUpdate;
}
