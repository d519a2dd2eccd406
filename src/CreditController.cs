/*
 * Scrolls a credits panel for the stored language upward each time the object is enabled, speeding
 * it up while a mouse button or Space is held, then fades back to the title screen. OnEnable picks
 * the panel, resets its position and starts the coroutine. Update turns the held keys into the
 * speedUp flag, which CreditAnimation reads every frame. Awake runs before OnEnable on the same
 * object, so the TitleManager both use is found in time.
 */
using UnityEngine;
using UnityEngine.Events;

public class CreditController : MonoBehaviour
{
    [SerializeField] private RectTransform creditContentsENG;
    [SerializeField] private RectTransform creditContentsKOR;
    [SerializeField] private RectTransform creditContents;
    [SerializeField] private float creditStartY;
    [SerializeField] private float creditEndY;
    [SerializeField] private float creditSpeed;
    [SerializeField] private float speedUpMultiplier;
    private bool              isClosing;
    private bool              speedUp;
    private TitleManager      _titleManager;
    public void EscapeCredit()
    {
        // Ignored while the title manager reports a transition, so escaping during a fade does not
        // start another fade.
        if (!_titleManager.IsTransitioning)
            CompleteCredit();
    }
    private void SetClosing(bool value)
    {
        isClosing = value;
    }

    private void OnEnable()
    {
        _titleManager.ChangeState(TitleManager.TitleState.Credits);
        // The default is English when no language is stored. Any value other than Korean or English
        // leaves creditContents as it was last set.
        switch ((ELanguage)PlayerPrefs.GetInt(SaveManager.SAVEKEY_LANGUAGE, (int)ELanguage.English))
        {
            case ELanguage.Korean:
                creditContents = creditContentsKOR;
                creditContentsKOR.gameObject.SetActive(true);
                creditContentsENG.gameObject.SetActive(false);
                creditContentsKOR.anchoredPosition = new Vector2(0, creditStartY);
                break;
            case ELanguage.English:
                creditContents = creditContentsENG;
                creditContentsENG.gameObject.SetActive(true);
                creditContentsKOR.gameObject.SetActive(false);
                creditContentsENG.anchoredPosition = new Vector2(0, creditStartY);
                break;
        }


        speedUp = false;
        // Each enable starts a fresh scroll, and deactivating the object stops the coroutine, as
        // Unity halts coroutines on inactive objects.
        StartCoroutine(CreditAnimation());
    }

    private void Awake()
    {
        _titleManager = FindObjectOfType<TitleManager>(true);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Mouse1) || Input.GetKeyDown(KeyCode.Space))
        {
            speedUp = true;
        }
        if (Input.GetKeyUp(KeyCode.Mouse0) || Input.GetKeyUp(KeyCode.Mouse1) || Input.GetKeyUp(KeyCode.Space))
        {
            speedUp = false;
        }
    }

    private System.Collections.IEnumerator CreditAnimation()
    {

        Vector3 currPos = creditContents.anchoredPosition;

        // The panel moves creditSpeed units per real second, times speedUpMultiplier while speedUp
        // is set. With speed 100 and multiplier 3, a held key gives 300 units per second. Unscaled
        // time keeps it moving while the game is paused.
        while (currPos.y < creditEndY)
        {
            if(speedUp)
            {
                currPos += new Vector3(0, creditSpeed * Time.unscaledDeltaTime * speedUpMultiplier);
            }
            else
            {
                currPos += new Vector3(0, creditSpeed * Time.unscaledDeltaTime);
            }
            creditContents.anchoredPosition = currPos;
            yield return null;
        }

        // Real time, like the scroll, so the pause also ends while timeScale is 0.
        yield return new WaitForSecondsRealtime(3f);

        CompleteCredit();
        
    }

    private void CompleteCredit()
    {
        // Inside the fade callback the state goes to Credits and then to Main, so the title ends
        // on its main state.
        _titleManager.FadeToTitle(()=>
        {
            _titleManager.ChangeState(TitleManager.TitleState.Credits);
            _titleManager.ChangeState(TitleManager.TitleState.Main);
        }, false);
    }
}
