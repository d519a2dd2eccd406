/*
 * Shows a train driver choice as locked or unlocked from the saved game clear count, and when
 * unlocked a click stores that driver in the save data. SetButton runs from both Start and
 * OnEnable, so the lock state is rebuilt each time the object is re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainDriverButton : MonoBehaviour
{
    public ETrainDriver trainDriver;

    Image driverImage;
    GUIButton button;

    GameObject lockObject;
    GameObject title;
    GameObject content;
    GameObject hover;


    public void SetTrainDriver()
    {
        SaveManager.Instance.trainDriver = trainDriver;
    }

    void Start()
    {
        TryGetComponent(out button);
        SetButton();
    }
    private void OnEnable()
    {
        SetButton();
    }
    public void SetButton()
    {
        TryGetComponent(out button);
        transform.Find("ImageSlot/DriverPortrait").TryGetComponent(out driverImage);

        title = transform.Find("TitleBG/Name").gameObject;
        lockObject = transform.Find("Lock").gameObject;
        content = transform.Find("Content/Desc1").gameObject;
        hover = transform.Find("HoverBG").gameObject;

        title.SetActive(false);
        content.SetActive(false);
        lockObject.SetActive(true);
        hover.SetActive(false);

        button.SetInteractable(false);
        // Removing the handler before the unlock check keeps repeated SetButton calls from adding
        // it twice.
        button.onClicked.RemoveListener(SetTrainDriver);

        int totalClear = SaveManager.Instance.gameClearCount;
        // Each enum step needs two clears: a driver with value 3 unlocks at 6 clears, and value 0
        // is always unlocked.
        int canClear = 2 * (int)trainDriver;

        if (totalClear >= canClear) 
        {
            title.SetActive(true);
            content.SetActive(true);
            lockObject.SetActive(false);
            hover.SetActive(true);

            button.SetInteractable(true);
            button.onClicked.AddListener(SetTrainDriver);
        }
    }
}
