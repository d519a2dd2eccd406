/*
 * Singleton controller for the main canvas transition between the normal UI and exploring. Start
 * finds child panels by hierarchy path and reads the overlay's starting alpha. TurnCanvasOff and
 * TurnCanvasOn then run a sequence on unscaled time. It drives the transition material's
 * _FadeAmount from 1 down to -0.1 and back to 1. When the screen is covered, it moves the panels
 * through MovingUI and runs the caller's action. Other components reach the synergy panel and
 * hover info through its getters.
 */
using DG.Tweening;
using System;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.EventSystems.EventTrigger;

public class MainCanvasController : Singleton<MainCanvasController>
{
    /// <summary>
    /// Duration in seconds of each half of a transition, so a full transition takes twice this.
    /// </summary>
    public float transitionTime;
    private RectTransform underCanvasUI;
    private RectTransform leftCanvasUI;
    private RectTransform rightCanvasUI; 
    private RectTransform agendaPanelUI;
    private RectTransform explorePanelUI;
    private RectTransform indicatorUI; 
    [SerializeField]
    private CameraController cameraController;
    [SerializeField]
    private Image mainOverlay;
    private RectTransform transitionUI;
    private Image canvasOverlayUI;
    /// <summary>
    /// Set true when a transition starts and cleared by the sequence's OnComplete once the
    /// uncovering tween finishes.
    /// </summary>
    [SerializeField]
    private bool isMoving;
    private Vector2 underPanelPos;
    private Vector2 rightCanvasPos;
    private Vector2 leftCanvasPos;
    private Sequence movingUISequence;
    Sequence transitionSequence;
    CanvasGroup canvasGroupIndicators;

    GUISynergyPanel synergyPanelUI;
    GUITrainCarHoverSynergyInfo trainCarHoverSynergyInfoUI;

    /// <summary>
    /// Alpha the overlay image has at startup, restored by MovingUI when the panels come back.
    /// </summary>
    private float overlayImagealpha;

    public GUISynergyPanel guiSynergyPanel => synergyPanelUI;
    public GUITrainCarHoverSynergyInfo guiTrainCarHoverSynergyInfo => trainCarHoverSynergyInfoUI;
    public bool IsMoving { get => isMoving; set => isMoving = value; }

    Material transitionMaterial;

    private GUIButton leftScroll;
    public GUIButton LeftScroll { get => leftScroll; set => leftScroll = value; }
    public RectTransform ExplorePanelUI { get => explorePanelUI; set => explorePanelUI = value; }

    /// <summary>
    /// The covering tween's OnComplete moves the panels off screen with MovingUI(1) and then
    /// invokes action at the midpoint. After that, the appended tween uncovers the screen.
    /// </summary>
    public void TurnCanvasOff(Action action, CameraController cameraController)
    {
        isMoving = true;
        transitionSequence = DOTween.Sequence().SetUpdate(true);

        Singleton<AudioManager>.Instance.PlaySFXOneShot(AudioManager.ESoundType.ExploreTransition);

        transitionSequence.Join(DOVirtual.Float(cameraController.trainVirtualCam.m_Lens.OrthographicSize, cameraController.trainVirtualCam.m_Lens.OrthographicSize*2f, transitionTime/2f, value =>
        {
            transitionMaterial.SetFloat("_FadeAmount", value);
        }));

        transitionSequence.Join(DOVirtual.Float(cameraController.overlayCamera.orthographicSize, cameraController.overlayCamera.orthographicSize * 2f, transitionTime / 2f, value =>
        {
            transitionMaterial.SetFloat("_FadeAmount", value);
        }));

        // Covering half: 1 to -0.1 with OutQuart over transitionTime. Its callbacks fire before
        // the appended tween starts.
        transitionSequence.Join(DOVirtual.Float(1f, -0.1f, transitionTime, value =>
        {
            transitionMaterial.SetFloat("_FadeAmount", value);
        })
        .SetEase(Ease.OutQuart)
        .OnComplete(() =>
        {
            MovingUI(1f);
            action.Invoke();
        }));

        // Append starts only after every joined tween has finished, at transitionTime, so the full
        // sequence lasts twice transitionTime.
        transitionSequence.Append(DOVirtual.Float(-0.1f, 1f, transitionTime, value =>
        {
            transitionMaterial.SetFloat("_FadeAmount", value);
        })
        .SetEase(Ease.OutQuart))
        .OnComplete(() =>
        {
            isMoving = false;
        })
        .OnComplete(() =>
        {
            isMoving = false;
        });

        
    }

    /// <summary>
    /// Reverse of TurnCanvasOff: at the covered midpoint, MovingUI(-1) restores the panels and
    /// overlay, and then action runs.
    /// </summary>
    public void TurnCanvasOn(Action action, CameraController cameraController)
    {
        isMoving = true;
        transitionSequence = DOTween.Sequence().SetUpdate(true);
        Singleton<AudioManager>.Instance.PlaySFXOneShot(AudioManager.ESoundType.ExploreTransition);


        transitionSequence.Join(DOVirtual.Float(cameraController.exploreVirtualCam.m_Lens.OrthographicSize, cameraController.exploreVirtualCam.m_Lens.OrthographicSize * 0.5f, transitionTime / 2f, value =>
        {
            transitionMaterial.SetFloat("_FadeAmount", value);
        }));

        transitionSequence.Join(DOVirtual.Float(cameraController.exploreVirtualCam.m_Lens.OrthographicSize, cameraController.exploreVirtualCam.m_Lens.OrthographicSize * 0.5f, transitionTime / 2f, value =>
        {
            transitionMaterial.SetFloat("_FadeAmount", value);
        }));
        

        transitionSequence = DOTween.Sequence().SetUpdate(true);
        transitionSequence.Join(DOVirtual.Float(1f, -0.1f, transitionTime, value =>
        {
            transitionMaterial.SetFloat("_FadeAmount", value);
        })
        .SetEase(Ease.OutQuart)
        .OnComplete(() =>
        {
            MovingUI(-1f);
            action.Invoke();
        }));


        transitionSequence.Append(DOVirtual.Float(-0.1f, 1f, transitionTime, value =>
        {
            transitionMaterial.SetFloat("_FadeAmount", value);
        })
        .SetEase(Ease.OutQuart))
        .OnComplete(() =>
        {
            isMoving = false;
        });
    }

    private void Start()
    {
        InitVariables();
        InitPos();

        // Sets _FadeAmount to 1, the value each transition ends on, before any transition plays.
        transitionMaterial.SetFloat("_FadeAmount", 1f);
    }

    /// <summary>
    /// Looks up UI objects by fixed hierarchy paths. If an object is renamed or moved, Find returns
    /// null and the lookup or a later use throws.
    /// </summary>
    private void InitVariables()
    {
        movingUISequence = DOTween.Sequence();

        underCanvasUI = (RectTransform)transform.Find("UnderPanel");
        leftCanvasUI = (RectTransform)transform.Find("LeftPanel");
        rightCanvasUI = (RectTransform)transform.Find("RightPanel");
        agendaPanelUI = (RectTransform)transform.Find("AgendaPanel");
        transform.Find("MetaUI/MainOverlay").gameObject.TryGetComponent<Image>(out canvasOverlayUI);
        explorePanelUI = (RectTransform)transform.Find("UpperPanel/ExplorePanel");
        transform.Find("ObjectiveIndicatorSystem").TryGetComponent<CanvasGroup>(out canvasGroupIndicators);
        transform.Find("LeftPanel/Scroll View/Viewport/GUISynergyPanel").TryGetComponent<GUISynergyPanel>(out synergyPanelUI);
        transitionUI = (RectTransform)transform.Find("Transition");
        
        // Searched from the scene root, not under this object, so a top-level object named Canvas
        // must hold this child.
        GameObject.Find("Canvas/TrainCarHoverSynergyInfoList").TryGetComponent<GUITrainCarHoverSynergyInfo>(out trainCarHoverSynergyInfoUI);

        // Every transition tween writes _FadeAmount on this material.
        transitionMaterial = transitionUI.GetComponent<Image>().material;

        LeftScroll = leftCanvasUI.transform.Find("Scroll View").GetComponent<GUIButton>();

        indicatorUI = (RectTransform)transform.Find("ObjectiveIndicatorSystem");
    }

    /// <summary>
    /// Must run after InitVariables, which fills the references read here.
    /// </summary>
    private void InitPos()
    {
        // GetComponentInChildren checks the overlay object itself first, so this normally reads
        // the overlay image's own alpha.
        overlayImagealpha = canvasOverlayUI.GetComponentInChildren<Image>().color.a;
        underPanelPos = underCanvasUI.position;
        rightCanvasPos = rightCanvasUI.position;
        leftCanvasPos = leftCanvasUI.position;
    }

    /// <summary>
    /// A positive mult shifts panels off screen by mult screens. With mult 1 on a 1920×1080 screen,
    /// the under panel goes to y -1080, the left panel to x -1920 and the right panel to x 1920.
    /// The overlay alpha becomes 0, the agenda panel goes to y 0 and the indicators show. A
    /// negative mult puts those three panels back at 0, restores the overlay alpha, sets the agenda
    /// panel to y 163 and hides the indicators.
    /// </summary>
    private void MovingUI(float mult)
    {
        float screenWdith = Screen.width;
        float screenHeight = Screen.height;

        underCanvasUI.anchoredPosition = new Vector2(underCanvasUI.anchoredPosition.x, mult > 0 ? -mult * screenHeight : 0);
        leftCanvasUI.anchoredPosition = new Vector2(mult > 0 ? -1f * mult * screenWdith : 0, leftCanvasUI.anchoredPosition.y);
        rightCanvasUI.anchoredPosition = new Vector2(mult > 0 ? mult * screenWdith : 0, rightCanvasUI.anchoredPosition.y);
        mainOverlay.color = new Color(mainOverlay.color.r, mainOverlay.color.g, mainOverlay.color.b, mult < 0 ? overlayImagealpha : 0);
        agendaPanelUI.anchoredPosition = new Vector2(agendaPanelUI.anchoredPosition.x, mult < 0 ? 163 : 0);
        indicatorUI.gameObject.SetActive(mult > 0);
    }

    /// <summary>
    /// Kills the stored UI sequence and any tweens whose target is the transition material.
    /// </summary>
    private void OnDestroy()
    {
        movingUISequence.Kill();
        transitionMaterial.DOKill();
    }
}
