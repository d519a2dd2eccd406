using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class MapEnvironmentCSV : MonoBehaviour
{
    private List<int[]> MapEnvironmentList = new List<int[]>();
    public void GetEnvironmentFromCSV()
    {
        // Loaded as a resource, so it is found in a built player too; a CRLF line keeps its '\r',
        // which int.Parse takes as trailing white space.
        string[] lines = (Resources.Load("CSV/MapEnvironment") as TextAsset).text.Split('\n', StringSplitOptions.RemoveEmptyEntries);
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
