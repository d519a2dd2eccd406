/*
 * Shows random localized loading tips in a loop. Each tip fades in over fadeTime, stays waitTime,
 * then fades out. SelectRandomText draws without replacement from a working copy of the language's
 * tip list and refills it only when it is empty, so no tip repeats until every tip has been shown.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class LoadingText : MonoBehaviour
{
    [SerializeField]
    private SOLoadingText soLoadingText;
    [SerializeField]
    private TextMeshProUGUI text;
    [SerializeField]
    private float waitTime;
    [SerializeField]
    private float fadeTime;

    private List<string> clone = new List<string>();

    private void Start()
    {
        // Start fully transparent so the first tip fades in instead of appearing abruptly.
        text.DOFade(0f, 0f);
        StartCoroutine("ChangeTextCo");
    }

    private IEnumerator ChangeTextCo()
    {
        // One cycle spans both fades plus the hold, so each new tip starts after the last has
        // faded out. With waitTime 3 and fadeTime 0.5, a tip changes every 4 seconds.
        WaitForSeconds waiting = new WaitForSeconds(waitTime + 2 * fadeTime);

        while (true)
        {
            ChangeText();
            yield return waiting;
        }
    }

    public void ChangeText()
    {
        text.text = SelectRandomText();
        DOTween.Sequence()
            .Append(text.DOFade(1f, fadeTime))
            .AppendInterval(waitTime)
            .Append(text.DOFade(0f, fadeTime));

    }

    private string SelectRandomText()
    {
        if (clone.Count == 0)
        {
            switch ((ELanguage)PlayerPrefs.GetInt(SaveManager.SAVEKEY_LANGUAGE, (int)ELanguage.English))
            {
                case ELanguage.Korean:
                    clone = soLoadingText.LoadingText_kor.ToList<string>();
                    break;
                case ELanguage.English:
                    clone = soLoadingText.LoadingText_eng.ToList<string>();
                    break;
                default:
                    break;

            }
        }


        // Picks an index in 0 to Count-1 and removes it so it is not drawn again before the
        // refill.
        int rand = Random.Range(0, clone.Count);
        string output = clone[rand];
        clone.RemoveAt(rand);
        return output;
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }
}
