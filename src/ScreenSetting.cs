using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen settings control including resolution and fullscreen mode
/// Manages display settings like resolution and fullscreen/windowed mode
/// </summary>
public class ScreenSetting : MonoBehaviour
{
    public TMP_Text settingTitleString;
    public TMP_Text windowModeString;

    // List of available screen resolutions
    private List<Vector2Int> resolutions = new List<Vector2Int>
    {
        new Vector2Int(1920, 1080),
        new Vector2Int(3840, 2160),
        new Vector2Int(2560, 1440),
        new Vector2Int(1920, 1200),
        new Vector2Int(1680, 1050),
        new Vector2Int(1600, 900),
        new Vector2Int(1440, 900),
        new Vector2Int(1400, 1050),
        new Vector2Int(1366, 768),
        new Vector2Int(1360, 768),
        new Vector2Int(1280, 1024),
        new Vector2Int(1280, 960),
        new Vector2Int(1280, 800),
        new Vector2Int(1280, 768),
        new Vector2Int(1280, 720),
        new Vector2Int(1152, 864),
        new Vector2Int(1024, 768),
    };
    public TMP_Dropdown resolutionDropDown;
    public Toggle windowModeToggle;

    /// <summary>
    /// Initialize screen settings when component starts
    /// </summary>
    void Start()
    {
        Init();
    }

    /// <summary>
    /// Initialize resolution dropdown and window mode toggle
    /// Sets up event listeners and loads saved settings
    /// </summary>
    public void Init()
    {
        settingTitleString.text = GameManager.GetLocalizingString("화면", "Screen");
        windowModeString.text = GameManager.GetLocalizingString("전체화면", "FullScreen");

        PopulateResolutionDropdown();

        // Add event listeners for dropdown and toggle changes
        resolutionDropDown.onValueChanged.AddListener(SetResolution);
        // Registered before the saved values are assigned, so those assignments run the handlers
        // whenever they change a control's value.
        windowModeToggle.onValueChanged.AddListener(SetWindowMode);

        // Check and load saved resolution settings
        int savedResolutionIndex = PlayerPrefs.GetInt("ResolutionPreference", -1);
        // The saved index is a position in resolutions; reordering that list changes what old
        // saves select.
        if (savedResolutionIndex != -1)
        {
            // Apply saved resolution
            resolutionDropDown.value = savedResolutionIndex;

            // Load and apply saved fullscreen/windowed mode
            bool isFullScreen = PlayerPrefs.GetInt("WindowModePreference", 1) == 1;
            // Window mode is read only when a resolution was saved; a missing key counts as full
            // screen.
            windowModeToggle.isOn = isFullScreen;
            Screen.fullScreen = isFullScreen;
        }
        else
        {
            // Apply default 1920x1080 resolution on first run
            int defaultResolutionIndex = resolutions.FindIndex(res => res.x == 1920 && res.y == 1080);
            if (defaultResolutionIndex != -1)
            {
                resolutionDropDown.value = defaultResolutionIndex;
                // 1920x1080 is index 0, which a fresh dropdown already shows, so assigning it may
                // raise no change event; the explicit call applies and saves it either way, and
                // later runs take the saved branch.
                SetResolution(defaultResolutionIndex);
            }

            // Set default display mode to windowed
            windowModeToggle.isOn = false;
            // Set directly because the toggle may already be off and raise no event; the windowed
            // choice is not saved here.
            Screen.fullScreen = false;
        }
    }

    /// <summary>
    /// Populate resolution dropdown with available resolution options
    /// </summary>
    private void PopulateResolutionDropdown()
    {
        resolutionDropDown.ClearOptions();
        List<string> options = new List<string>();
        foreach (var resolution in resolutions)
        {
            // Option i shows resolutions[i], e.g. "2560x1440" at index 2.
            options.Add($"{resolution.x}x{resolution.y}");
        }
        resolutionDropDown.AddOptions(options);
    }

    /// <summary>
    /// Apply new resolution setting and save preference
    /// </summary>
    private void SetResolution(int resolutionIndex)
    {
        Vector2Int resolution = resolutions[resolutionIndex];
        // Keeps the current full-screen state; only width and height change.
        Screen.SetResolution(resolution.x, resolution.y, Screen.fullScreen);

        // Save resolution preference
        PlayerPrefs.SetInt("ResolutionPreference", resolutionIndex);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Switch between fullscreen and windowed mode
    /// </summary>
    private void SetWindowMode(bool isFullScreen)
    {
        Screen.fullScreen = isFullScreen;

        // Save fullscreen/windowed mode preference
        PlayerPrefs.SetInt("WindowModePreference", isFullScreen ? 1 : 0);
        PlayerPrefs.Save();
    }
}
