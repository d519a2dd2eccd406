/*
 * Drives the explore-map camera. CameraTransition zooms the train camera out, releases any drag
 * and passes control to the explore virtual camera. CameraUpdate runs each frame: it pans a follow
 * offset from look and direction input, then eases the transposer offset and the orthographic size
 * toward their targets. isUpdate blocks zoom input and size writes until the canvas callback runs.
 * Unscaled time keeps the camera moving while the game is paused.
 */
using Cinemachine;
using DG.Tweening;
using UnityEngine;

public class IExploreView : ICameraView
{
    private CameraController camera;
    private PlayerController player;
    private CinemachineTransposer transposer;
    private Vector3 followOffset;
    private float followOrthoSize;
    /// <summary>
    /// Index into both exploreCameraZoomSteps and exploreCameraSpeed, clamped to the zoom step
    /// list's range.
    /// </summary>
    public int currentZoomStep { get; private set; }
    /// <summary>
    /// Set from the start of CameraTransition until EnableCamera runs; while set, the tween owns
    /// the lens size.
    /// </summary>
    private bool isUpdate = false;
    private SOCameraSettings cameraSettings;

    public float FollowOrthoSize
    {
        get => followOrthoSize;
        set => followOrthoSize = value;
    }

    public Vector3 FollowOffset
    {
        get => followOffset;
        set => followOffset = value;
    }

    public IExploreView(CameraController controller, PlayerController playerController, SOCameraSettings cameraSettings)
    {
        camera = controller;
        player = playerController;
        transposer = camera.exploreVirtualCam.GetCinemachineComponent<CinemachineTransposer>();
        this.cameraSettings = cameraSettings;
    }
    public void CameraInit()
    {
    }

    public void CameraTransition()
    {
        isUpdate = true;
        float from = camera.trainVirtualCam.m_Lens.OrthographicSize;
        // The train lens zooms out to four times its size (e.g. 5 to 20) over half the canvas
        // transition time.
        float to = from * 4;
        void EnableCamera()
        {
            camera.exploreVirtualCam.Priority = 11;
            isUpdate = false;
        }
        FollowOrthoSize = cameraSettings.exploreCameraZoomSteps[0];

        Singleton<AudioManager>.Instance.EnterExploreMap();
        // The callback raises the explore camera's priority to 11 and clears isUpdate.
        camera.canvasController.TurnCanvasOff(EnableCamera, camera);
        DOTween.Sequence().SetUpdate(true).Join(DOVirtual.Float(from, to, Singleton<MainCanvasController>.Instance.transitionTime / 2, (value) =>
        {
            camera.trainVirtualCam.m_Lens.OrthographicSize = value;
            camera.overlayCamera.orthographicSize = value;
        }).SetEase(Ease.InQuart));
        
        var player = Singleton<PlayerController>.Instance;

        // Any train car or card still held is released through its mouse callbacks before the map
        // opens.
        if (player.selectedTrainCar != null)
        {
            player.selectedTrainCar.mouseAction.onMouseUpLeft.Invoke(null);
            player.selectedTrainCar.mouseAction.onEndDragLeft.Invoke(null);
            player.selectedTrainCar = null;
        }

        if (player.selectedCard != null)
        {
            player.selectedCard.EnterInventory(player.dragObject.transform.position);
            player.selectedCard.cardInfo.mouseAction.onMouseUpLeft.Invoke(null);
            player.selectedCard.cardInfo.mouseAction.onEndDragLeft.Invoke(null);
            player.selectedCard = null;
        }
        player.dragObject.TurnOffDragObject();
    }

    public void CameraUpdate()
    {
        // With the View button held, the offset moves against the look delta, so the map follows
        // the pointer like a grab-and-drag.
        if(InputData.IsButtonOn(player.input.buttons, InputData.eButtons.View))
        {
            followOffset.x -= player.input.look.x * camera.cameraUserSpeed * cameraSettings.exploreCameraSpeed[currentZoomStep] * Time.unscaledDeltaTime;
            followOffset.y -= player.input.look.y * camera.cameraUserSpeed * cameraSettings.exploreCameraSpeed[currentZoomStep] * Time.unscaledDeltaTime;
        }

        // Vertical keyboard pan reads direction.z.
        followOffset.x += player.input.direction.x * camera.cameraUserSpeed * cameraSettings.exploreCameraSpeed[currentZoomStep] * cameraSettings.keyboardMovementMult * Time.unscaledDeltaTime;
        followOffset.y += player.input.direction.z * camera.cameraUserSpeed * cameraSettings.exploreCameraSpeed[currentZoomStep] * cameraSettings.keyboardMovementMult * Time.unscaledDeltaTime;

        if (Singleton<ExploreManager>.Instance.exploreTrainFOW != null)
        {
            ClampCameraUpdate();
        }

        followOffset.z = cameraSettings.cameraZoffset;
        // A factor of 10 × deltaTime closes about a sixth of the gap per frame at 60 fps.
        transposer.m_FollowOffset = Vector3.Lerp(transposer.m_FollowOffset, followOffset, 10f * Time.unscaledDeltaTime);

        float finalOrthoSize = Mathf.Lerp(camera.exploreVirtualCam.m_Lens.OrthographicSize, FollowOrthoSize, 10f * Time.unscaledDeltaTime);

        if (!isUpdate)
        {
            camera.exploreVirtualCam.m_Lens.OrthographicSize = finalOrthoSize;
            camera.overlayCamera.orthographicSize = finalOrthoSize;
        }
    }

    /// <summary>
    /// Widens the furthest extents the fog-of-war train has reached, then limits the offset to
    /// those extents relative to the train icon, padded by the settings. E.g. furthestMinX -10,
    /// icon at 0, min offset -5: x cannot go below -15.
    /// </summary>
    public void ClampCameraUpdate()
    {
        ExploreTrainFOW fowTrain = Singleton<ExploreManager>.Instance.exploreTrainFOW;
        Transform fowTrainTransform = fowTrain.transform;
        Vector2 originPosition = fowTrain.originPosition;
        Vector2 trainIconPos = camera.trainIconTransform.position;

        fowTrain.furthestMaxX = Mathf.Max(fowTrain.furthestMaxX, fowTrainTransform.position.x);
        fowTrain.furthestMaxY = Mathf.Max(fowTrain.furthestMaxY, fowTrainTransform.position.y);
        fowTrain.furthestMinX = Mathf.Min(fowTrain.furthestMinX, fowTrainTransform.position.x);
        fowTrain.furthestMinY = Mathf.Min(fowTrain.furthestMinY, fowTrainTransform.position.y);
        followOffset.x = Mathf.Clamp(followOffset.x, cameraSettings.exploreCameraMinOffset + (fowTrain.furthestMinX - trainIconPos.x), cameraSettings.exploreCameraMaxOffset + (fowTrain.furthestMaxX - trainIconPos.x));
        followOffset.y = Mathf.Clamp(followOffset.y, cameraSettings.exploreCameraMinOffset + (fowTrain.furthestMinY - trainIconPos.y), cameraSettings.exploreCameraMaxOffset + (fowTrain.furthestMaxY - trainIconPos.y));
    }

    public void CameraZoomInOutWithStep()
    {
        if (!isUpdate && !Singleton<MainCanvasController>.Instance.IsMoving)
        {
            float changeValue = player.input.scrollWheel.y;

            if (changeValue == 0)
                return;


            // Positive scroll lowers the step; negative scroll raises it.
            int sign = changeValue > 0 ? -1 : 1;

            // Scrolling in at step 0 returns to the train view; the step then clamps back to 0.
            if(currentZoomStep <= 0 && sign < 0)
            {
                currentZoomStep = 0;
                camera.ExploreViewToTrainView();
            }
            currentZoomStep += sign;
            currentZoomStep = Mathf.Clamp(currentZoomStep, 0, cameraSettings.exploreCameraZoomSteps.Count - 1);
            FollowOrthoSize = cameraSettings.exploreCameraZoomSteps[currentZoomStep];
        }
    }
}
