/*
 * Coordinates map input with the train: it finds the popups and the destination mark, loads
 * sprites, and forwards node clicks and hovers to ExploreMapTrainMovement. Init must run first,
 * because every forwarding method uses the train reference and popups stored there. Hovering a
 * node draws either a reservation path from the current destination or a normal path from the
 * train, then shows the node popup. On arrival, the train calls CallNodeEvent, which consumes one
 * use of the node's first event.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GUIExploreMap : MonoBehaviour
{
    //이 scirpt를 초기화 할때 기차 trainMovement 스크립트를 받아와야함.
    [HideInInspector] public bool isTrainMove;
    
    public Color highLightColor;
    public Vector3 nodeSize;
    public Vector3 middleNodeSize;
    public Vector3 landMarkSize;

    [HideInInspector] public bool isHovering;
    [HideInInspector] public GUIExploreNode hoverNode;

    /// <summary>
    /// Last clicked target; it is highlighted only after the train has accepted it as the
    /// destination.
    /// </summary>
    private GUIExploreNode currentDestination;
    [HideInInspector] public GUIExploreNodePopup nodePopup;

    private GUIExploreEdgePopup edgePopup;

    /// <summary>
    /// Set true in Init, and nothing in this class sets it back, so clicks are accepted from then
    /// on.
    /// </summary>
    private bool canClick;

    [HeaderAttribute("Sprite")] 
    
    public Sprite nodeIconUnvisitedSprite;
    
    public Sprite nodeIconVisitedSprite;
    
    public  Sprite edgeSprite;
    public  Sprite StormEffectSprite;


    public void Init(ExploreMapTrainMovement exploreMapTrainMovement, ExplorePathTime explorePathTime)
    {
        this.exploreMapTrainMovement = exploreMapTrainMovement;
        
        // GameObject.Find matches active objects by exact name, so these popups and the mark must
        // be active when Init runs.
        edgePopup = GameObject.Find("Route Popup").transform.GetComponent<GUIExploreEdgePopup>();
        nodePopup = GameObject.Find("Node Popup").transform.GetComponent<GUIExploreNodePopup>();
        destinationMark = GameObject.Find("DestinationMark").gameObject;
        edgePopup.Initialize();

        canClick = true;
        nodePopup.Initialize();
        
        // Resources.Load returns null when no sprite exists at the path under a Resources folder.
        nodeIconUnvisitedSprite = Resources.Load<Sprite>("Sprite/Node/Node_Icon_Unvisited");
        nodeIconVisitedSprite = Resources.Load<Sprite>("Sprite/Node/Node_Icon_Visited");
        edgeSprite = Resources.Load<Sprite>("Sprite/Trainrail");
        StormEffectSprite = Resources.Load<Sprite>("Sprite/Node/ice100");
    }

    /// <summary>
    /// 클릭한 지점 = 내가 가고 싶은 = 목적지
    /// </summary>
    public void SetDestination(GUIExploreNode _target)
    {
        if (canClick == true)
        {
            Singleton<AudioManager>.Instance.PlaySFXOneShot(AudioManager.ESoundType.ButtonNeturalSetting);
            currentDestination = _target;
            exploreMapTrainMovement.SetDestination(_target.Data);
            currentDestination.HighlightOn();
        }
    }

    public void PrintPopup(GUIExploreEdge _currentRoute)
    {
        edgePopup.Print(_currentRoute.Data);
    }
    
    public void PrintPopup(GUIExploreNode _currentNode)
    {
        hoverNode = _currentNode;
        isHovering = true;
         
        // Reservation previews apply only while the train is moving and reservations are enabled;
        // otherwise arrival time is measured from the train's own position.
        if (canReservation == true && isTrainMove == true)
            exploreMapTrainMovement.SetReservationHoverPath(_currentNode.Data);
        else
            exploreMapTrainMovement.SetHoverPath(_currentNode.Data);

        nodePopup.Print(_currentNode.Data);
    }

    public void ErasePopup(GUIExploreEdge _currentRoute)
    {
        edgePopup.Erase();
    }

    public void ErasePopup(GUIExploreNode _currentNode)
    {
        isHovering = false;
        hoverNode = null;
        
        exploreMapTrainMovement.ClearHoverPath();
         
        nodePopup.Erase();
    }

    public bool canReservation;

    /// <summary>
    /// Only the first entry of eventList is consulted; for example, eventCount 2 fires on two
    /// arrivals and then stops.
    /// </summary>
    public void CallNodeEvent(ExploreNode _currentNode)
    {
        if(_currentNode.eventList[0].eventCount >0)
        {
            // Listeners are notified before the event is registered and before its count drops.
            NewNodeAction?.Invoke();
            Singleton<GameEventManager>.Instance.RegisterGameEvent(_currentNode.eventList[0]);
            _currentNode.eventList[0].eventCount--;
        }
    }

    public void PrintGameClearPopup()
    {
        // The popup is looked up by name on every call rather than cached.
        GameObject.Find("GameClear Popup").transform.GetComponent<GUIGameOverPopup>().Print();
    }

    private ExploreMapTrainMovement exploreMapTrainMovement;

    public void PrintAlarm()
    {
        transform.gameObject.SetActive(true);
    }

    [HideInInspector]
    public Action NewNodeAction;

    [HideInInspector]
    public GameObject destinationMark;
}
