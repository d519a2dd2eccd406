/*
 * Shows a countdown of seconds until the train reaches a chosen node, and hides itself by scaling
 * to zero. Print cancels any running countdown and snaps the indicator to full size. It then
 * starts TimeStart, which ticks SetTimeText once per Update frame. When the time runs out, the
 * text turns red and asks for a new destination. Erase and a repeated Print stop the countdown
 * through the shared CancellationTokenSource.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class GUIExploreMapIndicator : MonoBehaviour
{
    string nodeName;
    [SerializeField] private TextMeshProUGUI indicatorText;
    float arrivalTime;
    bool isTimerStart;

    private CancellationTokenSource cancellationTokenSource;

    public void Initialize()
    {
        isTimerStart = false;
        Erase();
    }

    public void Print(ExploreNode _data)
    {
        isTimerStart = true;
        
        // 두 번 연속으로 Print가 호출 되었을 시 이전 Print에 의한 TimeStart의 Task 취소
        CancelPreviousSetTimeText();
        
        TimeStart(_data.totalArrivalTime, _data);
        
        // A zero-length tween snaps the scale, and SetUpdate(true) lets it apply while
        // Time.timeScale is zero.
        transform.DOScale(1f, 0f).SetUpdate(true);
        
        nodeName = _data.nodeName;
        arrivalTime = _data.totalArrivalTime;
        
        indicatorText.color = Color.white;
        
        // The loop's first pass runs synchronously inside TimeStart before nodeName is assigned,
        // so this line replaces that text with the new name; the cast truncates, e.g. 5.7 seconds
        // shows 5.
        indicatorText.text = nodeName + "로 도착까지 " + ((int)arrivalTime) + "초";
    }

    public void Erase()
    {
        nodeName = null;
        arrivalTime = 0f;
        isTimerStart = false;
        
        CancelPreviousSetTimeText();
        transform.DOScale(0f, 0f).SetUpdate(true);
    }

    private void CancelPreviousSetTimeText()
    {
        cancellationTokenSource?.Cancel();
    }

    /// <summary>
    /// async void: SetTimeText swallows the cancellation exception, so the follow-up text checks
    /// its own token and is skipped after a cancel or an Erase, leaving the flag to the new Print.
    /// </summary>
    private async void TimeStart(float _time, ExploreNode _data)
    {
        var source = cancellationTokenSource = new CancellationTokenSource();
        
        await SetTimeText(_time, _data, source.Token);
        if (source.IsCancellationRequested) return;
        
        indicatorText.text = "목적지를 선택해주세요";
        indicatorText.color = Color.red;
        isTimerStart = false;
    }

    private async Task SetTimeText(float _time, ExploreNode _data, CancellationToken cancellationToken)
    {
        try
        {
            while (_time > 0f)
            {
                if (isTimerStart == false)
                {
                    break;
                }

                // Time.deltaTime is scaled, so the countdown stops while time is paused. Writing
                // back totalArrivalTime lets a later Print on the same node resume from what is
                // left.
                _time -= Time.deltaTime;
                _data.totalArrivalTime = _time;
                indicatorText.text = nodeName + "로 도착까지 " + ((int)_time) + "초";
                
                await UniTask.DelayFrame(1, PlayerLoopTiming.Update, cancellationToken);
            }
        }
        catch (Exception e)
        {
            Debug.Log("An exception occurred in SetTimeText: " + e.Message);
        }
    }
}
