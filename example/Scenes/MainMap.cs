using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The map half of the Main scene: the explore grid, the map's train icon, fog, storm, regions and
// the map's panels. Main() calls it after its own half (see scenes-notes).
public static partial class Scenes
{
    // Grid: Rows x Columns nodes named "row_col", odd rows shifted by half a column (GridNodeMaker);
    // every link is about 6 units, 20 seconds at the starting speed.
    const int MapRows = 16, MapColumns = 8;
    const float NodeSpacingX = 6f, NodeSpacingY = 5.2f;
    // The area colour texture: one pixel a world unit, centred on the map.
    const int AreaWidth = 60, AreaHeight = 90;
    static readonly Vector3 MapCentre = new Vector3(22f, -39f, 0f);
    // Fog texture: 128 pixels over 102.4 world units; the train clears and discovers 13.5 units around it.
    const int FogPixels = 128;
    const float FogScale = 80f;
    const float FogRadius = 0.9f, FogUpdateInterval = 2f;
    // Storm: the first column freezes after StormFirstDelay seconds, the next ones after each delay;
    // happiness drained a second on a storm route, by five-day bracket.
    const float StormFirstDelay = 90f;
    static readonly float[] StormDelays = { 90f, 90f, 90f, 90f, 90f, 90f, 90f, 90f };
    static readonly int[] StormHappinessDrain = { 1, 1, 2, 2, 3 };
    const float ArrivalAlarmSeconds = 10f;
    static readonly Vector3 NodeSize = Vector3.one, TownSize = Vector3.one * 1.3f, LandmarkSize = Vector3.one * 2f;

    public static ExploreManager MainMap()
    {
        var prefabs = Engine.FindByPath("Prefabs") ?? Build.Obj("Prefabs");
        prefabs.SetActive(false);

        var manager = Build.Obj("ExploreManager", (Transform)null, typeof(ExploreManager)).GetComponent<ExploreManager>();

        // The map's train icon: the head moves, the cars follow it (SnakeMovement/MarkerManager).
        var trainIcon = Build.Obj("TrainIcon", (Transform)null, typeof(ExploreMapTrainMovement), typeof(ExplorePathTime), typeof(SnakeMovement));
        var head = Build.Obj("Head", trainIcon, typeof(MarkerManager), typeof(ExploreTrainFOW));
        Build.Obj("Car", trainIcon, typeof(MarkerManager));
        Build.Obj("Tail", trainIcon);
        Build.Obj("Mask", head);
        var secondaryFog = Build.Obj("SecondaryFog", head);

        var lines = Build.Obj("PathLines");
        var pathLine = Build.Obj("PathLine", lines, typeof(LineRenderer), typeof(LineUpdate)).GetComponent<LineUpdate>();
        var hoverLine = Build.Obj("HoverLine", lines, typeof(LineRenderer), typeof(LineUpdate)).GetComponent<LineUpdate>();
        Build.Set(pathLine, "train", head.transform);
        Build.Set(hoverLine, "train", head.transform);
        var movement = trainIcon.GetComponent<ExploreMapTrainMovement>();
        Build.Set(movement, "pathLine", pathLine);
        Build.Set(movement, "pathHoverLine", hoverLine);

        // Fog of war over the whole map.
        var fogObject = Build.Obj("FogOfWar", (Transform)null, typeof(SpriteMask), typeof(FogOfWar));
        fogObject.transform.position = MapCentre;
        fogObject.transform.localScale = new Vector3(FogScale, FogScale, 1f);
        var fog = fogObject.GetComponent<FogOfWar>();
        fog.fogOfWarTexture = new Texture2D(FogPixels, FogPixels);
        fog.spriteMask = fogObject.GetComponent<SpriteMask>();
        fog.radius = FogRadius;
        fog.UpdateInterval = FogUpdateInterval;
        fog.fogMaterial = new Material();
        Build.Set(fog, "fogImagePrefab", Build.Obj("FogImage", prefabs, typeof(SpriteRenderer)));
        var trainFow = head.GetComponent<ExploreTrainFOW>();
        trainFow.fogOfWar = fog;
        trainFow.secondaryFogOfWar = secondaryFog.transform;

        // The storm front: its graphics start on column 0 and slide right column by column.
        var stormObject = Build.Obj("StormController", (Transform)null, typeof(StormController));
        stormObject.transform.position = new Vector3(0f, MapCentre.y, 0f);
        var stormGraphics = Build.Obj("Graphics", stormObject);
        var storm = stormObject.GetComponent<StormController>();
        Build.Set(storm, "stormTime", StormFirstDelay);
        Build.Set(storm, "turnOffDelayOffset", new List<float>(StormDelays));
        storm.StormDecreaseValueList = new List<int>(StormHappinessDrain);

        // Landmark and storm indicators, on the main canvas.
        var indicatorSystem = Engine.FindByPath("Canvas/ObjectiveIndicatorSystem");
        var indicators = indicatorSystem.AddComponent<IndicatorManager>();
        var indicator = Build.Obj("Indicator", prefabs, typeof(RectTransform), typeof(CanvasGroup), typeof(IndicatorController)).GetComponent<IndicatorController>();
        indicator.image = Build.Obj("Icon", indicator.gameObject, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        indicator.arrowRectTransform = Build.Obj("Arrow", indicator.gameObject, typeof(RectTransform)).GetComponent<RectTransform>();
        Build.Set(indicators, "indicatorPrefab", indicator.gameObject);
        Build.Set(indicators, "trainLoc", head.transform);
        Build.Set(indicators, "fogOfWar", fog);
        Build.Set(indicators, "stormController", storm);
        indicators.stormTransform = stormGraphics.transform;

        var guiMap = Build.Obj("GUIExploreMap", (Transform)null, typeof(GUIExploreMap), typeof(ExploreMapReservation)).GetComponent<GUIExploreMap>();
        guiMap.nodeSize = NodeSize;
        guiMap.middleNodeSize = TownSize;
        guiMap.landMarkSize = LandmarkSize;
        Build.Obj("DestinationMark");

        // Hover popups, two levels under the map canvas (GUIExploreEdgePopup.Initialize).
        var mapCanvas = Build.Obj("MapCanvas", (Transform)null, typeof(RectTransform));
        var popups = Build.Obj("Popups", mapCanvas, typeof(RectTransform));
        var routePopup = Build.Obj("Route Popup", popups, typeof(RectTransform), typeof(GUIExploreEdgePopup)).GetComponent<GUIExploreEdgePopup>();
        Build.Set(routePopup, "routeNameText", Build.Text("RouteName", routePopup.gameObject));
        Build.Set(routePopup, "environmentText", Build.Text("Environment", routePopup.gameObject));
        Build.Set(routePopup, "arrivalTimeText", Build.Text("Distance", routePopup.gameObject));
        Build.Set(routePopup, "EnvironmentInfoText", Build.Text("EnvironmentInfo", routePopup.gameObject));
        var nodePopup = Build.Obj("Node Popup", popups, typeof(RectTransform), typeof(GUIExploreNodePopup)).GetComponent<GUIExploreNodePopup>();
        Build.Set(nodePopup, "nodeNameText", Build.Text("NodeName", nodePopup.gameObject));
        Build.Set(nodePopup, "arrivalTimeText", Build.Text("ArrivalTime", nodePopup.gameObject));

        // The explore panel on the main canvas: route, countdown, gauge and the map button.
        var panel = Build.Obj("ExplorePanel", Engine.FindByPath("Canvas/UpperPanel"), typeof(RectTransform), typeof(GUIExplorePanel)).GetComponent<GUIExplorePanel>();
        Build.Set(panel, "arrivalAlarmTime", ArrivalAlarmSeconds);
        var board = Build.Obj("StatusBoard", panel.gameObject, typeof(RectTransform));
        Build.Obj("Depart", board, typeof(RectTransform)).transform.localPosition = new Vector3(-100f, 0f, 0f);
        Build.Obj("Destin", board, typeof(RectTransform)).transform.localPosition = new Vector3(100f, 0f, 0f);
        Build.Obj("Railway", board, typeof(RectTransform));
        Build.Obj("Train", board, typeof(RectTransform));
        Build.Text("StartNode_TMP", board);
        Build.Text("NextNode_TMP", board);
        Build.Text("Time_TMP", board);
        var control = Build.Obj("ExploreTrainControl", panel.gameObject, typeof(RectTransform));
        Build.Obj("Explore_Btn", control, typeof(RectTransform), typeof(Image), typeof(GUIButton));

        // Regions: the train view's backgrounds, the storm background and the tunnel.
        var environment = Build.Obj("Environment", (Transform)null, typeof(ExploreEnvironment)).GetComponent<ExploreEnvironment>();
        var backgrounds = Build.Obj("Backgrounds", environment.gameObject, typeof(EnvironmentData));
        for (Environment e = 0; e < Environment.Max; e++) Build.Obj("Background_" + e, backgrounds).SetActive(false);
        var stormBackground = Build.Obj("Background_Storm", backgrounds);
        stormBackground.SetActive(false);
        var tunnel = Build.Obj("Tunnel", environment.gameObject, typeof(Animator), typeof(Tunnel)).GetComponent<Tunnel>();
        Build.Set(tunnel, "anim", tunnel.GetComponent<Animator>());
        tunnel.GetComponent<Animator>().AddClip("Enter", (0f, "TrainHorn"), (0.6f, "EnterTunnelCallByAnimation"), (1.8f, "ExitTunnelCallByAnimation"));
        environment.environmentData = backgrounds.GetComponent<EnvironmentData>();
        Build.Set(environment.environmentData, "tunnel", tunnel);
        Build.Set(environment.environmentData, "stormBackground", stormBackground.transform);
        var blizzard = Build.Obj("BlizzardController", (Transform)null, typeof(BlizzardController));
        Build.Set(blizzard.GetComponent<BlizzardController>(), "blizzard", Build.Obj("Blizzard", blizzard));

        // The grid and its templates; the area texture tells each edge and node its region.
        var grid = Build.Obj("GridController", (Transform)null, typeof(GridController), typeof(GridNodeMaker));
        Build.Obj("@Nodes", grid);
        Build.Obj("@Edges", grid);
        var area = Build.Obj("AreaSetter", grid, typeof(SpriteRenderer));
        area.transform.position = MapCentre;
        area.GetComponent<SpriteRenderer>().sprite = Sprite.Create(AreaTexture(), new Rect(0, 0, AreaWidth, AreaHeight), new Vector2(0.5f, 0.5f), 1f);
        var node = Build.Obj("Node", prefabs, typeof(ExploreNode), typeof(GUIExploreNode));
        var circle = Build.Obj("Circle", node, typeof(SpriteRenderer));
        circle.GetComponent<SpriteRenderer>().enabled = false;
        Build.Obj("StormEffect", circle, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().enabled = false;
        var edge = Build.Obj("Edge", prefabs, typeof(SpriteRenderer), typeof(ExploreEdge), typeof(GUIExploreEdge));
        var maker = grid.GetComponent<GridNodeMaker>();
        Build.Set(maker, "xOffset", NodeSpacingX);
        Build.Set(maker, "yOffset", NodeSpacingY);
        maker.X = MapRows;
        maker.Y = MapColumns;
        Build.Set(maker, "nodePrefab", node);
        Build.Set(maker, "edgePrefab", edge);
        Build.Set(maker, "edgeAreaSetterTexture", area.GetComponent<SpriteRenderer>());
        var gridController = grid.GetComponent<GridController>();
        gridController.trainIconTransform = head.transform;

        manager.gridController = gridController;
        manager.gridNodeMaker = maker;
        manager.exploreMapTrainMovement = movement;
        manager.explorePathTime = trainIcon.GetComponent<ExplorePathTime>();
        manager.exploreEnvironment = environment;
        manager.guiExplorePanel = panel;
        manager.guiExploreMap = guiMap;
        manager.exploreTrainFOW = trainFow;
        manager.indicatorManager = indicators;
        manager.stormController = storm;
        manager.fogOfwar = fog;

        // The editor's buttons: lay out the nodes, then the edges between neighbours. What the editor
        // prints meanwhile goes to its own console, not the game's.
        var console = System.Console.Out;
        System.Console.SetOut(System.IO.TextWriter.Null);
        maker.CreateNodeList();
        maker.CreateEdgeList();
        System.Console.SetOut(console);
        return manager;
    }

    // Regions by grid position (columns and rows): plain in the west, lake (south) and ruin (north),
    // then seabed, deep seabed and the polluted east.
    static Environment RegionAt(float x, float y)
    {
        float column = x / NodeSpacingX, row = -y / NodeSpacingY;
        return column < 2.8f ? Environment.plain
            : column < 4.2f ? (row > 12.3f ? Environment.lake : Environment.ruin)
            : column < 5.3f ? Environment.seabed
            : column < 5.8f ? Environment.seabed2
            : Environment.pollution;
    }

    // Each pixel takes its region's area colour from the environment assets.
    static Texture2D AreaTexture()
    {
        var colours = new Dictionary<Environment, Color>();
        foreach (var so in Resources.LoadAll<SOEnvironment>("ScriptableObjects/Environment")) colours[so.environment] = so.colorAreaTextureSetter;
        var texture = new Texture2D(AreaWidth, AreaHeight);
        for (int px = 0; px < AreaWidth; px++)
            for (int py = 0; py < AreaHeight; py++)
                texture.SetPixel(px, py, colours[RegionAt(MapCentre.x - AreaWidth / 2f + px + 0.5f, MapCentre.y - AreaHeight / 2f + py + 0.5f)]);
        texture.Apply();
        return texture;
    }
}
