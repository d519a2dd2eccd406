using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Assertions.Must;

/// <summary>
/// Drives the train along a node path one edge at a time, keeps the drawn route line and arrival
/// times in step with it, and picks a random unvisited neighbour whenever the route runs out.
/// </summary>
public class ExploreMapTrainMovement : MonoBehaviour
{
    [Header("Path")]
    private PathInformation pathInformation;
    public ExploreNode currentNode;
    private bool isPathChanged;
    [SerializeField] private ExploreNode nextNode;
    [SerializeField] private ExploreNode destinationNode;
    public ExploreEdge currentEdge;
    private ExploreEdge previousEdge;
    [SerializeField] private ExploreNode previousDestinationNode;
    [SerializeField] private ExploreNode tempDestinationNode;
    public ExploreNode nextActiveNode;
    public List<ExploreNode> tempShortestPath = new List<ExploreNode>();
    public Vector2 trainOriginPos;

    private bool isMoving;
    private float curDistance;

    private List<Transform> pathList = new List<Transform>();
    [SerializeField] private LineUpdate pathLine;
    [SerializeField] private LineUpdate pathHoverLine;
    /// <summary>
    /// Index into the current node path of the node being driven to; index 0 is the node the path
    /// starts from, so a fresh path always starts at 1.
    /// </summary>
    private int pathIndex = 1;

    [Header("Direction")]
    [SerializeField] private Transform[] trainIcons;

    [Header("Train")]
    [SerializeField] private float trainSpeed = 0.3f;

    [Header("Hover")]
    private List<Transform> pathHoverList = new List<Transform>();

    private GUIExplorePanel guiExplorePanel;
    private ExploreEnvironment exploreEnvironment;
    
    [Header("Time")]
    private ExplorePathTime explorePathTime;

    public void Init(ExploreEnvironment exploreEnvironment, GUIExplorePanel guiExplorePanel)
    {
        this.exploreEnvironment = exploreEnvironment;
        this.guiExplorePanel = guiExplorePanel;
        
        TryGetComponent<ExplorePathTime>(out explorePathTime);
        transform.GetComponent<SnakeMovement>().Init();
        trainIcons = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            trainIcons[i] = transform.GetChild(i).transform;
            trainIcons[i].transform.localPosition = new Vector3(0, 0, 0);
            trainIcons[i].transform.DORotate(Vector3.zero, 0.1f);
        }

        // The saved last node must already be set, since the train is placed on it and every path
        // search starts from it.
        currentNode = Singleton<DataManager>.Instance.lastNode;
        transform.position = currentNode.transform.position;
        pathIndex = 1;
        previousDestinationNode = currentNode;
        pathLine.SetPosition(currentNode);
        pathHoverLine.SetPosition(currentNode);
        // Starting the train runs SetSpeed, which saves the speed and refreshes both arrival
        // times, so a loaded speed is applied the same way as a changed one.
        StartTrain(currentNode, Singleton<DataManager>.Instance.speed);
    }
    
    /// <summary>
    /// 노드와 속도대로 기차 시작 설정 메서드
    /// </summary>
    /// <param name="_startNode">activeNode</param>
    /// <param name="_speed">속도</param>
    public void StartTrain(ExploreNode _startNode, float _speed)
    {
        _startNode.GetComponent<GUIExploreNode>().ChangeNodeSpriteOff();
        Singleton<DataManager>.Instance.SaveVisitedNodes(currentNode);
        // A saved next stop resumes the earlier trip; without one the train picks a random
        // neighbour instead.
        ExploreNode savedDestination = Singleton<DataManager>.Instance.nextNode;
        
        Debug.Log("savedDestination " + savedDestination);
        //임시조치. 경로선의 도착점이 정해지지 않을 경우
        if (savedDestination!=null){
            //활성화되지 않았을 경우 설정한다.
            SetDestination(savedDestination);
            Debug.Log("1");
        }else{
            GetRandomDestination(_startNode);
            Debug.Log("2");
        }
        SetSpeed(_speed);
        trainOriginPos = transform.position;
    }

    /// <summary>
    /// 목적지노드를 설정하고 sequence를 불러오는 메서드
    /// </summary>
    public void SetDestination(ExploreNode _node)
    {
        // The path is rebuilt when the target changes, or, with queuing off, when the same target
        // is chosen again while the hover path is shorter than the planned path.
        if (destinationNode != _node || (tempShortestPath.Count < pathInformation.nodePath.Count && Singleton<ExploreManager>.Instance.guiExploreMap.canReservation == false))
        {
            destinationNode = _node;
            destinationNode.GetComponent<GUIExploreNode>().HighlightOn();
            MoveSequence(destinationNode);
            SetPathTime();
            Singleton<ExploreManager>.Instance.guiExplorePanel.TurnAlarmOff();
            Singleton<ExploreManager>.Instance.isReservationOn = false;
        }
    }

    /// <summary>
    /// 목적지지점과 예약경로 초기화
    /// </summary>
    /// <param name="_node"></param>
    public void SetDestinationInBroadcaster(ExploreNode _node)
    {
        isPathChanged = false;
        // A moving train keeps the edge it is on and takes the new route at its end.
        if (!isMoving)
        {
            nextNode = null;
            currentEdge = null;
        }

        destinationNode = _node;
        destinationNode.GetComponent<GUIExploreNode>().HighlightOn();
        MoveSequence(destinationNode);
        SetPathTime();
        Singleton<ExploreManager>.Instance.guiExplorePanel.TurnAlarmOff();
    }

    /// <summary>
    /// 현재 기차 상태에 따라 다음 목적지 추가 유무를 정하는 메서드
    /// </summary>
    /// <param name="_targetNode"></param>
    private void MoveSequence(ExploreNode _targetNode)
    {
        //움직이고 있을 때
        if (isMoving)
        {
            // While moving, the search starts from the node being approached and passes the edge
            // in use, so the new route begins where the train will next stop.
            pathInformation = FindExplorePath.FindShortestPath(nextNode, _targetNode, currentEdge);
            DrawTrainPath(pathInformation);
            // The new route is only taken once the current edge is finished; CheckNextPath sees
            // this flag on arrival.
            isPathChanged = true;
        }
        
        //안 움직일 때 새로운 목적지가 결정됐을 때
        else if (!isMoving && isPathChanged)
        {
            isPathChanged = false;
            pathIndex = 1;
            // Uses the route already searched while the train was moving, so no new search is made
            // here.
            MoveTrain(pathInformation);
        }
        
        //안 움직일 때 기존 경로가 그대로일 때
        else
        {
            // When stopped, the edge just travelled is passed to the path search as its starting
            // edge.
            pathInformation = FindExplorePath.FindShortestPath(currentNode, _targetNode, previousEdge);
            DrawTrainPath(pathInformation);
            pathIndex = 1;
            MoveTrain(pathInformation);
        }
    }
    
    private void MoveTrain(PathInformation _path)
    {
        pathLine.RemovePoints(currentNode.transform);
        // An index past the path end means the route is done: clear the route line and pick a new
        // random neighbour, which keeps the train from ever staying idle.
        if (pathIndex >= _path.nodePath.Count)
        {
            nextNode = null;
            currentEdge = null;
            pathLine.ClearPoints();
            GetRandomDestination(currentNode);
        }
        else
        {
            isMoving = true;
            Singleton<ExploreManager>.Instance.guiExploreMap.isTrainMove = true;
            nextNode = _path.nodePath[pathIndex];
            currentEdge = currentNode.FindEdge(nextNode);
            if (Singleton<ExploreManager>.Instance.guiExploreMap.isHovering == true)
            {
                Singleton<ExploreManager>.Instance.guiExploreMap.PrintPopup(
                    Singleton<ExploreManager>.Instance.guiExploreMap.hoverNode);
            }

            MoveTrainToNextNode(_path, nextNode);
            
        }
    }

    /// <summary>
    /// 기차 움직임 메서드
    /// 도착하고 난 뒤 환경효과 적용, 현재활성화노드 조정, 노드이벤트 처리, 다음경로 체크해서 다시 움직이거나 초기화
    /// </summary>
    /// <param name="_path"></param>
    /// <param name="_nextNode"></param>
    private async UniTaskVoid MoveTrainToNextNode(PathInformation _path, ExploreNode _nextNode)
    {
        Vector3 start = trainIcons[0].transform.position;
        Vector3 target = _nextNode.transform.position;
        
        //currentNode=이전 노드
        //_nextNode=이동할 노드
        
        //nextActiveNode 설정, 출발하자마자, 환경 들어오기 전에 먼저 들어옴.
        nextActiveNode = GetNextActiveNode(_path.nodePath);
        //최초로 설정해야함. 그래서 환경효과 적용보다 위에 있음.
        Singleton<DataManager>.Instance.SaveNextNode(nextActiveNode);// 다음 역 저장
        
        exploreEnvironment.ApplyEnvironment(currentEdge);
        // Only clickable nodes count as stations; times, panel text and the saved last node change
        // only when leaving one of those.
        if (currentNode.GetComponent<GUIExploreNode>().canClick){
            SetNextNodeTime();
            guiExplorePanel.Print(currentNode, nextActiveNode);
            Singleton<DataManager>.Instance.SaveLastNode(currentNode); //마지막 노드 = 최초의 출발점
        }
        
        //방향전환
        SetTrainDirection();
        // Position and edge state are only updated after the lerp finishes, so during the move
        // currentNode is still the node being left.
        await LerpTrainPosition(start, target);// 노드간 이동하는 구간

        isMoving = false;
        Singleton<ExploreManager>.Instance.guiExploreMap.isTrainMove = false;
        
        //노드 도착 check
        if (currentNode.transform.GetComponent<GUIExploreNode>().canClick)
        {
            previousDestinationNode = currentNode;
        }
        currentNode = _nextNode;
        previousEdge = currentEdge;

        
        GUIExploreNode nodeScript = currentNode.GetComponent<GUIExploreNode>();
        if (nodeScript.canClick)
        {
            Singleton<ExploreManager>.Instance.guiExploreMap.CallNodeEvent(currentNode);
            Singleton<DataManager>.Instance.SaveVisitedNodes(currentNode);
            // The landmark indexes pick fixed stations; the first unvisited arrival at index 1
            // stops the train here with no next path, and index 7 ends the game.
            if (currentNode == Singleton<ExploreManager>.Instance.gridNodeMaker.landMark_nodes[1] &&  !nodeScript.isVisited)
            {
                nodeScript.ChangeNodeSpriteOff();
                // No stale route, destination or edge is left, so the next click here is taken and
                // arrival times count no edge in progress.
                isPathChanged = false;
                destinationNode = currentNode;
                currentEdge = null;
                return;
                
            }
            else if (currentNode == Singleton<ExploreManager>.Instance.gridNodeMaker.landMark_nodes[2] && !nodeScript.isVisited)// 브로드캐스터의 방.
            {
                // i love its the trend 업적
                SaveManager.Instance.TriggerAchievement("ILOVE");
            }
            else if (currentNode == Singleton<ExploreManager>.Instance.gridNodeMaker.landMark_nodes[3] && !nodeScript.isVisited)//데몬의 방에서 수식어 쓰지 않고 넘어가는.
            {
                SaveManager.Instance.TriggerAchievement("NOTRAPTURE");
            }
            else if (currentNode == Singleton<ExploreManager>.Instance.gridNodeMaker.landMark_nodes[5] && !nodeScript.isVisited)
            {
                //Evil업적
                SaveManager.Instance.TriggerAchievement("EVIL");
            }
            else if (currentNode == Singleton<ExploreManager>.Instance.gridNodeMaker.landMark_nodes[7])
            {
                nodeScript.ChangeNodeSpriteOff();
                currentEdge = null;
                Singleton<ExploreManager>.Instance.guiExploreMap.PrintGameClearPopup();
                return;
            }
            nodeScript.ChangeNodeSpriteOff();
        }
        //노드 방문처리 했으므로, 다시 갈 수 있는 노드로 바꿔준다.


        CheckNextPath(_path);
    }

    /// <summary>
    /// 경로가 바뀌었으면 재설정, 기존 경로면 마저 가도록 처리
    /// </summary>
    /// <param name="_path"></param>
    public void CheckNextPath(PathInformation _path)
    {
        if (isPathChanged)
        {
            nextNode = null;
            currentEdge = null;
            MoveSequence(destinationNode);
        }
        else
        {
            // Moves on to the following node in the same path.
            pathIndex++;
            MoveTrain(_path);
        }
    }

    /// <summary>
    /// 기차 이동 = 현재노드에서 다음노드까지
    /// </summary>
    /// <param name="start">현재 노드 위치</param>
    /// <param name="target">다음 노드 위치</param>
    private async UniTask LerpTrainPosition(Vector3 start, Vector3 target)
    {
        // Progress is measured in edge distance units; for example a distance of 3 at speed 0.3
        // takes about 10 seconds.
        float distance = currentEdge.distance;
        
        // curDistance is not reset at the start, so an arrival time read mid-edge can subtract the
        // distance already covered.
        while (curDistance <= distance)
        {
            if(trainIcons[0] == null)
                break;
            trainIcons[0].transform.position = Vector3.Lerp(start, target, curDistance / distance);
            curDistance += Time.deltaTime * trainSpeed;
            // Tied to this object's destroy token so the loop stops when the object is destroyed.
            await UniTask.DelayFrame(1, PlayerLoopTiming.Update, this.GetCancellationTokenOnDestroy());

        }
        if(trainIcons[0] != null)
            trainIcons[0].transform.position = target;
        // Reset so that stopped-train arrival times count no edge progress.
        curDistance = 0;
    }
    
    /// <summary>
    /// 기차 경로선 설정.
    /// </summary>
    /// <param name="_path"></param>
    private void DrawTrainPath(PathInformation _path)
    {
        pathList.Clear();
        AddTrainPath(_path.nodePath);
    }

    /// <summary>
    /// 노드 위치리스트로 받아 경로선 표시
    /// 추가 경로선 Path용 선에 추가
    /// </summary>
    /// <param name="_addList"></param>
    private void AddTrainPath(List<ExploreNode> _addList)
    {
        foreach (var node in _addList)
        {
            pathList.Add(node.transform);
        }
        pathLine.SetPoints(pathList, false);
    }
    
    
    /// <summary>
    /// 특정 노드가지의 경로 전체를 원래 있던 경로에서 추가해 반환하는 메서드
    /// 노드이동 여부에 따라 출발지를 구해주는 역할
    /// </summary>
    /// <param name="_targetNode"></param>
    /// <returns></returns>
    public PathInformation GetPath(ExploreNode _targetNode)
    {
        ExploreNode startNode;
        ExploreEdge startEdge;
        if(isMoving == true)
        {
            startNode = nextNode;
            startEdge = currentEdge;
        }
        else
        {
            startNode = currentNode;
            startEdge = previousEdge;
        }
        return FindExplorePath.FindShortestPath(startNode, _targetNode, startEdge);
    }
    
    /// <summary>
    /// 기차의 입장에서 목적지까지 각 지점의 도착시간을 반환.
    /// 경로선 상황(이동중, 이동 멈춘상태), 출발 위치에 따라 계산
    /// </summary>
    public float GetArrivalTime(ExploreNode _targetNode)
    {
        PathInformation shortestPath = GetPath(_targetNode);

        float totalDistance;

        totalDistance = shortestPath.distance;
        //경로 제목창 보여주기 및 올바른 길 경로표시, 시간표시 용 임시경로
        tempShortestPath = shortestPath.nodePath;
        //이동중에는 이동해야할 거리가 남아있어서, 아래 조건문이 필요하다.
        //이동하지 않은 상태에서 시간 계산할 때는, currentEdge가 null이라서.
        if (currentEdge != null)
        {
            //edge거리만큼 AddMoveDistance에 기록했었다 = curDistance 거리만큼 이동
            totalDistance += currentEdge.distance;
        }
        //총 가야할 거리 - (이동한 거리)
        return (totalDistance - curDistance) / trainSpeed;
    }

    /// <summary>
    /// 경로선 제거
    /// </summary>
    public void ClearHoverPath()
    {
        pathHoverList.Clear();
        pathHoverLine.ClearPoints();
    }

    /// <summary>
    /// Hover용 경로선 상황 그대로
    /// </summary>
    public void DrawHoverPath()
    {
        pathHoverList.Clear();
        foreach (var node in tempShortestPath)
        {
            pathHoverList.Add(node.transform);
        }
        pathHoverLine.SetPoints(pathHoverList, false);
    }

    /// <summary>
    /// 경로선을 hover용 경로선으로 만들고 예상 도착시간 표시하는 메서드
    /// </summary>
    /// <param name="_node"></param>
    public void SetHoverPath(ExploreNode _node)
    {
        float eachArrivalTime = GetArrivalTime(_node); 
        DrawHoverPath();
        //노드 경로 시간 표시해주는 스크립트 불러오기
        //각 노드별로 시간이 달라야 한다.
        explorePathTime.StartHoverTime(eachArrivalTime);
    }

    /// <summary>
    /// 해당 노드까지 예약 경로선을 만들고 예상 도착시간 표시
    /// </summary>
    /// <param name="_node"></param>
    public void SetReservationHoverPath(ExploreNode _node)
    {
        PathInformation path = GetReservationNodeList(_node);
        pathHoverList.Clear();
        foreach (var node in path.nodePath)
        {
            pathHoverList.Add(node.transform);
        }
        pathHoverLine.SetPoints(pathHoverList, true);
        // Counts only the time for the added leg after the current destination.
        float eachArrivalTime = path.distance / trainSpeed; 
        explorePathTime.StartReservationHoverTime(eachArrivalTime);
    }

    /// <summary>
    /// 예약 경로선원래의 경로선에 추가 후 표시, 시간 표시
    /// </summary>
    public List<ExploreNode> SetReservationPath(ExploreNode _node)
    {
        // Returns null when the node is already the destination; callers must check for it.
        if(_node == destinationNode)
        {
            Debug.Log("이미 예약한 경로입니다!!!!");
            return null;
        }
        
        PathInformation path = GetReservationNodeList(_node);
        // Skips the first node of the new leg because it is the current destination, already the
        // last node of the path.
        pathInformation.nodePath.AddRange(path.nodePath.GetRange(1,path.nodePath.Count-1));
        pathInformation.edgePath.AddRange(path.edgePath);
        AddTrainPath(path.nodePath.GetRange(1,path.nodePath.Count-1));
        float eachArrivalTime = path.distance / trainSpeed; 
        explorePathTime.StartReservationPathTime(eachArrivalTime);
        destinationNode = _node;
        guiExplorePanel.TurnAlarmOff();

        Singleton<ExploreManager>.Instance.isReservationOn = true;
        return path.nodePath;
    }

    /// <summary>
    /// 예약 경로선의 노드 리스트 가져옴
    /// </summary>
    /// <param name="_node"></param>
    /// <returns></returns>
    private PathInformation GetReservationNodeList(ExploreNode _node)
    {
        // Only the start point on the route line means the trip is on its final edge, so the
        // train's current edge is used as the starting edge.
        float nodeCount = pathLine.GetPoints().Count;
        ExploreEdge edge = null;
        if (nodeCount <= 1)
        {
            edge = currentEdge;
        }
        else
        {
            edge = pathInformation.edgePath[pathInformation.edgePath.Count-1];
        }
        return FindExplorePath.FindShortestPath(destinationNode, _node, edge);
    }

    /// <summary>
    /// 경로에서 현재 위치 이후 첫 활성화 노드를 찾아주는 메서드
    /// </summary>
    /// <param name="_path"></param>
    /// <returns></returns>
    private ExploreNode GetNextActiveNode(List<ExploreNode> _path)
    {
        // Starts at pathIndex, so the node being driven to counts as a possible next stop; returns
        // null when no stop is left.
        for (int i = pathIndex; i < _path.Count; i++)
        {
            if (_path[i].GetComponent<GUIExploreNode>().canClick)
            {
                return _path[i];
            }
        }
        Debug.Log("경로에 활성화 노드가 없습니다");
        return null;
    }
    
    /// <summary>
    /// 기차 방향 설정
    /// </summary>
    private void SetTrainDirection()
    {
        Vector3 dir = currentNode.transform.position - nextNode.transform.position;
        // Flips the icon vertically when heading left so that rotating the sprite by the travel
        // angle doesn't draw it upside down.
        if (nextNode.transform.position.x - currentNode.transform.position.x > 0)
        {
            trainIcons[0].DOScaleY(1 * Mathf.Abs(trainIcons[0].localScale.y),0);
        }
        else
        {
            trainIcons[0].DOScaleY(-1 * Mathf.Abs(trainIcons[0].localScale.y),0);
        }
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 180;
        trainIcons[0].transform.DORotate(new Vector3(0,0,angle), 0.5f);
    }
    
    /// <summary>
    /// 무작위 노드 만드는 메서드, 첫세팅, 경로 다 끝났을 때 사용됨
    /// </summary>
    private void GetRandomDestination(ExploreNode _node)
    {
        // Prefers unvisited neighbours and falls back to all of them; the previous stop is left
        // out, so a station with one neighbour that is the previous stop gives no destination.
        List<ExploreNode> tempList = new List<ExploreNode>(_node.connectedNodes);
        ExploreNode randomNode = null;
        for (int i = 0; i < _node.connectedNodes.Count; i++)
        {
            if (_node.connectedNodes[i].GetComponent<GUIExploreNode>().isVisited == true)
            {
                tempList.Remove(_node.connectedNodes[i]);
            }
        }

        if (tempList.Count == 0)
        {
            tempList = new List<ExploreNode>(_node.connectedNodes);
        }

        while (tempList.Count > 0)
        {
            int rand = UnityEngine.Random.Range(0, tempList.Count);
            ExploreNode tempNode = tempList[rand];
            
            if (tempNode != previousDestinationNode)
            {
                randomNode = tempNode;
                break;
            }
            else
            {
                tempList.RemoveAt(rand);
            }
        }

        if (randomNode != null)
        {
            SetDestination(randomNode);
        }
        else
            Debug.Log("랜덤 목적지 못찾음");
    }
    
    /// <summary>
    /// 다음 노드 예상도착 시간 계산하는 메서드
    /// nextActiveNode와 기차와의 예상 도착시간 계산 계산 -> expectedTime
    /// </summary>
    public void SetNextNodeTime()
    {
        float eachArrivalTime = GetArrivalTime(nextActiveNode);
        explorePathTime.StartNextNodeTime(eachArrivalTime);
    }
    
    /// <summary>
    /// GetArrivalTime(destinationNode) = 목적지 까지의 예상도착 시간 계산 -> 노드 이름 dictionary
    /// </summary>
    public void SetPathTime()
    {
        float eachArrivalTime = GetArrivalTime(destinationNode);
        explorePathTime.StartPathTime(eachArrivalTime);
    }

    /// <summary>
    /// 기차 속도 증가
    /// </summary>
    /// <param name="_speed"></param>
    public void AddSpeed(float _speed)
    {
        float newSpeed = trainSpeed + _speed;
        // The ratio of old to new speed is passed before trainSpeed changes; for example going
        // from 0.3 to 0.6 passes 0.5.
        transform.GetComponent<SnakeMovement>().CallSpeedChange(trainSpeed/newSpeed);
        trainSpeed = newSpeed;
        SetNextNodeTime();
        SetPathTime();
        Singleton<DataManager>.Instance.SaveSpeed(newSpeed);
    }

    /// <summary>
    /// 기차 속도 설정, 이벤트에서만 쓰이는 메서드
    /// </summary>
    public void SetSpeed(float _value)
    {
        // A value of zero makes this ratio divide by zero and makes the arrival times divide by
        // zero too.
        transform.GetComponent<SnakeMovement>().CallSpeedChange(trainSpeed / _value);
        trainSpeed = _value;
        SetNextNodeTime();
        SetPathTime();
        Singleton<DataManager>.Instance.SaveSpeed(_value);
    }

    /// <summary>
    /// 기차 속도 배수로 변경
    /// </summary>
    public void MultiplySpeed(float _value)
    {
        float newSpeed = trainSpeed * _value;
        transform.GetComponent<SnakeMovement>().CallSpeedChange(trainSpeed/newSpeed);
        trainSpeed = newSpeed;
        SetNextNodeTime();
        SetPathTime();
        Singleton<DataManager>.Instance.SaveSpeed(newSpeed);
    }

    /// <summary>
    /// 기차 속도 반환
    /// </summary>
    /// <returns></returns>
    public float GetSpeed()
    {
        return trainSpeed;
    }

    /// <summary>
    /// True when the node is already the destination and the route line holds only its start point.
    /// </summary>
    public bool IsPathSelectionNeeded(ExploreNode _node)
    {
        if (destinationNode == _node && pathLine.GetPoints().Count <= 1)
        {
            return true;
        }
        return false;
    }

    private void OnDestroy()
    {
        this.GetCancellationTokenOnDestroy();
    }
}
