/*
 * An empty ScriptableObject type that the editor's asset menu can create.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New TrainTrait", menuName = "ScriptableObjects/Train/TrainTrait")]
public class SOTrainTrait : ScriptableObject
{
}
