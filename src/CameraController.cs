/*
 * Switches the main camera between a train-following view and an explore view, each built with
 * this controller, the player singleton and shared settings. Start creates both and makes the
 * train view current, and LateUpdate then runs the current view's update and stepped zoom. Both
 * transition methods share the same guards (canvas not moving, not in the first tutorial stage, no
 * train transition running) before they swap the toggle sprite, the mode flag and the state and
 * start the new view's transition.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Camera))]
[RequireComponent(typeof(CinemachineBrain))]

public class CameraController : MonoBehaviour
{
	public bool isExploreMod = false;
	public SOCameraSettings cameraSettings;

	public CinemachineVirtualCamera trainVirtualCam;
	public CinemachineVirtualCamera exploreVirtualCam;

	public MainCanvasController canvasController;
	public Transform trainIconTransform;

	public Camera overlayCamera;
	public Image exploreToggle;
	public Sprite trainImage;
	public Sprite mapImage;

	private ICameraView currentState;
	public float cameraUserSpeed = 20f;
	public float cameraMinXOffset = -10f;
	public float cameraMaxXOffset = 10f;
	private IExploreView exploreView;
	private ITrainView trainView;


	public ITrainView TrainView
	{
		get { return trainView; }
		set { trainView = value; }
	}
	public ICameraView CurrentState
	{
		get { return currentState; }
		set { currentState = value; }
	}
	public IExploreView ExploreView
	{
		get { return exploreView; }
		set { exploreView = value; }
	}


	private void Awake()
	{
		// The overlay camera is taken from the first child, replacing any inspector value, so the
		// child order of this object matters.
		overlayCamera = transform.GetChild(0).GetComponent<Camera>();
		Singleton<GameManager>.Instance.cameraController = this;
	}
	private void Start()
	{
		var player = Singleton<PlayerController>.Instance;

		// The train view must exist before SetState and CameraInit use it, and LateUpdate relies
		// on currentState being set here.
		TrainView = new ITrainView(this, player, cameraSettings);

		SetState(TrainView);

		TrainView.CameraInit();

		exploreVirtualCam.m_Lens.OrthographicSize = cameraSettings.exploreCameraZoomSteps[0];

		exploreView = new IExploreView(this, player, cameraSettings);

		exploreView.CameraInit();


	}

	private void SetState(ICameraView newState)
	{
		currentState = newState;
	}

	private void LateUpdate()
	{
		// While the settings object is enabled, camera movement and zoom are not processed.
		if (Singleton<GameManager>.Instance.setting.enabled)
		{
			return;
		}

		currentState.CameraUpdate();
		currentState.CameraZoomInOutWithStep();
	}

	public void TrainViewToExploreView()
	{
		// Also requires the explore camera to have a follow target.
		if (canvasController != null && exploreVirtualCam.Follow)
		{
			if (!canvasController.IsMoving && !Singleton<GameManager>.Instance.isTutorialTrainA && !trainView.IsUpdate)
			{
				exploreToggle.sprite = trainImage;
				isExploreMod = true;
				SetState(exploreView);
				currentState.CameraTransition();
			}
		}

	}

	public void ExploreViewToTrainView()
	{
		if (canvasController != null)
		{
			if (!canvasController.IsMoving && !Singleton<GameManager>.Instance.isTutorialTrainA && !trainView.IsUpdate)
			{
				exploreToggle.sprite = mapImage;
				isExploreMod = false;
				SetState(trainView);
				currentState.CameraTransition();
			}
		}
	}

	public void ToggleView()
	{
		if (isExploreMod)
		{
			ExploreViewToTrainView();
		}
		else
		{
			TrainViewToExploreView();
		}
	}

	public void CameraAudioTransition(int currentZoomStep)
	{
		// Only zoom steps 0, 1 and 2 play a sound; any other step is silent.
		switch (currentZoomStep)
		{
			case 0:
				Singleton<AudioManager>.Instance.CameraZoom1();
				break;
			case 1:
				Singleton<AudioManager>.Instance.CameraZoom2();
				break;
			case 2:
				Singleton<AudioManager>.Instance.CameraZoom3();
				break;
		}
	}
}
