/*
 * Tracks phenomenon spawn points, taken from this object's children at Start, alongside a parallel
 * list of claimed flags. TryGetSpawnPoint claims a free index and returns its position, and fails
 * if the index is already claimed. UncheckSpawnPoint frees an index. Phenomenons collects every
 * PhenomenonBase that registers.
 */
using System.Collections.Generic;
using UnityEngine;

public class PhenomenonManager : Singleton<PhenomenonManager>
{
    public List<Transform> spawnPoints = new List<Transform>();
    public List<bool> spawnChecks = new List<bool>();
    public List<PhenomenonBase> Phenomenons = new List<PhenomenonBase>();

    public bool TryGetSpawnPoint(int _index, out Vector3 spawnPoint)
    {
        spawnPoint = Vector3.zero;

        if (spawnChecks[_index])
        {
            return false;
        }

        spawnChecks[_index] = true;
        spawnPoint = spawnPoints[_index].position;
        return true;
    }

    public void UncheckSpawnPoint(int _index)
    {
        spawnChecks[_index] = false;
    }

    private void Start()
    {
        foreach (Transform child in transform)
        {
            spawnPoints.Add(child);
            spawnChecks.Add(false);
        }
    }
}
