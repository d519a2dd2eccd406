/*
 * Holds serialized references to three TextMeshPro texts and an EnvironmentState, and registers
 * for pointer press, release, enter and exit events. As shown, those handlers, Start and
 * Initialize have empty bodies.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class GUIRegionPopUp : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private TextMeshProUGUI environmentText;
    [SerializeField] private TextMeshProUGUI arrivalTimeText;
    [SerializeField] private TextMeshProUGUI environmentInfoText;

    [SerializeField] private EnvironmentState environmentState;
    
    public void Initialize()
    {
        
    }
    
    public void OnPointerDown(PointerEventData eventData)
    {
        
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        
    }
    
    private void Awake()
    {
        // Awake runs before any Start, so Initialize is the first code this component runs.
        Initialize();
    }

    void Start()
    {
        
    }
}
