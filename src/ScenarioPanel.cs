/*
 * Plays an opening scenario. When scenarioOn is set, Init stops time, locks time control and fades
 * the localized lines in one by one. It then fades them out together, fades the panel away and
 * runs the caller's action. Otherwise the action runs at once. Awake fills the texts from the
 * asset, and OnDestroy kills the running sequence.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ScenarioPanel : MonoBehaviour
{
    public List<TMP_Text> scenarioText = new();
    public bool scenarioOn = true;
    public SOScenarioText soScenarioSetting;
    private CanvasGroup canvasGroup;
    private Sequence showSequence;
    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();

        for(int i=0;i<scenarioText.Count;i++)
        {
            // Each index up to the number of text fields must exist in both language lists of
            // soScenarioSetting.
            scenarioText[i].text = GameManager.GetLocalizingString(soScenarioSetting.scenarioText[i],soScenarioSetting.scenarioText_ENG[i]);
        }
        showSequence = DOTween.Sequence();
    }
    public void Init(UnityAction unityAction)
    {
        if (scenarioOn)
        {
            gameObject.SetActive(true);
            GameManager.Instance.setting.enabled = false;
            GameManager.Instance.TimeStop(true);
            GameManager.Instance.isTimeStoppedByEvent = true;
            GameManager.Instance.SetTimeControlPossibility(false);
            GameManager.Instance.isTutorialTrainA = true;
            ShowAndColse(unityAction);
        }
        else
        {
            AudioManager.Instance.PlayAmbience();
            GameManager.Instance.isTutorialTrainA = false;
            unityAction.Invoke();
        }
    }
    void ShowAndColse(UnityAction unityAction)
    {
       
       
        // Unscaled updates let this play while time is stopped: a 2 s wait, then 1.5 s per line in
        // order. With three lines, the fade-in ends at 6.5 s. A second later all lines fade out
        // over 2.5 s, and the panel fades over 0.5 s, finishing at 10.5 s.
        var seq = showSequence = DOTween.Sequence();
        seq.AppendInterval(2f);
        foreach (var item in scenarioText)
        {
            item.alpha = 0;
            seq.Append(item.DOFade(1f, 1.5f).From(0)
                .SetUpdate(true));
        }
        var tweenSeq = DOTween.Sequence();
        foreach (var item in scenarioText)
        {
            tweenSeq.Join(item.DOFade(0f, 2.5f)
                .SetUpdate(true));
        }
      
        seq.AppendInterval(1f).Append(tweenSeq);
        var scenarioFade = canvasGroup.DOFade(0f, 0.5f)   
                 .OnComplete(() =>
                 {
                     this.gameObject.SetActive(false);
                 });
        seq.Append(scenarioFade).SetUpdate(true).OnComplete(() => {
            AudioManager.Instance.PlayAmbience();
            GameManager.Instance.isTutorialTrainA = false;
            unityAction.Invoke();
        });
        seq.Play();
    }
    private void OnDestroy()
    {
        if(showSequence != null)
        {
            showSequence.Kill();
        }
    }
}
