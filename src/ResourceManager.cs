/*
 * Singleton that, on Awake, looks for population, happiness and zeal components on its own game
 * object. It keeps each one it finds in a typed field and adds it to the shared resources list,
 * and the getters return null for any component not found.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceManager : Singleton<ResourceManager>
{
    [HideInInspector]
    public List<ResourceBase> resources = new List<ResourceBase>();

    private Population population;
    private Happiness happiness;
    private Zeal zeal;


    public Population GetPopulation()
    {
        return population;
    }

    public Happiness GetHappiness()
    {
        return happiness;
    }

    public Zeal GetZeal()
    {
        return zeal;
    }

    #region Local Method

    void Awake()
    {
        if (TryGetComponent(out population))
            resources.Add(population);
        if (TryGetComponent(out happiness))
            resources.Add(happiness);
        if (TryGetComponent(out zeal))
            resources.Add(zeal);
    }

    #endregion
}
