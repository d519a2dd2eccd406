/*
 * Base class for hidden-stat panels. StatInit hides the panel and subscribes Check to train car
 * changes. Check then shows the panel only while the count for its car tag reaches minThreshold.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HiddenStatText : MonoBehaviour
{
    [SerializeField]
    protected TextMeshProUGUI valueText;
    [SerializeField]
    private ECarTag targetTag;
    [SerializeField]
    private int minThreshold;

    protected int currentValue;

    public void SetActive(bool b)
    {
        gameObject.SetActive(b);
    }

    public virtual void UpdateAmount(int _value)
    {
        valueText.text = _value.ToString();
    }

    public void StatInit()
    {
        // Each call adds another subscription, so calling this more than once makes Check run
        // several times per change.
        GameManager.Instance.player.train.AddOrDeleteTrainCarAction += Check;
        gameObject.SetActive(false);
    }

    public virtual void Check()
    {
        // The tag's enum value indexes the count list; with a threshold of 2, the panel shows at 2
        // or more cars.
        if (GameManager.Instance.player.train.carTagCountList[(int)targetTag] >= minThreshold)
        {
            SetActive(true);
            return;
        }
        SetActive(false);
    }
}
