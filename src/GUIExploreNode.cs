/*
 * Drives one node on the exploration map. Pointer events grow and shrink its child Circle with
 * DOTween, and hovering opens the map popup. Releasing a press made on the node makes it the map's
 * destination, or reserves a path while the train moves. Once a second, Update checks whether the
 * train has come close enough to discover the node and saves that. A node that is undiscovered or
 * has canClick off ignores the pointer.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class GUIExploreNode : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    public bool canClick;
    public bool isVisited;
    public Vector3 originSize;
    public Transform trainTransform;
    public float range;
    
    [SerializeField] private ExploreNode data;
    public ExploreNode Data => data;

    #region Pointer

    private SpriteRenderer spriteRenderer;
    
    private GameObject mark;
    [SerializeField] private bool isPointerDown;
    [SerializeField] private bool isPointerEnter;

    /// <summary>
    /// Shrinks the circle to a tenth of its size and hides the sprite, and turns off canClick so
    /// the pointer checks fail.
    /// </summary>
    public void NodeOff()
    {
        canClick = false;
        circle.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.1f).SetUpdate(true);
        spriteRenderer.enabled = false;
    }

    /// <summary>
    /// Greys a landmark's circle or swaps a plain node to the visited icon, then restores its
    /// resting size; isVisited limits this to the first call.
    /// </summary>
    public void ChangeNodeSpriteOff()
    {
        if (isVisited == false)
        {
            if (data.isLandMark)
            {
                circle.gameObject.GetComponent<SpriteRenderer>().DOColor(new Color(0.5f, 0.5f, 0.5f), 0.1f);
            }
            else
            {
                circle.gameObject.GetComponent<SpriteRenderer>().sprite = guiExploreMap.nodeIconVisitedSprite;
            }
        }

        if (isVisited == false)
        {
            circle.transform.DOScale(originSize, 0.1f).SetUpdate(true);
            isVisited = true;
        }
    }
    
    public void OnPointerDown(PointerEventData eventData)
    {
        if (CanClickEnter())
        {
            isPointerDown = true;
            isPointerEnter = true;
            circle.transform.DOScale(originSize * 1.2f, 0.1f).From(1f).SetUpdate(true);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (CanClickExit())
        {
            // A reservation is set on every release the map allows while the train moves, even if
            // the pointer has left the node. Selection below also needs the press to have started
            // here and the pointer to still be over the node.
            if (guiExploreMap.canReservation)
            {
                if (guiExploreMap.isTrainMove)
                {
                    ExploreManager.Instance.exploreMapTrainMovement.SetReservationPath(Data);
                }
            }
            
            if (isPointerEnter && isPointerDown)
            {
                guiExploreMap.SetDestination(this);
            }
        
            isPointerDown = false;
        
            // After release the circle stays enlarged while the pointer is still over it, and
            // returns to originSize otherwise.
            if (isPointerEnter)
            {
                circle.transform.DOScale(originSize * 1.2f, 0.1f).SetUpdate(true);
            }
            else
            {
                circle.transform.DOScale(originSize, 0.1f).SetUpdate(true);
            }
        }
    }

    #endregion

    #region Highlight

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Recorded even when the node can't be clicked, while OnPointerExit clears it only when
        // CanClickExit passes.
        isPointerEnter = true;
        if (CanClickEnter())
        {
            // During a press the circle is already enlarged, so only an unpressed hover restarts
            // the grow from scale 1.
            if (!isPointerDown)
            {
                circle.transform.DOScale(originSize * 1.2f, 0.1f).From(1f).SetUpdate(true);
            }

            ExploreManager.Instance.guiExploreMap.PrintPopup(this);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (CanClickExit())
        {
            isPointerEnter = false;
        
            if (!isPointerDown)
            {
                circle.transform.DOScale(originSize, 0.1f).SetUpdate(true);
            }

            guiExploreMap.hoverNode = null;
            guiExploreMap.ErasePopup(this);
        }
    }

    public void HighlightOn()
    {
        if (CanClickEnter())
        {
            mark = guiExploreMap.destinationMark.gameObject;
            // Places the shared destination mark one unit plus half the circle's local y scale
            // above the node; e.g. a scale of 0.6 puts it 1.3 units up.
            mark.transform.position = transform.position + new Vector3(0f, 1f + circle.transform.localScale.y / 2f, 0f);
        }
    }
    
    #endregion

    #region Manager

    private void Awake()
    {
        circle = transform.Find("Circle").transform;
        guiExploreMap = ExploreManager.Instance.guiExploreMap;
        range = ExploreManager.Instance.fogOfwar.radius;
        data = GetComponent<ExploreNode>();
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        player = PlayerController.Instance;
        // Squared discovery range of fifteen fog radii, so CalcDistance can skip the square root:
        // a radius of 2 gives 30 units and a threshold of 900.
        checkDistance = range * 15 * range * 15;
    }

    [SerializeField] private bool isDiscovered;
    public bool IsDiscovered { get => isDiscovered; set => isDiscovered = value; }
    private GUIExploreMap guiExploreMap;
    private Transform circle;
    private PlayerController player;

    private float checkDistance;
    private float checkTimer;
    private const float checkInterval = 1f;

    /// <summary>
    /// The timer resets after each check, so discovery is tested about once a second rather than
    /// every frame.
    /// </summary>
    private void Update()
    {
        checkTimer += Time.deltaTime;
        if (checkTimer >= checkInterval)
        {
            CheckDiscovered();
            checkTimer = 0f;
        }
    }

    private bool CanClickEnter()
    {
        var buttons = player.input.buttons;
        bool isDrone = false;

        // While the View (pan drag) button is held the node cannot be entered or pressed.
        if (InputData.IsButtonOn(buttons, InputData.eButtons.View))
        {
            isDrone = true;
        }
        
        return canClick && IsDiscovered && !isDrone;
    }

    /// <summary>
    /// Leaves out the View button test, so a press or hover that began before panning can still end
    /// and reset the circle's scale.
    /// </summary>
    private bool CanClickExit()
    {
        bool isDrone = false;
        
        return canClick && IsDiscovered && !isDrone;
    }

    private void CheckDiscovered()
    {
        // Once the node is discovered the check stops; a null trainTransform skips it.
        if (trainTransform != null && !isDiscovered)
        {
            float distance = CalcDistance(transform.position, trainTransform.position);
            if (distance < checkDistance)
            {
                IsDiscovered = true;
                DataManager.Instance.SaveDiscoveredNodes(data);
            }
        }
    }
    
    /// <summary>
    /// Converting to Vector2 drops z, and the result is a squared distance; e.g. offsets of 20 and
    /// 20 give 800, inside a 900 threshold.
    /// </summary>
    private float CalcDistance(Vector2 targetPosition, Vector2 tempPosition)
    {
        float xDis = targetPosition.x - tempPosition.x;
        float yDis = targetPosition.y - tempPosition.y;
        
        return xDis * xDis + yDis * yDis;
    }
    #endregion
}
