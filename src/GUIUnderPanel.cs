/*
 * Shows one of three driver objects based on the saved train driver when the scene starts. All
 * three are hidden first, so an unmatched driver value leaves none visible.
 */
using UnityEngine;

public class GUIUnderPanel : MonoBehaviour
{
    public GameObject lim;
    public GameObject choi;
    public GameObject cho;

    private void Start()
    {
        lim.SetActive(false);
        choi.SetActive(false);
        cho.SetActive(false);
        switch(SaveManager.Instance.trainDriver)
        {
            case ETrainDriver.Lim:
                lim.SetActive(true);
                break;
            case ETrainDriver.Choi:
                choi.SetActive(true);
                break;
            case ETrainDriver.Cho:
                cho.SetActive(true);
                break;
        }
    }
}
