/*
 * Wires the play-speed toggles to GameManager's pause, play and hold-to-fast-forward calls, and
 * keeps one toggle lit for the current status. Toggles are looked up by casting an EPlayStatus to
 * int, so their child order under PlaySpeedControl must match the enum's order.
 * InitGUIDataBGController must run before SetButtonToggle or SetButtonToggleOff is used. Update
 * re-applies a chosen fast-forward speed whenever the time scale has dropped back to 1 or below.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUIDateBGController : MonoBehaviour
{
    EPlayStatus playStatus = EPlayStatus.Play;

    [SerializeField] List<Toggle> controlButtons = new List<Toggle>();

    public EPlayStatus curAccelerate;

    public void InitGUIDataBGController()
    {
        controlButtons.AddRange(transform.Find("PlaySpeedControl").GetComponentsInChildren<Toggle>());

        for (int i = 0; i < controlButtons.Count; i++)
        {
            MouseAction mouseAction = controlButtons[i].GetComponent<MouseAction>();

            // The loop index doubles as the EPlayStatus value, so the toggle at position 2 is
            // treated as whatever status casts to 2.
            switch (i)
            {
                case (int)EPlayStatus.Pause:
                    mouseAction.onClickLeft += (eventData) => 
                    { 
                        Singleton<GameManager>.Instance.TimeStopByPlayer(true); 
                    };
                    break;

                case (int)EPlayStatus.Play:
                    mouseAction.onClickLeft += (eventData) =>
                    {
                        Singleton<GameManager>.Instance.TimeStopByPlayer(false);
                    };
                    break;

                case (int)EPlayStatus.X2:
                    // Fast-forward is hold-based: pressing starts it, and releasing the mouse
                    // button calls OffFastForward for the same status.
                    mouseAction.onMouseDownLeft += (eventData) => 
                    {
                        Singleton<GameManager>.Instance.OnFastForward(2, EPlayStatus.X2);
                    };

                    mouseAction.onMouseUpLeft += (eventData) =>
                    {
                        Singleton<GameManager>.Instance.OffFastForward(EPlayStatus.X2);
                    };
                    break;

                case (int)EPlayStatus.X5:
                    // The 5x speed needs at least one game clear and the 10x speed at least three;
                    // a locked toggle is hidden and gets no handlers, but it keeps its index in
                    // controlButtons.
                    if(SaveManager.Instance.gameClearCount < 1)
                    {
                        controlButtons[i].gameObject.SetActive(false);
                        continue;
                    }

                    mouseAction.onMouseDownLeft += (eventData) =>
                    {
                        Singleton<GameManager>.Instance.OnFastForward(5, EPlayStatus.X5);
                    };

                    mouseAction.onMouseUpLeft += (eventData) =>
                    {
                        Singleton<GameManager>.Instance.OffFastForward(EPlayStatus.X5);
                    };
                    break;

                case (int)EPlayStatus.X10:
                    if (SaveManager.Instance.gameClearCount < 3)
                    {
                        controlButtons[i].gameObject.SetActive(false);
                        continue;
                    }
                    mouseAction.onMouseDownLeft += (eventData) =>
                    {
                        Singleton<GameManager>.Instance.OnFastForward(10, EPlayStatus.X10);
                    };

                    mouseAction.onMouseUpLeft += (eventData) =>
                    {
                        Singleton<GameManager>.Instance.OffFastForward(EPlayStatus.X10);
                    };
                    break;
            }

        }
    }

    public void SetButtonToggle(EPlayStatus _playStatus)
    {
        playStatus = _playStatus;
        // Clearing every toggle first leaves only the given status lit.
        TurnOffAllToggle();
        controlButtons[(int)playStatus].isOn = true;
    }

    public void SetButtonToggleOff(EPlayStatus _playStatus)
    {
        controlButtons[(int)_playStatus].isOn = false;
    }

    private void Update()
    {
        // Runs only while time is at normal speed or slower, a status other than Play is selected,
        // GameManager allows stopping time and the player has not paused; for example,
        // curAccelerate X5 with timeScale 1 sets timeScale to 5 and lights the X5 toggle.
        if(Time.timeScale <= 1.0f && curAccelerate != EPlayStatus.Play)
        {
            if(Singleton<GameManager>.Instance.CanStopTime && !Singleton<GameManager>.Instance.isTimeStoppedByPlayer)
            {
				// Any status not listed below, such as Pause, leaves this at 0.
				float accelValue = 0f;
				switch (curAccelerate)
				{
					case EPlayStatus.X2:
						accelValue = 2.0f;
						break;

					case EPlayStatus.X5:
						accelValue = 5.0f;
						break;

					case EPlayStatus.X10:
						accelValue = 10.0f;
						break;
				}

				Time.timeScale = accelValue;
				SetButtonToggle(curAccelerate);
			}
        }
    }

    private void TurnOffAllToggle()
    {
        for (int i = 0; i < controlButtons.Count; i++)
        {
            controlButtons[i].isOn = false;
        }
    } 
}
