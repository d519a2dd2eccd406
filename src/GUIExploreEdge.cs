/*
 * Shows the route popup for an edge on pointer enter and hides it on exit, but only after the edge
 * counts as discovered. Once a second, Update checks whether trainTransform is within fifteen
 * fog-of-war radii, and the first such check marks the edge discovered.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUIExploreEdge : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private ExploreEdge data;
    public Transform trainTransform;
    public float range;

    public ExploreEdge Data
    {
        get { return data; }
    }

    [SerializeField] private bool isDiscovered;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (CanClickEnter())
        {
            Singleton<ExploreManager>.Instance.guiExploreMap.PrintPopup(this);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (CanClickExit())
        {
            Singleton<ExploreManager>.Instance.guiExploreMap.ErasePopup(this);
        }
    }

    private void Start()
    {
        data = GetComponent<ExploreEdge>();
        player = Singleton<PlayerController>.Instance;
        range = Singleton<ExploreManager>.Instance.fogOfwar.radius;
        // Kept squared because CalcDistance skips the square root; for example, a radius of 2
        // gives (2*15)^2 = 900, so an edge is discovered within 30 units.
        checkDistance = range * 15 * range * 15;
    }

    bool CanClickEnter()
    {
        bool canClick = false; 
        if (InputData.IsButtonOn(player.input.buttons, InputData.eButtons.View))
        {
            canClick = true;
        }
        // Holding the View button suppresses the enter popup, while exit still erases it.
        return isDiscovered && !canClick;
    }

    private PlayerController player;
    private float checkDistance;
    private float checkTimer = 0;
    const float checkInterval = 1f;

    private void Update()
    {
        checkTimer += Time.deltaTime;
        // The timer is reset to zero rather than reduced by the interval, so any overshoot is
        // dropped and checks drift slightly later than once per second.
        if (checkTimer >= checkInterval)
        {
            CheckDiscovered();
            checkTimer = 0;
        }
    }

    bool CanClickExit()
    {
        return isDiscovered;
    }
    void CheckDiscovered()
    {
        if (trainTransform != null)
        {
            // Nothing in this class sets isDiscovered back to false, so discovery is checked only
            // until it first succeeds.
            if (isDiscovered == false &&
                CalcDistance(transform.position, trainTransform.position) < checkDistance)
            {
                isDiscovered = true;
                return;
            }
        }
    }

    private float CalcDistance(Vector2 targetPosition, Vector2 tempPosition)
    {
        float x = targetPosition.x - tempPosition.x;
        float y = targetPosition.y - tempPosition.y;
        return (x * x + y * y);
    }
}
