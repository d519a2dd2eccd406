/*
 * Keeps three travel times and shows them through the explore GUI. Init must run first: it fetches
 * the panel and node popup from ExploreManager and registers this object with the popup. Path
 * starts restart a coroutine that counts pathTime down every frame. The reservation variants add
 * onto the current pathTime, so they include the trip already planned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplorePathTime : MonoBehaviour
{
    [Header("Time")]
    public float pathTime;
    public float hoverTime;
    public float nextNodeTime;
    private Coroutine timerCoroutine;

    [Header("GUI")]
    public GUIExploreNodePopup nodePopup;
    private GUIExplorePanel explorePanel;

    public void Init()
    {
        explorePanel = Singleton<ExploreManager>.Instance.guiExplorePanel;
        nodePopup = Singleton<ExploreManager>.Instance.guiExploreMap.nodePopup;
        nodePopup.explorePathTime = this;
    }

    public void StartPathTime(float _time)
    {
        pathTime = _time;

        // Only one countdown runs; the old one is stopped so that two coroutines never write
        // pathTime at once.
        if (timerCoroutine != null)
        {
            StopCoroutine(timerCoroutine);
        }

        timerCoroutine = StartCoroutine(TimerUpdate(pathTime));
    }

    public void StartReservationPathTime(float _time)
    {
        pathTime += _time;

        if (timerCoroutine != null)
        {
            StopCoroutine(timerCoroutine);
        }

        timerCoroutine = StartCoroutine(TimerUpdate(pathTime));
    }

    public void StartHoverTime(float _time)
    {
        hoverTime = _time;
        nodePopup.PrintTime(hoverTime);
    }

    public void StartReservationHoverTime(float _time)
    {
        hoverTime = pathTime + _time;
        nodePopup.PrintTime(hoverTime);
    }

    public void StartNextNodeTime(float _time)
    {
        nextNodeTime = _time;

        // Tutorial trains still store the time but skip the panel update.
        if (!Singleton<GameManager>.Instance.isTutorialTrainA && !Singleton<GameManager>.Instance.isTutorialTrainB)
        {
            explorePanel.PrintTime(nextNodeTime);
        }
    }

    private IEnumerator TimerUpdate(float _time)
    {
        // pathTime is written before the subtraction, so it ends at the last positive value, not
        // zero; with 0.01 left and a 0.016 frame it stays 0.01.
        while (_time > 0)
        {
            pathTime = _time;
            _time -= Time.deltaTime;
            yield return null;
        }
    }
}
