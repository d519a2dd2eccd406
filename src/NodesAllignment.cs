using System.Collections.Generic;
using UnityEngine;

public class NodesAllignment : MonoBehaviour
{
    private List<GameObject> nodes = new List<GameObject>();

    /// <summary>
    /// Only the direct children are visited.
    /// </summary>
    void Awake()
    {
        foreach (Transform trans in transform)
            if (trans != null)
            {
                
            }
    }
    
    void Update()
    {
    }
}
