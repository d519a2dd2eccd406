using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class MapEnvironmentCSV : MonoBehaviour
{
    private List<int[]> MapEnvironmentList = new List<int[]>();
    public void GetEnvironmentFromCSV()
    {
        // Path is relative to the working directory, so it resolves only when that is the project
        // folder.
        string[] lines = File.ReadAllLines("Assets/Resources/CSV/MapEnvironment.csv");
        for (int i = 0; i < lines.Length; i++)
        {
            string[] parts = lines[i].Split(new char[] { ',' }, StringSplitOptions.None);
            // Every field must be an integer; an empty field or trailing comma makes int.Parse
            // throw and stops loading.
            MapEnvironmentList.Add(Array.ConvertAll(parts, int.Parse));
            Debug.Log(MapEnvironmentList);
        }
    }
}
