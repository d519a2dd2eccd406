/*
 * Displays a progress gauge (current/max and level) and a speed-reward line under a localized
 * title. Check extends the base tag-threshold visibility so the panel also shows once the
 * displayed level is above zero.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HiddenStatImprovement : HiddenStatText
{
    [SerializeField]
    private TextMeshProUGUI titleText;
    [SerializeField]
    private TextMeshProUGUI levelText;
    [SerializeField]
    private TextMeshProUGUI rewardText;
    [SerializeField]
    private Slider slider;

    private int maxValue;
    private float speedIncreaseValue;
    public void UpdateGaugeAmount(int _value, int _maxValue, int _level)
    {
        currentValue = _value;
        maxValue = _maxValue;
        valueText.text = currentValue.ToString() + "/" + maxValue.ToString();
        levelText.text = _level.ToString();
        // The maximum is set before the value because the slider clamps its value to its current
        // range; 8 with an old maximum of 5 would otherwise end up as 5.
        slider.maxValue = maxValue;
        slider.value = currentValue;
    }

    public void UpdateRewardText(float _value)
    {
        speedIncreaseValue = _value;
        // The reward is a fraction shown as a percentage, so 0.5 is shown as 50.
        rewardText.text = GameManager.GetLocalizingString("속도 ", "Increase Speed ") + (speedIncreaseValue * 100.0f).ToString() + GameManager.GetLocalizingString("% 상승!", "%!");
    }

    public void UpdateLocalizingString()
    {
        UpdateRewardText(speedIncreaseValue);
        titleText.text = GameManager.GetLocalizingString("개선도", "Improvement");
    }

    public override void Check()
    {
        base.Check();
        // Parses the level label instead of a field, so it relies on UpdateGaugeAmount having
        // already written an integer there.
        if (int.Parse(levelText.text) > 0)
        {
            SetActive(true);
        }
    }

    private void Start()
    {
        UpdateLocalizingString();
    }
}
