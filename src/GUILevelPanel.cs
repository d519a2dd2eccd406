/*
 * Shows the train's level, experience and car count from GameManager, and animates the experience
 * slider toward the current fill ratio. Init must run first to find the child widgets. PrintExp
 * then reads the values and starts ValueLerp, and the texts are rewritten only when that animation
 * ends.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GUILevelPanel : MonoBehaviour
{
    [Header("GUI")]
    private Slider expBar;
    private TextMeshProUGUI expTMP;
    private TextMeshProUGUI levelTMP;
    private TextMeshProUGUI countTMP;

    [Header("ExpBar")]
    [SerializeField] float speed;
    float lerpValue;
    float timeScale;
    float targetValue;

    [Header("Value")]
    float exp;
    float maxExp;
    int level;
    int curTrainCar;
    int maxTrainCar;

    public void Init()
    {
        transform.Find("ExpBar/bar").TryGetComponent<Slider>(out expBar);
        transform.Find("Exp").TryGetComponent<TextMeshProUGUI>(out expTMP);
        transform.Find("Level").TryGetComponent<TextMeshProUGUI>(out levelTMP);
        transform.Find("TrainInfoPanel_InfoBG/InfoSlot_TrainCar/TrainCarCount_TMP").TryGetComponent<TextMeshProUGUI>(out countTMP);
    }

    public void PrintExp()
    {
        level = Singleton<GameManager>.Instance.player.train.level;
        exp = Singleton<GameManager>.Instance.player.train.curExp;
        maxExp = Singleton<GameManager>.Instance.player.train.requireExpList[level];

        curTrainCar = Singleton<GameManager>.Instance.player.train.curCapacityTrainCars;
        maxTrainCar = Singleton<GameManager>.Instance.player.train.maxCapacityTrainCars;

        // This is exp over the exp required for the current level; for example, 30 of 120 gives
        // 0.25.
        targetValue = exp / maxExp;
        lerpValue = expBar.value;
        timeScale = 0f;

        // A zero ratio above level 0 is treated as a fresh level-up: the bar fills to 1, then
        // snaps to 0. At level 0 with no exp, nothing is animated and the texts are left as they
        // were.
        if(targetValue == 0.0f)
        {
            if(level == 0)
            {
                return;
            }

            StartCoroutine(ValueLerp(1));

            return;
        }

        StartCoroutine(ValueLerp(targetValue));
    }

    IEnumerator ValueLerp(float _target)
    {
        while (timeScale < 1)
        {
            // Progress uses scaled delta time, so with speed 2 the fill takes half a second at
            // normal speed and stalls while timeScale is 0.
            timeScale += Time.deltaTime * speed;
            expBar.value = Mathf.Lerp(lerpValue, _target, timeScale);
            yield return null;
        }

        // This snaps to the real ratio rather than _target, which is what resets a level-up fill
        // from 1 back to 0.
        expBar.value = targetValue;
        UpdateText();
    }

    void UpdateText()
    {
        levelTMP.text = "Lv. " + (level + 1).ToString();
        expTMP.text = exp.ToString() + "/" + maxExp.ToString();
        // Both counts are shown one lower than stored, so 3 of 5 reads 2/4.
        countTMP.text = (curTrainCar - 1).ToString() + "/" + (maxTrainCar - 1).ToString();
    }

    public void UpdateCapacityTrainCar()
    {
        curTrainCar = Singleton<GameManager>.Instance.player.train.curCapacityTrainCars;
        maxTrainCar = Singleton<GameManager>.Instance.player.train.maxCapacityTrainCars;

        countTMP.text = (curTrainCar - 1).ToString() + "/" + (maxTrainCar - 1).ToString();
    }
}
