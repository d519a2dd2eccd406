/*
 * Loads environment assets from Resources into a lookup keyed by each asset's environment value,
 * and switches which background child is shown. Init must run before any lookup, since the
 * dictionary starts empty. ChangeBackground hands tunnel environments to the Tunnel animation,
 * which calls LoadBackground later; other environments reload at once. LoadBackground shows only
 * the child named after the current environment and switches the blizzard off just for the two
 * seabed values.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class EnvironmentData : MonoBehaviour
{
    [SerializeField]
    private Dictionary<Environment, SOEnvironment> environmentDatas = new Dictionary<Environment, SOEnvironment>();
    [SerializeField]
    private List<SOEnvironment> soEnvironments;

    [SerializeField]
    private List<Transform> backgrounds;

    [SerializeField]
    private SpriteRenderer transitionSprite;
    [SerializeField]
    private float transitionTime;

    private string folderPath = "ScriptableObjects/Environment";

    [SerializeField]
    Tunnel tunnel;

    [SerializeField]
    ExploreEdge nowEdge;

    [SerializeField]
    private Environment curEnvironment;

    [SerializeField]
    private Transform stormBackground;

    /// <summary>
    /// Throws KeyNotFoundException if Init loaded no asset for this environment.
    /// </summary>
    public SOEnvironment GetSOEnvironmentData(Environment _environment)
    {
        return environmentDatas[_environment];
    }

    public void Init()
    {
        soEnvironments = new List<SOEnvironment>();
        soEnvironments.AddRange(Resources.LoadAll<SOEnvironment>(folderPath));

        foreach (SOEnvironment soEnv in soEnvironments)
        {
            // Add throws if two assets share an environment value, and calling Init a second time
            // fails the same way.
            environmentDatas.Add(soEnv.environment, soEnv);
        }
    }

    public void InitBackground(Environment _environment)
    {
        curEnvironment = _environment;
        
        GetSOEnvironmentData(_environment);
        LoadBackground();
    }

    public void ChangeBackground(Environment _environment)
    {
        curEnvironment = _environment;
        
        if (GetSOEnvironmentData(_environment).isTunnel)
        {            
            tunnel.Enter();
        }
        else
        {
            LoadBackground();
        }
    }

    public void ApplyBackground()
    {
        LoadBackground();
    }

    public void LoadBackground()
    {
        // The storm background is skipped so its on/off state survives environment changes.
        foreach (Transform child in transform)
        {
            if (child == stormBackground)
                continue;

            child.gameObject.SetActive(false);
        }
        
        foreach (Transform child in transform)
        {
            // Environment.seabed matches a child named "Background_seabed"; if no child matches,
            // every background stays hidden.
            if (child.name == "Background_" + curEnvironment.ToString())
                child.gameObject.SetActive(true);
        }

        if (curEnvironment == Environment.seabed || curEnvironment == Environment.seabed2)
        {
            Singleton<BlizzardController>.Instance.SetActive(false);
        }
        else
        {
            Singleton<BlizzardController>.Instance.SetActive(true);
        }
    }

    public void TurnStormBackgroundOn()
    {
        stormBackground.gameObject.SetActive(true);
    }

    public void TurnStormBackgroundOff()
    {
        stormBackground.gameObject.SetActive(false);
    }
}
