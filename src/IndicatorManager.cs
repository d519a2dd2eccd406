/*
 * Creates and switches the map's destination indicators. SetLandmarkList makes one hidden
 * indicator per landmark in list order and appends the storm indicator last, so indices follow the
 * landmark list and the storm sits at Count - 1. toggleDestination shows only the chosen
 * indicator, while turnOnDestination turns one on without hiding others. Both save the number
 * through DataManager first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class IndicatorManager : MonoBehaviour
{
    [SerializeField] private GameObject         indicatorPrefab;
    [SerializeField] private Transform          trainLoc;
    [SerializeField] private FogOfWar           fogOfWar;
    [SerializeField] private StormController    stormController;
    [SerializeField] private Sprite             stormSprite;

    public List<IndicatorController> indicatorControllers = new List<IndicatorController>();

    [SerializeField] private float borderSize = 10;
    public                   Transform stormTransform;

    public void toggleDestination(int num)
    {
        Singleton<DataManager>.Instance.SaveIndicatorNum(num);
        // The last index, which is the storm, is left out here. Toggling to it or past it still
        // saves the number but changes no visibility.
        if (num < indicatorControllers.Count - 1)
        {
            for (var i = 0; i < indicatorControllers.Count; i++)
            {
                indicatorControllers[i].gameObject.SetActive(i == num);
            }
        }
    }

    public void turnOnDestination(int num)
    {
        Singleton<DataManager>.Instance.SaveIndicatorNum(num);
        // A number out of range is saved but ignored.
        if (num < indicatorControllers.Count)
        {
            indicatorControllers[num].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Forwards to toggleDestination, which also saves the number.
    /// </summary>
    public void SetIndicatorNum(int num)
    {
        toggleDestination(num);
    }

    public void SetLandmarkList(List<ExploreNode> nodeList)
    {
        foreach (ExploreNode node in nodeList)
        {
            Transform nodeTransform = node.transform;
            IndicatorController indicatorController =
                Instantiate(indicatorPrefab, transform).GetComponent<IndicatorController>();
            nodeTransform.TryGetComponent(out GUIExploreNode guiExploreNode);
            // A node without GUIExploreNode gets an indicator that follows it, so indices keep the node order.
            indicatorController.Init(nodeTransform, borderSize, nodeTransform.GetComponentInChildren<SpriteRenderer>().sprite, guiExploreNode);
            indicatorController.gameObject.SetActive(false);
            indicatorControllers.Add(indicatorController);
        }

        // 폭풍
        var stormIndicatorController = Instantiate(indicatorPrefab, transform).GetComponent<IndicatorController>();
        // Passing no node makes this indicator follow stormTransform every frame without fading.
        stormIndicatorController.Init(stormTransform, borderSize, stormSprite, null);
        stormIndicatorController.gameObject.SetActive(false);
        indicatorControllers.Add(stormIndicatorController);
    }
}
