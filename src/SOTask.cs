/*
 * Asset describing a task by name, sprite, reward amount and lasting time.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Task/TaskData", fileName = "New Task Data")]
public class SOTask : ScriptableObject
{
    public string taskName;
    public Sprite taskSprite;
    public int reward;
    public float lastingTime;
}
