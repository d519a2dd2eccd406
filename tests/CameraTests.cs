/*
 * Plays scripted keyboard and wheel input through a main run and checks the Cinemachine cameras at
 * each stage. D pans the train view and the wheel zooms it out, and further zooming hands over to
 * the explore camera while the canvas slides away. The explore view then pans until it meets the
 * fog's limits, and the map toggle brings the train view back.
 */
using Cinemachine;
using UnityEngine;
using Xunit;

public class CameraTests : MainRunTest
{
    /// <summary>
    /// Inside this class, Camera means the CameraController on Main Camera, not the
    /// UnityEngine.Camera type.
    /// </summary>
    static CameraController Camera => Get<CameraController>("Main Camera");
    static Vector3 Offset(string cam) => Get<CinemachineTransposer>(cam).m_FollowOffset;
    static float Size(string cam) => Get<CinemachineVirtualCamera>(cam).m_Lens.OrthographicSize;

    [Fact]
    public void TheTrainViewPansAndZoomsOutIntoTheMapWhichPansZoomsAndClampsAndTurnsBack()
    {
        StartRun();
        Run("hold D\nwait 1\nrelease D\nwait 0.5");
        Assert.Equal(10f, Offset("TrainVirtualCam").x, 0.1f);
        Run("scroll -1\nwait 1");
        Assert.Equal(8f, Size("TrainVirtualCam"), 0.1f);
        Assert.Equal(1f, Offset("TrainVirtualCam").y, 0.1f);
        // Two more steps out start the switch to the map; the check 0.3 s after the last one
        // catches the canvas still sliding, and 1.5 s later it has settled.
        Run("scroll -1\nwait 1\nscroll -1\nwait 0.3");
        Assert.True(MainCanvasController.Instance.IsMoving);
        Run("wait 1.5");
        Assert.True(Camera.isExploreMod);
        Assert.False(MainCanvasController.Instance.IsMoving);
        Assert.Equal(11, Get<CinemachineVirtualCamera>("ExploreVirtualCam").Priority);
        Assert.Equal(-Screen.height, ((RectTransform)At("Canvas/UnderPanel").transform).anchoredPosition.y);
        Assert.True(At("Canvas/ObjectiveIndicatorSystem").activeSelf);
        Run("scroll -1\nwait 1\nhold A\nhold W\nwait 5\nrelease A\nrelease W\nwait 1");
        Assert.Equal(30f, Size("ExploreVirtualCam"), 0.1f);
        var fow = ExploreManager.Instance.exploreTrainFOW;
        Vector3 icon = Camera.trainIconTransform.position;
        // Five seconds of A and W drive the offset into its clamp: 10 units past the fog's
        // furthest min X and max Y, measured from the train icon.
        Assert.Equal(-10f + fow.furthestMinX - icon.x, Offset("ExploreVirtualCam").x, 0.2f);
        Assert.Equal(10f + fow.furthestMaxY - icon.y, Offset("ExploreVirtualCam").y, 0.2f);
        Run("click Canvas/RightPanel/MapToggle\nwait 2");
        Assert.False(Camera.isExploreMod);
        Assert.Equal(9, Get<CinemachineVirtualCamera>("ExploreVirtualCam").Priority);
        Assert.Equal(0f, ((RectTransform)At("Canvas/UnderPanel").transform).anchoredPosition.y);
        Assert.False(At("Canvas/ObjectiveIndicatorSystem").activeSelf);
        Assert.Equal(12f, Size("TrainVirtualCam"), 0.1f);
    }
}
