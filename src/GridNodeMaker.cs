/*
 * Builds and sets up the explore map grid. In the editor, CreateNodeList lays out staggered nodes
 * named row_column and CreateEdgeList links each node to its neighbours. At run time, Init loads
 * the environment colours, then DrawEdgesFromCSV links the node pairs read from a CSV along their
 * shortest paths, making each touched node clickable and collecting it. SetNodeEvent then gives
 * those nodes events from a second CSV, and the landmarks it finds go to the IndicatorManager.
 * Edges and nodes get their environment by sampling a colour texture at their position and
 * matching the nearest registered colour.
 */
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

[ExecuteInEditMode]
[ES3NonSerializable]
public class GridNodeMaker : SerializedMonoBehaviour
{
    [Header("Grid Setting")]
    [SerializeField] private float xOffset;
    /// <summary>
    /// Vertical spacing; each row sits this far below the one before it.
    /// </summary>
    [SerializeField] private float yOffset;
    /// <summary>
    /// Number of rows CreateNodeList makes; the row index is the first part of each node name.
    /// </summary>
    [SerializeField] private int x;
    /// <summary>
    /// Number of nodes per row; the column index is the second part of each node name.
    /// </summary>
    [SerializeField] private int y;
    [SerializeField] private GameObject edgePrefab;
    [SerializeField] private GameObject nodePrefab;

    [SerializeField] private Sprite edgeSprite;
    [SerializeField] private Sprite nodeSprite;

    /// <summary>
    /// Sorting layer shared by the node Circles and the collider renderers added in
    /// SetNodeCanClick.
    /// </summary>
    [SerializeField] private string sortingLayerName = "ExploreMask";
    [SerializeField] private int sortingOrder = 4;

    /// <summary>
    /// Landmark Circles are drawn at this order, above the normal node order of 4.
    /// </summary>
    [SerializeField] private int sortingOrder_landMark = 11;
    
    /// <summary>
    /// Result of the latest shortest-path search, replaced for each CSV pair.
    /// </summary>
    private PathInformation pathInformation;
    
    /// <summary>
    /// Maps a texture colour to an Environment. InitEnvironmentDictionaries fills it, and the first
    /// SOEnvironment registered for a colour keeps it.
    /// </summary>
    private Dictionary<Color, Environment> edgeAreaColorDict = new Dictionary<Color, Environment>();
    
    /// <summary>
    /// Colour map sampled at edge and node positions to choose their environment.
    /// </summary>
    [SerializeField] SpriteRenderer edgeAreaSetterTexture;
    
    public int X {
        get { return x; }
        set { x = value; }
    }

    public int Y {
        get { return y; }
        set { y = value; }
    }
    
    [Header("Hierarchy")]
    public Transform EdgesParentObject;
    public Transform NodesParentObject;

    private Transform trainTransform;
    
    private GUIExploreMap guiExploreMap;

    private GridController gridController;

    [Header("Event")] 
    List<ExploreNode> active_nodes = new();
    /// <summary>
    /// Nodes named in rows 1 and later of EventNodeList.
    /// </summary>
    public List<ExploreNode> middle_nodes = new();
    SOEventData normalNodeEvent;
    List<SOEventData> middleNodeEvent = new();
    /// <summary>
    /// Landmarks in CSV column order; IndicatorManager builds its indicators in this same order.
    /// </summary>
    public List<ExploreNode> landMark_nodes = new();
    List<SOEventData> landMark_soEvents = new();
    /// <summary>
    /// The landmark in column 8 of the first EventNodeList row.
    /// </summary>
    public  ExploreNode endingNode;
    /// <summary>
    /// Order matters. The colour dictionary must exist before DrawEdgesFromCSV sets environments,
    /// SetNodeEvent needs active_nodes filled by that pass, and landMark_nodes is complete only
    /// after SetNodeEvent. trainTransform is set first because SetNodeCanClick reads its fog-of-war
    /// radius.
    /// </summary>
    public void Init(GUIExploreMap guiExploreMap, GridController gridController, Transform trainTransform, IndicatorManager indicatorManager)
    {
        this.trainTransform = trainTransform;
        this.guiExploreMap = guiExploreMap;
        this.gridController = gridController;
        
        // Sprites from GUIExploreMap replace the inspector values before any node or edge uses
        // them.
        nodeSprite = guiExploreMap.nodeIconUnvisitedSprite;
        edgeSprite = guiExploreMap.edgeSprite;
        
        // Both children must exist, because every later name lookup goes through them.
        EdgesParentObject = transform.Find("@Edges");
        NodesParentObject = transform.Find("@Nodes");
        InitEnvironmentDictionaries();
        DrawEdgesFromCSV();
        SetNodeEvent();
        indicatorManager.SetLandmarkList(landMark_nodes);
    }
    public void CreateNodeList()
    {
        EdgesParentObject = transform.Find("@Edges");
        NodesParentObject = transform.Find("@Nodes");
        
        Vector2 nodePosition = NodesParentObject.transform.position;
        
        for (int i = 0; i < x; i++)
        {
            for (int j = 0; j < y; j++)
            {
                if (i % 2 > 0)
                {
                    print("hello");
                }

                // Example: with xOffset 2 and yOffset 1.5, node 1_3 sits at the parent position
                // plus (3*2 + 1, -1.5), that is (7, -1.5).
                GameObject nodeInstance = Instantiate(nodePrefab, nodePosition + Vector2.right * (j * xOffset + (xOffset / 2 * (i % 2))) + Vector2.down * (i * yOffset), Quaternion.identity,
                    NodesParentObject);
                // This row_column name is the key used by CreateEdge and by both CSV loaders.
                nodeInstance.name = i.ToString() + "_" + j.ToString();
                var SpriteRenderer = nodeInstance.transform.Find("Circle").GetComponent<SpriteRenderer>();
                SpriteRenderer.sortingLayerName = sortingLayerName;
                SpriteRenderer.sortingOrder = sortingOrder;
                nodeInstance.GetComponent<ExploreNode>().InitExploreNode();
            }
        }
    }

    public void DeleteNodeList()
    {
        // From the last child back, since each DestroyImmediate shifts the later children down.
        for (int i = NodesParentObject.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(NodesParentObject.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Each link is made only where its +1 name exists, so the last row and column keep their own
    /// links. The diagonal link alternates with the parity of the first index to fit the staggered rows.
    /// </summary>
    public void CreateEdgeList()
    {
        // The outer index becomes the second name part and the inner index the first part,
        // matching the row_column names from CreateNodeList.
        for (int i = 0; i < y; i++)
        {
            for (int j = 0; j < x; j++)
            {
                if (j < x - 1) CreateEdge(j, i, j + 1, i);
                if (i < y - 1)
                {
                    CreateEdge(j, i, j, i + 1);
                    // Example: for j=0 and i=2 this links 0_2–1_2, 0_2–0_3 and, because j is even,
                    // 1_2–0_3; for j=1 the third link is 1_2–2_3 instead.
                    if (j < x - 1 && j % 2 == 0) CreateEdge(j + 1, i, j, i + 1);
                    else if (j < x - 1) CreateEdge(j, i, j + 1, i + 1);
                }
            }
        }
    }

    public void CreateEdge(int A1, int A2, int B1, int B2)
    {
        // GridController is fetched from this GameObject and its Init runs on every call, not from
        // the reference passed to Init.
        gridController = GetComponent<GridController>();
        gridController.Init();
        string nodeAPosition = A1.ToString() + "_" + A2.ToString();
        string nodeBPosition = B1.ToString() + "_" + B2.ToString();
        
        // Both names must exist under @Nodes, or Find returns null before GetComponent.
        ExploreNode nodeA = NodesParentObject.Find(nodeAPosition).GetComponent<ExploreNode>();
        ExploreNode nodeB = NodesParentObject.Find(nodeBPosition).GetComponent<ExploreNode>();
            
        ExploreEdge exploreEdgeInstance = Instantiate(edgePrefab, EdgesParentObject).GetComponent<ExploreEdge>().InitExploreEdge(nodeA, nodeB);
        exploreEdgeInstance.name = nodeA.nodeName + "_" + nodeB.nodeName;
        // The edge is registered in allEdges and in both nodes' connectedEdges, so it can be
        // reached from either end.
        gridController.allEdges.Add(exploreEdgeInstance);
        nodeA.connectedEdges.Add(exploreEdgeInstance);
        nodeB.connectedEdges.Add(exploreEdgeInstance);
    }
    public void DrawEdgesFromCSV()
    {
        var reader = Resources.Load("CSV/ExploreMap") as TextAsset;
        
        string[] lines = reader.text.Split('\n', System.StringSplitOptions.RemoveEmptyEntries);

        for (int i = 1; i < lines.Length; i++)
        {
            // Drops the last character of every line, which removes the \r left by splitting CRLF
            // text on \n. Every line therefore needs one trailing character, for example
            // "3,4,5,6\r" gives nodes 3_4 and 5_6.
            string[] values = lines[i].Substring(0, lines[i].Length - 1).Split(',');

            string leftNodeNameString = values[0] + "_" + values[1];
            string rightNodeNameString = values[2] + "_" + values[3];
            
            GUIExploreNode leftNode = NodesParentObject.Find(leftNodeNameString).GetComponent<GUIExploreNode>();
            GUIExploreNode rightNode = NodesParentObject.Find(rightNodeNameString).GetComponent<GUIExploreNode>();

            if (!leftNode.canClick) SetNodeCanClick(leftNode);
            if (!rightNode.canClick) SetNodeCanClick(rightNode);
            
            // Links are added on both sides, so a pair listed twice is added twice.
            leftNode.Data.connectedNodes.Add(rightNode.Data);
            rightNode.Data.connectedNodes.Add(leftNode.Data);
            
            DrawEdge(leftNode.GetComponent<ExploreNode>(), rightNode.GetComponent<ExploreNode>());
        }

        // After all pairs are drawn, every edge in allEdges that is not null is marked
        // initialised, whether it was linked or not.
        foreach (ExploreEdge edge in gridController.allEdges)
        {
            if (edge != null)
                edge.isInit = true;
        }

    }

    /// <summary>
    /// Links every edge on the shortest path between the two nodes. An edge already linked by an
    /// earlier pair is skipped, so shared stretches are set up once.
    /// </summary>
    private void DrawEdge(ExploreNode _nodeFrom, ExploreNode _nodeTo)
    {
        pathInformation = FindExplorePath.FindShortestPath(_nodeFrom, _nodeTo, null);
        foreach (ExploreEdge edge in pathInformation.edgePath)
        {
            if (!edge.isLinked)
            {
                var edgeData = edge.GetComponent<GUIExploreEdge>();
                edgeData.trainTransform = this.trainTransform;
                // The edge takes its range from the fog-of-war radius on the train.
                edgeData.range = trainTransform.GetComponent<ExploreTrainFOW>().fogOfWar.radius;
                edge.isLinked = true;
                edge.GetComponent<SpriteRenderer>().sprite = edgeSprite;
                // An edge turned exactly 180 degrees gets the longer 8.1-unit sprite and others
                // get 6.8; the new collider copies whichever size was chosen.
                edge.GetComponent<SpriteRenderer>().size = (edge.transform.rotation.eulerAngles.z == 180)? new Vector2(8.1f, 0.28f) : new Vector2(6.8f, 0.28f);
                BoxCollider2D collider2D = edge.gameObject.AddComponent<BoxCollider2D>();
                collider2D.size = edge.GetComponent<SpriteRenderer>().size;
                EdgeEnvironmentSetter(edge);
            }
        }
    }
    /*========Setup of environment========*/
    private void EdgeEnvironmentSetter(ExploreEdge edge)
    {
        // An exact colour match wins; otherwise the nearest registered colour is looked up. With
        // an empty dictionary, matchedEnvironment stays at its default.
        Color areaColor = GetColorFromSpriteAtObjectPosition(edgeAreaSetterTexture, edge.transform.position);
        Environment matchedEnvironment;
        
        if (!edgeAreaColorDict.TryGetValue(areaColor, out matchedEnvironment))
        {
            Color closestColor = FindClosestColor(areaColor);
            edgeAreaColorDict.TryGetValue(closestColor, out matchedEnvironment);
        }
        
        edge.environment = matchedEnvironment;
    }
    
    /// <summary>
    /// Same colour lookup as for edges, and also copies the environment's names into the node
    /// titles; SetNodeEvent may later add to or replace those titles.
    /// </summary>
    private void NodeEnvironmentSetter(ExploreNode node)
    {
        Color areaColor = GetColorFromSpriteAtObjectPosition(edgeAreaSetterTexture, node.transform.position);
        Environment matchedEnvironment;
        SOEnvironment soEnvironment;

        if (!edgeAreaColorDict.TryGetValue(areaColor, out matchedEnvironment))
        {
            Color closestColor = FindClosestColor(areaColor);
            edgeAreaColorDict.TryGetValue(closestColor, out matchedEnvironment);
        }

        soEnvironment =
            Singleton<ExploreManager>.Instance.exploreEnvironment.environmentData.GetSOEnvironmentData(matchedEnvironment);
        node.nodeTitle = soEnvironment.environmentName;
        node.nodeTitle_eng = soEnvironment.environmentName_eng;
        node.environment = matchedEnvironment;
    }
    
    /// <summary>
    /// Shows the node's Circle at map node size and records that scale as originSize. It sets the
    /// storm sprite, environment and title, then adds a child named Collider with a 2x2 box and an
    /// empty SpriteRenderer on the node sorting layer.
    /// </summary>
    private void SetNodeCanClick(GUIExploreNode _node)
    {
        _node.canClick = true;
        _node.trainTransform = this.trainTransform;
        _node.range = trainTransform.GetComponent<ExploreTrainFOW>().fogOfWar.radius;
        Transform child = _node.transform.Find("Circle");
        SpriteRenderer spriteRenderer = child.GetComponent<SpriteRenderer>();
        _node.transform.Find("Circle/StormEffect").GetComponent<SpriteRenderer>().sprite =
            guiExploreMap.StormEffectSprite;
        child.localScale = guiExploreMap.nodeSize;
        spriteRenderer.enabled = true;
        spriteRenderer.sprite = nodeSprite;
        // Read after the scale is set, so originSize holds the map node size.
        _node.originSize = child.localScale;
        NodeEnvironmentSetter(_node.Data);
        
        GameObject collider = new GameObject();
        collider.name = "Collider";
        collider.transform.parent = _node.transform;
        collider.transform.localPosition = Vector3.zero;
        BoxCollider2D box = collider.AddComponent<BoxCollider2D>();
        box.size = new Vector2(2, 2);
        SpriteRenderer colliderSpriteRenderer = collider.AddComponent<SpriteRenderer>();
        colliderSpriteRenderer.sortingLayerName = sortingLayerName;
        colliderSpriteRenderer.sortingOrder = sortingOrder;
        active_nodes.Add(_node.Data);
    }
    #region NodeEvent
    /// <summary>
    /// Every clickable node first gets the normal event. Then each row of EventNodeList overrides
    /// the nodes it names: row 0 lists landmarks and row k lists middle nodes that take
    /// middleNodeEvent[k - 1]. Column 0 is skipped and empty cells are ignored.
    /// </summary>
    private void SetNodeEvent()
    {
        SONodeData soNodeData = Resources.Load<SONodeData>("ScriptableObjects/Explore/NodeData");
        normalNodeEvent = soNodeData.normalNodeEvent;
        middleNodeEvent = soNodeData.middleNodeEvent;
        landMark_soEvents = soNodeData.landMarkEvent;

        for (int i = 0; i < active_nodes.Count; i++)
        {
            active_nodes[i].eventList.Clear();
            active_nodes[i].eventList.Add(normalNodeEvent.Clone());
        }
        
        var read_node = Resources.Load("CSV/EventNodeList") as TextAsset;
        string[] event_node_lines = read_node.text.Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
        
        for (int i = 0; i < event_node_lines.Length; i++)
        {
            // Drops the trailing character as in DrawEdgesFromCSV, but this file has no header
            // row.
            string[] node_values = event_node_lines[i].Substring(0, event_node_lines[i].Length - 1).Split(',');
            for (int j = 1; j < node_values.Length; j++)
            {
                if (node_values[j] == "") continue;
                ExploreNode node = NodesParentObject.Find(node_values[j]).GetComponent<ExploreNode>();
                Transform child = node.transform.Find("Circle");
                SpriteRenderer spriteRenderer = child.GetComponent<SpriteRenderer>();
                
                SOEventData eventTmp;
                switch (i)
                {
                    case 0:
                        // Column j takes landMark_soEvents[j - 1]; for example column 3 takes
                        // entry 2.
                        eventTmp = landMark_soEvents[j - 1];
                        node.isLandMark = true;
                        child.localScale = guiExploreMap.landMarkSize;
                        spriteRenderer.sortingOrder = sortingOrder_landMark;
                        node.nodeTitle = "랜드마크";
                        node.nodeTitle_eng = "Landmark";
                        landMark_nodes.Add(node);
                        // Set here as well because column 8 continues before the shared originSize
                        // line below.
                        node.GetComponentInChildren<GUIExploreNode>().originSize = child.localScale;
                        // Column 8 becomes the ending node with the end icon. continue skips the
                        // event assignment, so it keeps whatever event list it already had.
                        if (j == 8)
                        {
                            node.nodeTitle = "새로운 시작";
                            node.nodeTitle_eng = "New Beginning";
                            endingNode = node;
                            child.GetComponent<SpriteRenderer>().sprite = soNodeData.endNodeIcon;
                            continue;
                        }
                        eventTmp = landMark_soEvents[j - 1];
                        spriteRenderer.sprite = eventTmp.icon_sprite;
                        if (j == 7)
                        {
                            node.nodeTitle = "약속의 땅";
                            node.nodeTitle_eng = "Promised Land";
                        }
                        break;
                    default:
                        // Appends the suffix to the title set earlier, which comes from the
                        // environment if the node was made clickable.
                        eventTmp = middleNodeEvent[i - 1];
                        child.localScale = guiExploreMap.middleNodeSize;
                        node.nodeTitle = node.nodeTitle + "(소도시)";
                        node.nodeTitle_eng = node.nodeTitle_eng + "(Small Town)";
                        middle_nodes.Add(node);
                        break;
                }
                node.GetComponentInChildren<GUIExploreNode>().originSize = child.localScale;
                node.eventList.Clear();
                node.eventList.Add(eventTmp.Clone());
            }
        }
    }
    #endregion
    
    /*========helper functions========*/
    private Color GetColorFromSpriteAtObjectPosition(SpriteRenderer spriteRenderer, Vector3 worldPosition)
    {
        // Pixels are counted from the rect centre, so this mapping fits a centred pivot. Example:
        // at 100 ppu with a 256-wide rect, local x 0.5 gives pixel 178, past the rect's own offset
        // in an atlas; the last pixel is rect max - 1. GetPixel needs a readable texture.
        if (spriteRenderer.bounds.Contains(worldPosition))
        {
            Vector2 localPosition = spriteRenderer.transform.InverseTransformPoint(worldPosition);
 
            Rect rect = spriteRenderer.sprite.textureRect;
            float pixelsPerUnit = spriteRenderer.sprite.pixelsPerUnit;
 
            int pixelPosX = Mathf.FloorToInt(rect.x + localPosition.x * pixelsPerUnit + rect.width * 0.5f);
            int pixelPosY = Mathf.FloorToInt(rect.y + localPosition.y * pixelsPerUnit + rect.height * 0.5f);
 
            pixelPosX = Mathf.Clamp(pixelPosX, (int)rect.xMin, (int)rect.xMax - 1);
            pixelPosY = Mathf.Clamp(pixelPosY, (int)rect.yMin, (int)rect.yMax - 1);
 
            return spriteRenderer.sprite.texture.GetPixel(pixelPosX, pixelPosY);
        }
        else
        {
            // Outside the renderer's bounds this returns Color.clear, which the setters then match
            // to the nearest registered colour by RGB.
            return Color.clear;
        }
    }

    /// <summary>
    /// Loads every SOEnvironment under the folder. On a duplicate colour the first one stays and a
    /// warning is logged.
    /// </summary>
    private void InitEnvironmentDictionaries()
    {
        var environmentList = Resources.LoadAll<SOEnvironment>("ScriptableObjects/Environment");
        foreach (var environment in environmentList)
        {
            if (!edgeAreaColorDict.ContainsKey(environment.colorAreaTextureSetter))
            {
                edgeAreaColorDict.Add(environment.colorAreaTextureSetter, environment.environment);
            }
            else
            {
                Debug.LogWarning("Duplicate color found: " + environment.colorAreaTextureSetter);
            }
        }
    }

    /// <summary>
    /// Euclidean distance over RGB with alpha ignored; black against white gives sqrt(3), about
    /// 1.732.
    /// </summary>
    private float ColorDistance(Color c1, Color c2)
    {
        float rDiff = c1.r - c2.r;
        float gDiff = c1.g - c2.g;
        float bDiff = c1.b - c2.b;

        return Mathf.Sqrt(rDiff * rDiff + gDiff * gDiff + bDiff * bDiff);
    }
    
    /// <summary>
    /// Uses a strict less-than, so on a tie the colour met first wins. An empty dictionary returns
    /// black.
    /// </summary>
    private Color FindClosestColor(Color targetColor)
    {
        Color closestColor = Color.black;
        float closestDistance = float.MaxValue;

        foreach (var kvp in edgeAreaColorDict)
        {
            Color color = kvp.Key;
            float distance = ColorDistance(targetColor, color);
            if (distance < closestDistance)
            {
                closestDistance = distance;
                closestColor = color;
            }
        }
        return closestColor;
    }
}
