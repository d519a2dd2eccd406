/*
 * Holds a MouseAction and a BoxCollider2D reference, and Unity adds a MouseAction automatically
 * when attached.
 */
using UnityEngine;

[RequireComponent(typeof(MouseAction))]
public class TrainCarInterval : MonoBehaviour
{
    public MouseAction mouseAction;
    public BoxCollider2D boxCollider;
}
