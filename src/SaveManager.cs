/*
 * Keeps the game-clear count and chosen train driver in an ES3 cache file and wraps Steam
 * achievements and stats. One instance survives scene loads. Awake destroys duplicates, starts the
 * Steam client and loads the cache. Start sets a default language and loads the clear count. A key
 * found in PlayerPrefs but not in the cache is copied into the cache, written to disk and deleted
 * from PlayerPrefs. Saving runs on disable, destroy and application quit unless isTuto is set.
 */
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    public bool isTuto = false;
    public bool isSteamAvailable;
    public bool isLoadSavedFile;
    public static string SAVEKEY_DRIVER = "TrainDriver";
    public static string SAVEKEY_GAMECLEARCOUNT = "GameClearCount";
    public static string SAVEKEY_LANGUAGE = "Language";
    
    public bool isTutorialOff;
    public int gameClearCount;
    public ETrainDriver trainDriver;
    
    private static SaveManager _instance;
    
    private const uint STEAM_APP_ID = 0;
    
    [SerializeField] private string cacheFileName = "FrostrainSave";
    private ES3Settings cacheFile;

    /// <summary>
    /// Finds a SaveManager in the scene or creates one, and keeps it across scene loads. A created
    /// one runs Awake during AddComponent, which registers it because _instance is still null.
    /// </summary>
    public static SaveManager Instance
    {
        get
        {
            if (_instance == null) 
            {
                _instance = FindObjectOfType<SaveManager>();

                if (_instance == null) 
                {
                    _instance = new GameObject("SaveManager").AddComponent<SaveManager>();
                }
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }
    
    
    public void TriggerAchievement(string id)
    {
        // Returns without effect when Steam failed to start in Awake.
        if (isSteamAvailable == false) return;
        var achv = new Steamworks.Data.Achievement(id);
        achv.Trigger(true);
    }

    public void AddSteamUserStat(string id, int value = 1)
    {
        if (isSteamAvailable == false) return;
        Steamworks.SteamUserStats.AddStat(id, value);
    }

    private void Awake()
    {
        // 싱글톤 중복 방지
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        _instance = this;
        DontDestroyOnLoad(this.gameObject);
        
        try
        {
            // Throws when the Steam client cannot start. The flag then stays false and the guarded
            // Steam calls are skipped.
            Steamworks.SteamClient.Init(STEAM_APP_ID);
            isSteamAvailable = true;
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
            Debug.Log(e.StackTrace);
            // Something went wrong! Steam is closed?
            isSteamAvailable = false;
        }
        
        // Loads the file into memory. Reads and writes go through cacheFile, and nothing reaches
        // disk until StoreCachedFile.
        ES3.CacheFile(cacheFileName);
        cacheFile = new ES3Settings(cacheFileName, ES3.Location.Cache);
    }

    private void Start()
    {
        if (_instance != this) return;
        LoadLanguage();
        LoadGameClearCount();
    }

    private void Update()
    {
        Steamworks.SteamClient.RunCallbacks();
    }

    public void CallSavedData(bool _value)
    {
        isLoadSavedFile = _value;
    }

    private void LoadGameClearCount()
    {
        // With no cache key but a PlayerPrefs value of 3, the count becomes 3, is saved to the
        // cache and flushed, and the PlayerPrefs key is removed. Otherwise the cached value loads,
        // or 0 if absent.
        gameClearCount = 0;
        if (!ES3.KeyExists(SAVEKEY_GAMECLEARCOUNT, cacheFile) && PlayerPrefs.HasKey(SAVEKEY_GAMECLEARCOUNT))
        {
            gameClearCount = PlayerPrefs.GetInt(SAVEKEY_GAMECLEARCOUNT);
            PlayerPrefs.DeleteKey(SAVEKEY_GAMECLEARCOUNT);
            ES3.Save(SAVEKEY_GAMECLEARCOUNT, gameClearCount, cacheFile);
            ES3.StoreCachedFile(cacheFileName);
        }
        else
        {
            gameClearCount = ES3.Load(SAVEKEY_GAMECLEARCOUNT, gameClearCount, cacheFile);
        }
    }

    private void LoadLanguage()
    {
        // Only sets a default, Korean on Korean systems and English elsewhere. An existing choice
        // is left alone, and nothing is stored on this object.
        if (!PlayerPrefs.HasKey(SAVEKEY_LANGUAGE))
        {
            if (Application.systemLanguage == SystemLanguage.Korean)
            {
                PlayerPrefs.SetInt(SAVEKEY_LANGUAGE, (int)ELanguage.Korean);
            }
            else
            {
                PlayerPrefs.SetInt(SAVEKEY_LANGUAGE, (int)ELanguage.English);
            }
        }
    }

    public void LoadDriver()
    {
        // Same move from PlayerPrefs as the clear count, but it runs only when called, not in
        // Start.
        if (!ES3.KeyExists(SAVEKEY_DRIVER, cacheFile) && PlayerPrefs.HasKey(SAVEKEY_DRIVER))
        {
            trainDriver = (ETrainDriver)PlayerPrefs.GetInt(SAVEKEY_DRIVER);
            PlayerPrefs.DeleteKey(SAVEKEY_DRIVER);
            ES3.Save(SAVEKEY_DRIVER, (int)trainDriver, cacheFile);
            ES3.StoreCachedFile(cacheFileName);
        }
        else
        {
            // A missing key falls back to Lim.
            trainDriver = (ETrainDriver)ES3.Load(SAVEKEY_DRIVER, (int)ETrainDriver.Lim, cacheFile);            
        }
    }

    private void SaveFile()
    {
        // While isTuto is true, nothing is written.
        if(isTuto) return;
        
        SaveGameClearCount();
        SaveTrainDriver();
    }

    public void SaveGameClearCount()
    {
        // A count of 0 is treated as not loaded, so the stored value is read back first, and a
        // zero here never overwrites a saved count.
        if (gameClearCount == 0) { gameClearCount = ES3.Load(SAVEKEY_GAMECLEARCOUNT, gameClearCount, cacheFile); }
        ES3.Save(SAVEKEY_GAMECLEARCOUNT, gameClearCount, cacheFile);
        ES3.StoreCachedFile(cacheFileName);
    }

    public void SaveTrainDriver()
    {
        ES3.Save(SAVEKEY_DRIVER, (int)trainDriver, cacheFile);
        ES3.StoreCachedFile(cacheFileName);
    }

    /// <summary>
    /// OnDestroy, OnDisable and OnApplicationQuit each save and shut Steam down, so one shutdown
    /// can save more than once. A destroyed duplicate does neither.
    /// </summary>
    private void OnDestroy()
    {
        if (_instance != this) return;
        SaveFile();
        Steamworks.SteamClient.Shutdown();
    }
    
    private void OnDisable()
    {
        if (_instance != this) return;
        SaveFile();
        Steamworks.SteamClient.Shutdown();
    }
    
    private void OnApplicationQuit()
    {
        SaveFile();
        Steamworks.SteamClient.Shutdown();
    }
}
