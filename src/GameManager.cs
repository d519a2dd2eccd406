/*
 * Keeps scene-wide game state as a singleton. It holds the player, camera and UI references, the
 * pause and fast-forward time scale, the accumulated play time, the Escape settings toggle, and
 * the quit, title and game-over actions. Start looks up scene objects by name and initializes the
 * date panel and the time system, so the time methods rely on it having run. TimeStop, the player
 * pause methods and the fast-forward pair share isTimeStopped, isTimeStoppedByPlayer and the date
 * panel's curAccelerate level. canStopTime blocks the time scale changes of all of them except
 * TimeStop.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : Singleton<GameManager>
{
    public Player player;
    public CameraController cameraController;

    public float fastForwardSpeed = 30;

    /// <summary>
    /// Adds Time.deltaTime, which is scaled by Time.timeScale, so play time does not grow while
    /// paused and grows faster under fast-forward.
    /// </summary>
    public float playTime = 0;

    public bool IsTimeStopped
    {
        get { return isTimeStopped; }
    }
    public bool CanStopTime
    {
        get { return canStopTime; }
    }
    public int ChoCrisisCount
    {
        get { return choCrisisCount; }
    }

    public bool isTutorial;
    public bool isTutorialTrainA;
    public bool isTutorialTrainB;

    /// <summary>
    /// Tutorial steps set this to false to lock the player's pause and fast-forward. Start resets
    /// it to true.
    /// </summary>
    private bool canStopTime = true;

    private static string s_logFilePath;

    public SettingController setting;

    public bool isGameOver = false;

    private bool isTimeStopped;
    /// <summary>
    /// Records whether the player, rather than an event or tutorial, paused the game.
    /// OffFastForward uses it to decide whether releasing a speed level returns to pause or to
    /// normal speed.
    /// </summary>
    public bool isTimeStoppedByPlayer;

    public bool isInventoryFull;
    public bool isTimeStoppedByEvent;

    private GUIGameOverPopup gameOverPopup;
    private GUIDateBGController guiDateBGController;
    public TimeSystem timeSystem;

    [SerializeField]
    private int choCrisisCount; // 조 라임 체포 전조현상 카운트

    public bool alreadyBlockedSetTimeControlPossibility;
    public bool isEnding;

    #region AboutSetStop

    /// <summary>
    /// Only blocks later pause and fast-forward requests. The current Time.timeScale is left as it
    /// is.
    /// </summary>
    public void SetTimeControlPossibility(bool b)
    {
        canStopTime = b;
    }
    public bool GetTimeControlPossibility()
    {
        return canStopTime;
    }

    /// <summary>
    /// Ignores canStopTime and leaves isTimeStoppedByPlayer untouched, so tutorial steps can force
    /// a pause while player control is locked. Resuming always sets the scale to 1, which drops any
    /// fast-forward speed. The null-conditional calls skip the button update while the panel
    /// reference is still unassigned, as it is before Start.
    /// </summary>
    public void TimeStop(bool b)
    {
        if (b)
        {
            Time.timeScale = 0;
            isTimeStopped = true;
            guiDateBGController?.SetButtonToggle(EPlayStatus.Pause);
        }
        else
        {
            Time.timeScale = 1;
            isTimeStopped = false;
            guiDateBGController?.SetButtonToggle(EPlayStatus.Play);
        }

    }

    /// <summary>
    /// The isGameOver guard means only the first call prints the popup, and repeated calls do
    /// nothing.
    /// </summary>
    public void PrintGameOverPopup()
    {
        if (isGameOver == false)
        {
            isGameOver = true;
            gameOverPopup.Print();
        }
    }

    public void CheckGameClearCount()
    {
        SaveManager.Instance.gameClearCount++;
        SaveManager.Instance.SaveGameClearCount();
    }

    #endregion

    #region ButtonFunc

    /// <summary>
    /// Clearing the fog and the save before loading Title means the run cannot be continued from
    /// the title screen.
    /// </summary>
    public void GoToMain()
    {
        Singleton<ExploreManager>.Instance.fogOfwar.DeleteFog();
        Singleton<DataManager>.Instance.DeleteSavedData();  // 저장 데이터 삭제

        LoadingSceneManager.LoadScene("Title");
    }
    public void Exit()
    {
        // Outside the tutorial, saves before quitting so the run can be resumed, unlike GoToMain
        // and GameOverExit.
        if (!SaveManager.Instance.isTuto)
        {
            Singleton<DataManager>.Instance.SaveData(); // 저장
        }
        Application.Quit();
    }
    public void GameOverExit()
    {
        // Removes the save from the cache, the key from default storage and the file on disk, so
        // a lost run cannot be reloaded.
        string key = Singleton<DataManager>.Instance.GetKeyName();
        // The same key is deleted from the ES3 cache, as a key in default storage and as a file.
        ES3.DeleteFile(key, new ES3Settings(ES3.Location.Cache));
        ES3.DeleteKey(key);
        ES3.DeleteFile(key);
        Application.Quit();
    }
    #endregion
    public static string GetLocalizingString(string korString, string engString)
    {
        // Reads the language from PlayerPrefs, falling back to English when nothing is stored. A value
        // that is neither Korean nor English returns null.
        switch ((ELanguage)PlayerPrefs.GetInt(SaveManager.SAVEKEY_LANGUAGE, (int)ELanguage.English))
        {
            case ELanguage.Korean:
                return korString;
            case ELanguage.English:
                return engString;
        }
        return null;
    }

    /// <summary>
    /// The resolution is fixed at 1920x1080 fullscreen before any Start runs.
    /// </summary>
    private void Awake()
    {
        SetScreenResolution();
    }
    void Start()
    {
        canStopTime = true;
        // GameObject.Find matches the exact object name and returns null when nothing matches, so
        // renaming any of these objects makes the GetComponent call throw.
        player = GameObject.Find("Player").GetComponent<Player>();
        gameOverPopup = GameObject.Find("Gameover Popup").GetComponent<GUIGameOverPopup>();
        guiDateBGController= GameObject.Find("Date_BG").GetComponent<GUIDateBGController>();
        guiDateBGController.InitGUIDataBGController();

        // The TimeSystem must sit on the same GameObject as this manager. Otherwise timeSystem
        // stays null and the Init call below throws.
        TryGetComponent(out timeSystem);

        // Game time is loaded from the saved data before timeSystem.Init runs.
        Singleton<DataManager>.Instance.LoadGameTime();
        timeSystem.Init();


        // The achievement is triggered on every non-tutorial Start.
        if(!SaveManager.Instance.isTuto)
        {
            SaveManager.Instance.TriggerAchievement("THELASTCONDUCTOR");
        }
    }
    void Update()
    {
        EscapeUpdate();
        playTime += Time.deltaTime;
    }

    /// <summary>
    /// Flips the current stop state. isTimeStoppedByPlayer copies the result, so a player resume
    /// also clears the flag. When canStopTime is false, nothing changes.
    /// </summary>
    public void TimeStopByPlayerToggle()
    {
        if (canStopTime)
        {
            TimeStop(!isTimeStopped);
            isTimeStoppedByPlayer = isTimeStopped;
        }
    }

    public void TimeStopByPlayer(bool b)
    {
        if (canStopTime)
        {
            TimeStop(b);
            isTimeStoppedByPlayer = isTimeStopped;
        }
    }

    /// <summary>
    /// Levels are compared as EPlayStatus values, so only a level greater than the current
    /// curAccelerate changes the speed. Pressing the active level again does nothing. While the
    /// player has paused, the time scale stays at 0.
    /// </summary>
    public void OnFastForward(float speed, EPlayStatus playStatus)
    {
        if (canStopTime && !isTimeStoppedByPlayer && guiDateBGController.curAccelerate < playStatus)
        {
            Time.timeScale = speed;
            isTimeStopped = false;
            guiDateBGController?.SetButtonToggle(playStatus);
        }
        // The requested level is recorded even when the speed change above was blocked, so a later
        // OffFastForward with the same level still finds a match.
        if (guiDateBGController.curAccelerate < playStatus)
            guiDateBGController.curAccelerate = playStatus;
        // While the player's pause holds, the level's button is switched off even though its level
        // was recorded.
        if (isTimeStoppedByPlayer)
        {
            guiDateBGController.SetButtonToggleOff(playStatus);
        }
    }

    /// <summary>
    /// Only releasing the active level has effect. Time goes back to paused or normal speed,
    /// following the player's pause, and the level falls back to Play.
    /// </summary>
    public void OffFastForward(EPlayStatus playStatus)
    {
        if (canStopTime && guiDateBGController.curAccelerate == playStatus)
        {
            // Example: if the player paused before fast-forwarding, releasing the level gives a
            // time scale of 0 and the Pause button. Otherwise it gives 1 and the Play button.
            Time.timeScale = isTimeStoppedByPlayer ? 0 : 1;
            isTimeStopped = isTimeStoppedByPlayer;
            guiDateBGController?.SetButtonToggle(isTimeStoppedByPlayer ? EPlayStatus.Pause : EPlayStatus.Play);
        }
        // curAccelerate is reset even when canStopTime is false, so a locked release still clears
        // the level.
        if (guiDateBGController.curAccelerate == playStatus)
            guiDateBGController.curAccelerate = EPlayStatus.Play;
        if (isTimeStoppedByPlayer)
        {
            guiDateBGController.SetButtonToggleOff(playStatus);
        }
    }

    private void SetScreenResolution()
    {
        Screen.SetResolution(1920, 1080, true);
    }
    public void EscapeUpdate()
    {
        // Esc is read from PlayerController's buttonsDown, which is checked once per frame from
        // Update.
        if (InputData.IsButtonOn(PlayerController.Instance.input.buttonsDown, InputData.eButtons.Esc))
        {
            // Esc is ignored during the ending, while the inventory is full and while an event has
            // stopped time.
            if (isEnding || isInventoryFull || isTimeStoppedByEvent) return;
            // The settings panel is shown and hidden through its enabled flag and its scale (one
            // or zero), not by deactivating its GameObject.
            if (!setting.enabled)
            {
                setting.enabled = true;
                setting.transform.localScale = Vector3.one;
            }
            else
            {
                setting.enabled = false;
                setting.transform.localScale = Vector3.zero;
            }
        }
    }

    #region Log File

    /// <summary>
    /// Creates a Logs folder under Application.dataPath if needed. It names the file with the start
    /// time in the format yyMMdd_HHmmss, so each start to the second gets its own file.
    /// </summary>
    private static void InitializeLog()
    {
        string logFolderPath = Path.Join(Application.dataPath, "Logs");
        if (!Directory.Exists(logFolderPath)) Directory.CreateDirectory(logFolderPath);

        s_logFilePath = Path.Join(logFolderPath, $"log-{DateTime.Now.ToString("yyMMdd_HHmmss")}.txt");
    }

    /// <summary>
    /// Appends to the path set by InitializeLog, so InitializeLog must run first. An empty
    /// condition writes only a newline; any other message writes its type, timestamp, text and
    /// stack trace.
    /// </summary>
    private void OnLogMessageReceived(string condition, string stacktrace, LogType type)
    {
        string output = string.IsNullOrEmpty(condition) ? System.Environment.NewLine : $"[{type}] {DateTime.Now:yyyy-MM-dd hh:mm:ss} {condition} {stacktrace}\n";

        File.AppendAllText(s_logFilePath, output);
    }

    #endregion
}
