/*
 * Moves one pointer on the main canvas toward a world target. Init stores the target, sets the
 * icon and starts an endless arrow punch on unscaled time. Each Update turns the target into
 * canvas coordinates, rotates the pointer toward it from the camera and clamps it inside the
 * canvas. For a node indicator, the clamped and unclamped positions are compared: the arrow shows
 * and the pointer fades in while the target is off-screen, and the pointer fades out once the node
 * is on-screen and discovered.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class IndicatorController : MonoBehaviour
{
    public Vector3 targetPosition;
    public Image           image;
    public RectTransform   arrowRectTransform;

    private RectTransform pointerRectTransform;
    private CanvasGroup   canvasGroup;
    private bool          isHidden;
    private Vector2       originalPos;
    private GUIExploreNode gUIExploreNode;
    private GameObject    arrowObj;
    private Transform targetTransform;

    public void Init(Transform targetTransform, float borderSize, Sprite sprite, GUIExploreNode gUIExploreNode)
    {
        this.targetTransform = targetTransform;
        targetPosition = targetTransform.position;
        pointerRectTransform = GetComponent<RectTransform>();
        image.sprite = sprite;
        canvasGroup = GetComponent<CanvasGroup>();
        if (gUIExploreNode != null)
        {
            this.gUIExploreNode = gUIExploreNode;
        }
        arrowRectTransform.DOPunchAnchorPos(new Vector2(5, 0), 0.5f, 10, 1f, false).SetLoops(-1).SetUpdate(true);
        arrowObj = transform.Find("Arrow").gameObject;
    }

    private void Update()
    {
        // Without a node, the indicator follows targetTransform every frame; with one,
        // targetPosition stays where Init set it.
        if (gUIExploreNode == null)
        {
            targetPosition = targetTransform.position;
        }
        IndicatorUpdate();
    }

    private void IndicatorUpdate()
    {
        
        Vector3 posCenter = this.targetPosition;
        Vector3 posPlayer = UnityEngine.Camera.main.transform.position;
        Vector3 toPosDir = (posCenter - posPlayer).normalized;
        
        // Angle of the camera-to-target direction in the XY plane; a target up and to the right of
        // the camera gives 45 degrees.
        float angle = Mathf.Atan2(toPosDir.y, toPosDir.x) * Mathf.Rad2Deg % 360;
        this.pointerRectTransform.localEulerAngles = new Vector3(0f, 0f, angle);
        
        Vector2 canvasPosition = WorldToCanvasPosition(Singleton<MainCanvasController>.Instance.transform as RectTransform, Camera.main, targetPosition);
        this.originalPos = canvasPosition;
        this.pointerRectTransform.anchoredPosition = canvasPosition;

        ScreenMovement(canvasPosition);
        
    }

    /// <summary>
    /// Scales viewport coordinates (0 to 1) by the canvas size and shifts them by the pivot.
    /// Example: a 1920x1080 canvas with pivot 0.5 maps viewport (1, 0.5) to (960, 0).
    /// </summary>
    private Vector2 WorldToCanvasPosition (RectTransform canvas, Camera camera, Vector3 position) {
        Vector2 canvasPosition = camera.WorldToViewportPoint(position);
        canvasPosition.x *= canvas.sizeDelta.x;
        canvasPosition.y *= canvas.sizeDelta.y;
        canvasPosition.x -= canvas.sizeDelta.x * canvas.pivot.x;
        canvasPosition.y -= canvas.sizeDelta.y * canvas.pivot.y;
        return canvasPosition;
    }

    /// <summary>
    /// Keeps the pointer inside the canvas, allowing for its scaled size, anchor and pivot.
    /// Example: on a 1920-wide canvas, a 100-wide pointer with centred anchor and pivot gets
    /// relativeAnchoredPos 0, pivotPos -50 and posPanelPos 50. That gives x limits of -960 - 50 +
    /// 100 = -910 and 960 - 50 = 910, half its width in from each edge.
    /// </summary>
    private void ScreenMovement(Vector2 targetPositionScreenPoint)
    {
        RectTransform cavusRectTransform = Singleton<MainCanvasController>.Instance.transform as RectTransform;
        Vector2 bufferPos = this.pointerRectTransform.sizeDelta * (Vector2) this.transform.localScale;
        Vector2 relativeAnchoredPos = cavusRectTransform.sizeDelta * (this.pointerRectTransform.anchorMin - Vector2.one / 2f);
        Vector2 pivotPos = bufferPos * (this.pointerRectTransform.pivot - Vector2.one / 2f * 2f);
        Vector2 posPanelPos = bufferPos * (Vector2.one / 2f * 2f - this.pointerRectTransform.pivot);
        float minAnchoredPosX = cavusRectTransform.sizeDelta.x * -0.5f - relativeAnchoredPos.x - posPanelPos.x + bufferPos.x;
        float maxAnchoredPosX = cavusRectTransform.sizeDelta.x*  0.5f - relativeAnchoredPos.x + pivotPos.x;
        float minAnchoredPosY = cavusRectTransform.sizeDelta.y * -0.5f - relativeAnchoredPos.y - posPanelPos.y + bufferPos.y;
        float maxAnchoredPosY = cavusRectTransform.sizeDelta.y * 0.5f - relativeAnchoredPos.y + pivotPos.y;
        targetPositionScreenPoint.x = Mathf.Clamp(targetPositionScreenPoint.x, minAnchoredPosX, maxAnchoredPosX);
        targetPositionScreenPoint.y = Mathf.Clamp(targetPositionScreenPoint.y, minAnchoredPosY, maxAnchoredPosY);
        pointerRectTransform.anchoredPosition = targetPositionScreenPoint;
        
        if(gUIExploreNode != null) DistanceCheck(targetPositionScreenPoint);
    }

    /// <summary>
    /// If clamping moved the pointer by less than one canvas unit, the target is treated as
    /// on-screen.
    /// </summary>
    private void DistanceCheck(Vector2 targetPositionScreenPoint)
    {
        var dist = Vector2.Distance(targetPositionScreenPoint, originalPos);
        if (dist < 1.0f)
        {
            arrowObj.SetActive(false);
            if (gUIExploreNode.IsDiscovered)
            {
                HideIndicator();
            }
        }
        else
        {
            arrowObj.SetActive(true);
            ShowIndicator();
        }
       
    }

    private void HideIndicator()
    {
        // isHidden lets the fade start once per change instead of every frame. DOKill first stops
        // a fade that is still running; the arrow's punch from Init starts over.
        if (isHidden == false)
        {
            isHidden = true;
            canvasGroup.DOKill();
            arrowRectTransform.DORestart();
            canvasGroup.DOFade(0, 0.25f).SetUpdate(true);
        }
    }

    /// <summary>
    /// The fade mirrors HideIndicator. isHidden starts false, so nothing happens here until a hide
    /// has run.
    /// </summary>
    private void ShowIndicator()
    {
        if (isHidden == true)
        {
            isHidden = false;
            canvasGroup.DOKill();
            arrowRectTransform.DORestart();
            canvasGroup.DOFade(1, 0.25f).SetUpdate(true);
        }
    }
}
