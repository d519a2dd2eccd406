/*
 * Goes through its direct child transforms on Awake without changing them; Update is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class NodesAllignment : MonoBehaviour
{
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
