/*
 * Plays a game-clear sequence. Enabling the popup shows the dimmed background and flies a drone
 * graphic across the screen, and when that finishes, a reward panel chosen by the saved clear
 * count drops into view. Disabling hides the background and content area again. All tweens use
 * unscaled time, so they run while the game is paused.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GUIGameClearRewardPopup : MonoBehaviour
{
	public GUIButton rewardSpeedItem;

	public GUIButton rewardDriverItem;

	private RectTransform rewardSpeedItemRT;

	private RectTransform rewardDriverItemRT;

	private Sequence mySequence;

	public Image background;

	public RectTransform droneTransitionUI;

	public GameObject contentArea;

	private const float CONTENT_AREA_SHOW_POS_Y = 400;

	private void OnEnable()
	{
		background.gameObject.SetActive(true);
		DroneTransition();
	}

	private void OnDisable()
	{
		background.gameObject.SetActive(false);
		contentArea.gameObject.SetActive(false);
	}

	private void Start()
	{
		rewardSpeedItem.TryGetComponent<RectTransform>(out rewardSpeedItemRT);
		rewardDriverItem.TryGetComponent<RectTransform>(out rewardDriverItemRT);
	}

	public void DroneTransition()
	{
		float widthTransitionOffset = Screen.width;
		float heighTtransitionOffset = Screen.height;
		Singleton<AudioManager>.Instance.PlaySFXOneShot(AudioManager.ESoundType.DroneTransition);
		DOTween.Sequence()
			.Append(droneTransitionUI.DOAnchorPos(Vector2.zero, 0.6f)
				.SetEase(Ease.OutBack, 0.6f))
			.Join(background.DOFade(0.5f, 0.5f))
			.Join(droneTransitionUI.transform.DOScale(Vector3.one * 5, 0.6f))
			.AppendInterval(0.2f)
			.Append(droneTransitionUI.DOAnchorPos(new Vector2(-1600, 1200), 0.4f)
				.SetEase(Ease.InBack))
			.AppendInterval(0.4f)
			.SetUpdate(true)
			.OnComplete(() =>
			{
				// The screen size captured when the sequence started is used to park the drone off
				// screen, three widths right and one height up, back at normal scale for its next
				// run.
				droneTransitionUI.anchoredPosition = new Vector2(3 * widthTransitionOffset, 1 * heighTtransitionOffset);
				droneTransitionUI.localScale = Vector3.one;
				ShowReward();
			});
	}

	private void ShowReward()
	{
		// A reward sequence that is still running stops a second one from starting.
		if (mySequence.IsActive())
		{
			return;
		}

		// Counts 1 and 3 show the speed reward and 2 and 4 the driver reward; 5, 6 and any other
		// count show no panel.
		switch (SaveManager.Instance.gameClearCount)
		{
			case 1:
			case 3:
				rewardSpeedItemRT.anchoredPosition = new Vector2(0, 800);
				rewardSpeedItem.gameObject.SetActive(true);
				rewardSpeedItem.GetComponent<GUISpeedRewardInfo>().Print();
				PlayRewardAnimation(rewardSpeedItemRT);
				break;

			case 2:
			case 4:
				rewardDriverItemRT.anchoredPosition = new Vector2(0, 800);
				rewardDriverItem.gameObject.SetActive(true);
				rewardDriverItem.GetComponent<GUIDriverRewardInfo>().Print();
				PlayRewardAnimation(rewardDriverItemRT);
				break;

			case 5:
			case 6:
				break;
		}
	}

	private void PlayRewardAnimation(RectTransform _panel)
	{
		background.gameObject.SetActive(true);
		contentArea.gameObject.SetActive(true);
		// The panel starts at y 800 from ShowReward, overshoots to -80 and then settles at 0; its
		// button only becomes pressable after that.
		mySequence = DOTween.Sequence();
		mySequence.Append(background.DOFade(0.5f, 0.3f))
			.Join(((RectTransform)contentArea.transform).DOAnchorPosY(CONTENT_AREA_SHOW_POS_Y, 0.6f)
				.SetEase(Ease.OutBack))
			.Append(_panel.DOAnchorPosY(-80f, 0.5f))
			.Append(_panel.DOAnchorPosY(0f, 0.3f))
			.SetUpdate(true)
			.OnComplete(() => _panel.GetComponent<GUIButton>().SetInteractable(true));
	}
}
