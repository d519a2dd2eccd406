/*
 * Train-following camera state. It pans the train virtual camera's follow offset sideways from
 * player input, eases the offset and orthographic size toward their targets each frame, and
 * changes zoom in discrete steps from the scroll wheel. Zooming out past the last step asks the
 * controller to switch to the explore view, while CameraTransition handles the switch back from
 * explore. IsUpdate stays true during a transition and blocks zoom input, the per-frame size write
 * and the controller's view switching.
 */
using Cinemachine;
using DG.Tweening;
using System;
using UnityEngine;

public class ITrainView : ICameraView
{
    private CameraController camera;
    private PlayerController player;
    private CinemachineTransposer transposer;
    private Vector3 followOffset;
    private float followOrthoSize;
    private SOCameraSettings cameraSettings;
    public Action camTransitionAction;
    private bool isUpdate = false;

    public int currentZoomStep { get; private set; }

    public ITrainView(CameraController controller, PlayerController playerController, SOCameraSettings cameraSettings)
    {
        this.camera = controller;
        this.player = playerController;
        this.cameraSettings = cameraSettings;
    }

    public float FollowOrthoSize
    {
        get { return followOrthoSize; }
        set { followOrthoSize = value; }
    }

    public Vector3 FollowOffset
    {
        get { return followOffset; }
        set { followOffset = value; }
    }

    public bool IsUpdate
    {
        get { return isUpdate; }
        set { isUpdate = value; }
    }

    public void CameraInit()
    {
        transposer = camera.trainVirtualCam.GetCinemachineComponent<CinemachineTransposer>();
        // Captures the transposer's starting offset as the pan target, so CameraInit must run
        // before the first CameraUpdate.
        followOffset = transposer.m_FollowOffset;
        FollowOrthoSize = camera.trainVirtualCam.m_Lens.OrthographicSize;

    }

    public void CameraTransition()
    {
        float exploreOrthoSize = camera.exploreVirtualCam.m_Lens.OrthographicSize;
        // The explore lens shrinks to half its size, for example from 20 to 10, over two fifths of
        // the canvas transition time.
        float trainOrthoSize = exploreOrthoSize * 0.5f;
        isUpdate = true;

        Action cameraViewChangeAction = () => 
        { 
            // Runs when the canvas calls back: it lowers the explore camera's priority to 9 and
            // clears the flag, which re-enables zoom input and the per-frame size write.
            camera.exploreVirtualCam.Priority = 9;
            isUpdate = false;
        };
        FollowOrthoSize = cameraSettings.cameraZoomSteps[currentZoomStep];
        camera.canvasController.TurnCanvasOn(cameraViewChangeAction, camera);

        DOTween.Sequence().SetUpdate(true)
            .Join(DOVirtual.Float(exploreOrthoSize, trainOrthoSize, Singleton<MainCanvasController>.Instance.transitionTime / 2.5f, value =>
            {
                camera.exploreVirtualCam.m_Lens.OrthographicSize = value;
                camera.overlayCamera.orthographicSize = value;
            }).SetEase(Ease.InQuart));

        Singleton<AudioManager>.Instance.ExitExploreMap();
        camera.CameraAudioTransition(currentZoomStep);
    }

    public void CameraUpdate()
    {
        Mathf.Clamp(currentZoomStep, 0, cameraSettings.cameraZoomSteps.Count - 1);

        if (InputData.IsButtonOn(player.input.buttons, InputData.eButtons.View))
        {
            // Holding View pans against the look input, and the movement input pans along with it,
            // scaled by the keyboard multiplier; both use the current step's speed and unscaled
            // time.
            followOffset.x -= player.input.look.x * camera.cameraUserSpeed * cameraSettings.cameraSpeed[currentZoomStep] * Time.unscaledDeltaTime;
        }
        followOffset.x += player.input.direction.x * camera.cameraUserSpeed * cameraSettings.cameraSpeed[currentZoomStep] * cameraSettings.keyboardMovementMult * Time.unscaledDeltaTime;

        followOffset.x = Mathf.Clamp(followOffset.x, camera.cameraMinXOffset, camera.cameraMaxXOffset);

        // A factor of 10 times the frame time moves about 16% of the remaining gap per frame at
        // 0.016 s, so the camera catches up smoothly.
        transposer.m_FollowOffset = Vector3.Lerp(transposer.m_FollowOffset, followOffset, 10f * Time.unscaledDeltaTime);

        float tempOrthoSize = Mathf.Lerp(camera.trainVirtualCam.m_Lens.OrthographicSize, FollowOrthoSize, 10f * Time.unscaledDeltaTime);

        if (!isUpdate)
        {
            camera.trainVirtualCam.m_Lens.OrthographicSize = tempOrthoSize;  //보간
            camera.overlayCamera.orthographicSize = tempOrthoSize;
        }
    }

    public void CameraZoomInOutWithStep()
    {
        if (!Singleton<MainCanvasController>.Instance.LeftScroll.IsPointerEnter && !isUpdate)
        {
            if (!Singleton<MainCanvasController>.Instance.IsMoving && !Singleton<GameManager>.Instance.isTutorialTrainA)
            {
                FollowOrthoSize = cameraSettings.cameraZoomSteps[currentZoomStep];
                followOffset.y = cameraSettings.cameraYOffsetSteps[currentZoomStep];
                float zoomValue = player.input.scrollWheel.y;	//캐릭 컨트롤러에서 가져옴
                if (zoomValue == 0)
                {
                    return;
                }
                // Scrolling up gives -1, which means a smaller step index; scrolling down gives
                // +1.
                int direction = zoomValue > 0 ? -1 : 1;

                // With three steps, at step 2 and scrolling down, the step is pinned to 2 and the
                // explore view is requested, and then 2 + 1 is clamped back to 2. This does not
                // happen during the second tutorial stage.
                if (currentZoomStep >= cameraSettings.cameraZoomSteps.Count - 1 && direction > 0 && !Singleton<GameManager>.Instance.isTutorialTrainB)
                {
                    currentZoomStep = cameraSettings.cameraZoomSteps.Count - 1;

                    camera.TrainViewToExploreView();
                }

                currentZoomStep += direction;

                currentZoomStep = Mathf.Clamp(currentZoomStep, 0, cameraSettings.cameraZoomSteps.Count - 1);

                camera.CameraAudioTransition(currentZoomStep);

                FollowOrthoSize = cameraSettings.cameraZoomSteps[currentZoomStep];
                followOffset.y = cameraSettings.cameraYOffsetSteps[currentZoomStep];
            }
        }
    }

    public void RegisterAction(Action action)
    {
        camTransitionAction += action;
    }
}
//휠을 인풋을 받아서 레벨이 변하는 구조 레벨 = 배열
