/*
 * Watches the Shift key each frame and copies its state into its own canReservation flag and into
 * the GUIExploreMap found at Start. Pressing Shift sets both flags true and releasing it sets them
 * false. In either case, if ExploreManager's map is hovering a node, that node's popup is printed
 * again so it shows the current mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ExploreMapReservation : MonoBehaviour
{
    public bool canReservation = false;

    private GUIExploreMap guiExploreMap;

    private void Start()
    {
        // Needs a scene object named GUIExploreMap; if none exists, Find returns null and this
        // line throws.
        guiExploreMap = GameObject.Find("GUIExploreMap").transform.GetComponent<GUIExploreMap>();
    }

    private void Update()
    {
        ReservationUpdate();
    }

    private void ReservationUpdate()
    {
        if (InputData.IsButtonOn(Singleton<PlayerController>.Instance.input.buttonsDown, InputData.eButtons.Shift))
        {
            canReservation = true;
            guiExploreMap.canReservation = true;

            if (Singleton<ExploreManager>.Instance.guiExploreMap.isHovering)
            {
                Singleton<ExploreManager>.Instance.guiExploreMap.PrintPopup(Singleton<ExploreManager>.Instance.guiExploreMap.hoverNode);
            }
        }

        if (InputData.IsButtonOn(Singleton<PlayerController>.Instance.input.buttonsUp, InputData.eButtons.Shift))
        {
            canReservation = false;
            guiExploreMap.canReservation = false;

            if (Singleton<ExploreManager>.Instance.guiExploreMap.isHovering)
            {
                Singleton<ExploreManager>.Instance.guiExploreMap.PrintPopup(Singleton<ExploreManager>.Instance.guiExploreMap.hoverNode);
            }
        }
    }
}
