/*
 * Hidden by zero scale from Start, shown by Print and hidden again by Erase; Start also finds
 * Exit_Button if it is unassigned and makes it call GameManager's Exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameClearPopup : MonoBehaviour
{
    public Button exitBtn;

    public void Print()
    {
        transform.localScale = Vector3.one;
    }

    public void Erase()
    {
        transform.localScale = Vector3.zero;
    }

    void Start()
    {
        transform.localScale = Vector3.zero;

        if(exitBtn == null)
        {
            exitBtn = transform.Find("Exit_Button").GetComponent<Button>();
        }

        exitBtn.onClick.AddListener(Singleton<GameManager>.Instance.Exit);
    }
}
