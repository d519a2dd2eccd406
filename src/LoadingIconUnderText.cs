/*
 * Types a localized loading label one character at a time, forever. Start picks the string from
 * the saved language and starts Timer. Each pass clears the text, adds one character every
 * typingTime seconds, then pauses waitTime before starting over.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class LoadingIconUnderText : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;

    private string str;
    [SerializeField]
    private float typingTime;
    [SerializeField]
    private float waitTime;


    private void Start()
    {
        text.text = "";
        // The language defaults to English when no value is saved; for any other language str stays null
        // and the typing loop throws.
        switch ((ELanguage)PlayerPrefs.GetInt(SaveManager.SAVEKEY_LANGUAGE, (int)ELanguage.English))
        {
            case ELanguage.Korean:
                str = "로딩 중...";
                break;
            case ELanguage.English:
                str = "Loading...";
                break;
        }
        // The coroutine is started by its name, so this string must match the Timer method's name.
        StartCoroutine("Timer");
    }

    private IEnumerator Timer()
    {
        // Each wait object is built once and reused on every yield instead of being allocated per
        // character.
        WaitForSeconds typing = new WaitForSeconds(typingTime);
        WaitForSeconds waiting = new WaitForSeconds(waitTime);

        while (true)
        {

            text.text = "";
            yield return typing;

            for(int i=0; i< str.Length; i++)
            {
                text.text += str[i];
                yield return typing;
            }
            yield return waiting;
        }
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }
}
