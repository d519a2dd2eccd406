/*
 * Drives the explore status board: the start and next node names, a countdown to arrival, a train
 * icon sliding along a railway gauge, and a blinking alarm that asks the player to pick the next
 * path. Init must run first, because it finds every child widget by path, builds the two looping
 * blink sequences and hooks up the explore button. Print sets the node names and nextNode, and
 * PrintTime restarts the countdown coroutine. The coroutine fires ArrivalAlarm at most once until
 * TurnAlarmOff re-arms it through isPathSelectionNeeded.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.UI;

public class GUIExplorePanel : MonoBehaviour
{
    [Header("GUI")]
    private TextMeshProUGUI timeTMP;
    private TextMeshProUGUI startNodeTMP;
    private TextMeshProUGUI nextNodeTMP;
    private GUIButton explore_Btn;
    private Image explore_Btn_image;

    [Header("Timer")]
    private float time;
    private Coroutine timerCoroutine;

    private ExplorePathTime explorePathTime;

    [Header("Alarm")]
    public ExploreNode nextNode;
    /// <summary>
    /// This is a one-shot guard. It is cleared when the alarm fires and set again only by
    /// TurnAlarmOff, so the alarm is not retriggered every frame while time stays under
    /// arrivalAlarmTime.
    /// </summary>
    [SerializeField] private bool isPathSelectionNeeded;
    /// <summary>
    /// The number of seconds before arrival at which the path-selection alarm may fire.
    /// </summary>
    [SerializeField] private float arrivalAlarmTime;
    private Sequence buttonBlinkSequence;
    private Sequence timeBlinkSequence; // Time

    [Header("Gauge")]
    public RectTransform depart;
    public RectTransform destin;
    public RectTransform railway;
    public RectTransform train;
    [Header("TrainImage")]
    public Sprite trainImage;
    public Sprite mapImage;
    
    public void Init(ExploreEnvironment exploreEnvironment, ExplorePathTime explorePathTime)
    {
        // These lookups depend on the exact child hierarchy names. A renamed child makes Find
        // return null, and the later calls on it then fail.
        depart = (RectTransform)transform.Find("StatusBoard/Depart");
        destin = (RectTransform)transform.Find("StatusBoard/Destin");
        railway = (RectTransform)transform.Find("StatusBoard/Railway");
        train = (RectTransform)transform.Find("StatusBoard/Train");
        transform.Find("StatusBoard/StartNode_TMP").TryGetComponent<TextMeshProUGUI>(out startNodeTMP);
        transform.Find("StatusBoard/NextNode_TMP").TryGetComponent<TextMeshProUGUI>(out nextNodeTMP);
        transform.Find("StatusBoard/Time_TMP").TryGetComponent<TextMeshProUGUI>(out timeTMP);
        transform.Find("ExploreTrainControl/Explore_Btn").TryGetComponent<GUIButton>(out explore_Btn);
        transform.Find("ExploreTrainControl/Explore_Btn").TryGetComponent<Image>(out explore_Btn_image);
        this.explorePathTime = explorePathTime;

        // 경로 선택 알림 효과 주기
        buttonBlinkSequence = DOTween.Sequence().SetAutoKill(false).Pause();
        buttonBlinkSequence.Append(
            explore_Btn_image.DOColor(new Color(0.902f, 0.137f, 0.325f), 0.5f)
        );
        buttonBlinkSequence.Append(
            explore_Btn_image.DOColor(Color.white, 0.5f)
        );
        // A loop count of -1 repeats forever, giving a one-second red-to-white blink that runs
        // until it is paused.
        buttonBlinkSequence.SetLoops(-1);

        timeBlinkSequence = DOTween.Sequence().SetAutoKill(false).Pause();
        timeBlinkSequence.Append(
            timeTMP.DOColor(new Color(0.902f, 0.137f, 0.325f), 0.5f)
        );
        timeBlinkSequence.SetLoops(-1);
        timeBlinkSequence.Append(
            timeTMP.DOColor(Color.white, 0.5f)
        );

        isPathSelectionNeeded = true;
        explore_Btn.onClicked.AddListener(exploreBtnListener);
    }

    public void Print(ExploreNode _now, ExploreNode _next)
    {
        nextNode = _next;
        startNodeTMP.text = GameManager.GetLocalizingString(_now.nodeTitle, _now.nodeTitle_eng);
        nextNodeTMP.text = GameManager.GetLocalizingString(_next.nodeTitle, _next.nodeTitle_eng);
    }

    public void PrintTime(float _time)
    {
        // The countdown starts only while the explore panel's GameObject is active, because Unity
        // cannot start a coroutine on an inactive object.
        if (Singleton<MainCanvasController>.Instance.ExplorePanelUI.gameObject.activeSelf)
        {
            time = _time;
            if (timerCoroutine != null)
            {
                StopCoroutine(timerCoroutine);
            }
    
            timerCoroutine = StartCoroutine(TimerUpdate(time));
        }
    }

    private IEnumerator TimerUpdate(float _time)
    {
        float initialTime = _time;
        while (_time > 0f)
        {
            // All three conditions must hold: time is inside the alarm window, the alarm has not
            // fired yet, and the movement system reports that a choice is needed at nextNode.
            if (_time < arrivalAlarmTime && isPathSelectionNeeded && Singleton<ExploreManager>.Instance.exploreMapTrainMovement.IsPathSelectionNeeded(nextNode))
            {
                isPathSelectionNeeded = false;
                ArrivalAlarm();
            }
            
            // Each frame, the remaining time is published so other code can read it.
            explorePathTime.nextNodeTime = _time;
            // The Korean prefix is empty because in Korean the number comes first, followed by the
            // full suffix phrase.
            timeTMP.text = GameManager.GetLocalizingString("", "Arriving in ") + ((int)_time).ToString() + GameManager.GetLocalizingString("초 후 도착", " sec");
            // initialTime is greater than zero whenever this runs, because the loop only runs
            // while _time is greater than zero.
            UpdateTrainGaugeBar(_time, initialTime);

            _time -= Time.deltaTime;

            yield return null;
        }
    }

    public void TurnAlarmOff()
    {
        buttonBlinkSequence.Pause();
        // A short tween eases the colors back to white, because pausing the sequence would freeze
        // them partway through a blink.
        explore_Btn_image.DOColor(Color.white, 0.5f);
        timeBlinkSequence.Pause();
        timeTMP.DOColor(Color.white, 0.5f);
        isPathSelectionNeeded = true;

        Singleton<AudioManager>.Instance.StopBellAlarm();
    }

    public void ArrivalAlarm()
    {
        buttonBlinkSequence.Restart();
        timeBlinkSequence.Restart();
        Singleton<AudioManager>.Instance.PlayBellAlarm();

        // 목적지에겐 알림 안겹치게
        if (Singleton<ExploreManager>.Instance.gridNodeMaker.endingNode == Singleton<ExploreManager>.Instance.exploreMapTrainMovement.nextActiveNode)
        {
            return;
        }

        Singleton<NoticeManager>.Instance.PrintMainNotice(GameManager.GetLocalizingString("열차가 곧 도착합니다! 다음 목적지를 설정해주세요.", "The train is about to arrive! Please set your next destination."));
    }

    private void UpdateTrainGaugeBar(float _time, float _initialTime)
    {
        // The ratio _time/_initialTime goes from 1 to 0, so the train starts at the depart x and
        // moves toward destin. For example, with 10 of 20 seconds left it sits halfway. Only x
        // changes; y stays as set in the layout.
        train.position = new Vector2(Mathf.Lerp(destin.position.x, depart.position.x, _time / _initialTime), train.position.y);
    }

    private void exploreBtnListener()
    {
        // The button toggles the camera: from explore view it returns to the train view, otherwise
        // it switches to explore view.
        if (Singleton<GameManager>.Instance.cameraController.isExploreMod)
        {
            Singleton<GameManager>.Instance.cameraController.ExploreViewToTrainView();
            return;
        }
        Singleton<GameManager>.Instance.cameraController.TrainViewToExploreView();
        return;
    }
}
