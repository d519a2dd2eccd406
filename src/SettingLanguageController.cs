/*
 * Lets the player switch the saved language with two arrow buttons, then refreshes this label and
 * the title screen's localized text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SettingLanguageController : MonoBehaviour
{
    private Button LanguageButtonLeft;
    private Button LanguageButtonRight;
    private TMP_Text langString;

    private void Start()
    {
        // Children are found by path under Panel, so renaming or moving them in the hierarchy
        // breaks these lookups.
        LanguageButtonLeft = transform.Find("Panel/ChangeLangLeft").GetComponent<Button>();
        LanguageButtonRight = transform.Find("Panel/ChangeLangRight").GetComponent<Button>();
        langString = transform.Find("Panel/LangText").GetComponentInChildren<TMP_Text>();
        InitToggleList();
    }

    private void InitToggleList()
    {
        langString.text = GameManager.GetLocalizingString("한국어", "English");
        LanguageButtonLeft.onClick.AddListener(OnClickLangButton);
        LanguageButtonRight.onClick.AddListener(OnClickLangButton);
    }

    private void OnClickLangButton()
    {
        int curLanguage = PlayerPrefs.GetInt(SaveManager.SAVEKEY_LANGUAGE, (int)ELanguage.English);
        // Both buttons do the same thing: the saved value alternates between 0 and 1 (0 becomes 1,
        // 1 becomes 0), so the direction pressed does not matter.
        PlayerPrefs.SetInt(SaveManager.SAVEKEY_LANGUAGE, (curLanguage + 1) % 2);
        langString.text = GameManager.GetLocalizingString("한국어", "English");
        Singleton<TitleManager>.Instance.UpdateStringLocalizing();
    }

    private void HandleToggleChange()
    {
    }
}
