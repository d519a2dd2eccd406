/*
 * Binds the BGM and SFX sliders in two child panels to the audio manager's volumes, storing each
 * change in PlayerPrefs under "BGM" and "SFX".
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicSettingPanel : MonoBehaviour
{
    private Slider bgmSlider;
    private Slider sfxSlider;

    void Start()
    {
        bgmSlider = transform.Find("BGM_SettingPanel").GetComponentInChildren<Slider>();
        sfxSlider = transform.Find("SFX_SettingPanel").GetComponentInChildren<Slider>();

        InitSliders();
    }

    private void InitSliders()
    {
        sfxSlider.value = AudioManager.Instance.GetVolume(AudioManager.EAudioGroupType.SFX);
        bgmSlider.value = AudioManager.Instance.GetVolume(AudioManager.EAudioGroupType.BGM);

        // 리스너 등록
        sfxSlider.onValueChanged.AddListener(HandleSliderSFXChange);
        bgmSlider.onValueChanged.AddListener(HandleSliderBGMChange);

        // Saved values, defaulting to 1, override the manager's current volumes. The handlers are
        // called directly so the volume applies even when the slider already holds that value,
        // because then setting it does not fire onValueChanged.
        float sfxSave = PlayerPrefs.GetFloat("SFX", 1f);
        float bgmSave = PlayerPrefs.GetFloat("BGM", 1f);

        HandleSliderSFXChange(sfxSave);
        HandleSliderBGMChange(bgmSave);

        sfxSlider.value = sfxSave;
        bgmSlider.value = bgmSave;
    }

    private void HandleSliderSFXChange(float value)
    {
        AudioManager.Instance.SetVolume(AudioManager.EAudioGroupType.SFX, value);
        PlayerPrefs.SetFloat("SFX", value);
    }

    private void HandleSliderBGMChange(float value)
    {
        AudioManager.Instance.SetVolume(AudioManager.EAudioGroupType.BGM, value);
        PlayerPrefs.SetFloat("BGM", value);
    }

}
