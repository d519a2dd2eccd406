/*
 * Shows a small popup above a hovered explore node with its localized name and a countdown of
 * seconds until arrival. Print fills in the node and shows the popup instantly, PrintTime starts
 * the countdown coroutine and turns on per-frame following of the node, and Erase hides it and
 * stops the countdown. Print must run before PrintTime, because following reads the stored node's
 * position. While counting down, the remaining time is also written into the shared
 * ExplorePathTime.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GUIExploreNodePopup : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI nodeNameText;
    [SerializeField] private TextMeshProUGUI arrivalTimeText;
    private ExploreNode node;
    [SerializeField] private bool isTimeStart;

    [Header("Timer")]
    private float time;
    private Coroutine timerCoroutine;

    public ExplorePathTime explorePathTime;

    public void Initialize()
    {
        isTimeStart = false;
    }

    public void Print(ExploreNode _data)
    {
        // 노드 호버 효과음 재생
        Singleton<AudioManager>.Instance.PlaySFXOneShot(AudioManager.ESoundType.ButtonHover);

        Singleton<ExploreManager>.Instance.exploreEnvironment.environmentData.GetSOEnvironmentData(_data.environment);
            
        node = _data;
        // A zero-duration scale tween shows the popup at once, and SetUpdate(true) makes it ignore
        // Time.timeScale, so it still appears while the game is paused.
        transform.DOScale(1f, 0f).SetUpdate(true);
        nodeNameText.text = GameManager.GetLocalizingString(_data.nodeTitle, _data.nodeTitle_eng);
    }

    public void PrintTime(float _time)
    {
        time = _time;
        if (timerCoroutine != null)
        {
            StopCoroutine(timerCoroutine);
        }
            
        // Any running countdown is stopped first, so two coroutines never write the same label at
        // once.
        timerCoroutine = StartCoroutine(TimerUpdate(time));
        isTimeStart = true;

        // The label is set here too, so it is correct on the first frame. The cast truncates, so
        // 3.7 seconds shows as 3.
        arrivalTimeText.text = GameManager.GetLocalizingString("도착까지 ", "ETA : ") + ((int)_time).ToString() + GameManager.GetLocalizingString("초", "sec");
    }

    public void Erase()
    {
        // This flag is cleared before node is nulled, so Update stops reading node.transform
        // before it becomes null.
        isTimeStart = false;
        transform.DOScale(0f, 0f).SetUpdate(true);
        node = null;
        if (timerCoroutine != null)
        {
            StopCoroutine(timerCoroutine);
        }
            
    }

    private void Update()
    {
        if(isTimeStart)
        {
            Vector3 nodePos = node.transform.position;
            // The offset is multiplied by the canvas scale so the gap above the node stays the
            // same on screen at any resolution; with a canvas scale of 0.5 the popup sits 50 units
            // above.
            nodePos.y += 100f * Singleton<MainCanvasController>.Instance.transform.localScale.y;
            transform.position = nodePos;
        }
    }

    private IEnumerator TimerUpdate(float _time)
    {
        while (_time > 0f)
        {
            arrivalTimeText.text = GameManager.GetLocalizingString("도착까지 ", "ETA : ") + ((int)_time).ToString() + GameManager.GetLocalizingString("초", "sec");

            explorePathTime.hoverTime = _time;

            _time -= Time.deltaTime;
            // The countdown ends early once the train stops moving, which leaves the last value on
            // the label.
            if (!Singleton<ExploreManager>.Instance.guiExploreMap.isTrainMove)
            {
                break;
            }
            yield return null;
        }
    }
}
