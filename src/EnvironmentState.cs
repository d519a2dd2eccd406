/*
 * Serves as the base for environment states. It holds the ExploreEnvironment that each state reads
 * its edge and data from, plus a visited flag that subclasses check and set so first-visit events
 * run once.
 */
using DateTime = System.DateTime;
using Debug = UnityEngine.Debug;
using Mathf = UnityEngine.Mathf;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Vector3 = UnityEngine.Vector3;
using Transform = UnityEngine.Transform;
using Resources = UnityEngine.Resources;
using Task = System.Threading.Tasks.Task;
using Cysharp.Text;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using UnityEngine;

public abstract class EnvironmentState : BaseState
{
    protected ExploreEnvironment exploreEnvironment { get; private set; }
    /// <summary>
    /// Public, so code outside the state can set it. A true value stops subclasses from firing
    /// their visit event.
    /// </summary>
    public bool isVisited;

    public EnvironmentState(ExploreEnvironment exploreEnvironment)
    {
        this.exploreEnvironment = exploreEnvironment;
    }

    public override void OnEnterState()
    {
    }
}
