/*
 * Slides each child RectTransform horizontally from its recorded start to the mirrored x position,
 * then snaps it back. Start fills two parallel lists, one entry per child and indexed together, so
 * transitionOn moves nothing until Start has run.
 */
using Spine.Unity;
using Spine;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UIElements;
using System.Collections.Generic;

public class CloudTransitionController : MonoBehaviour
{
    private List<RectTransform> transitionsTarget = new List<RectTransform>();
    private List<Vector2> originalPos = new List<Vector2>();
    public void transitionOn(float transitionTime)
    {
        for (int i = 0; i < transitionsTarget.Count; i++)
        {
            var trnasition = transitionsTarget[i];
            var pos = originalPos[i];

            trnasition.transform.localPosition = pos;
            float targetX = trnasition.localPosition.x;
            // Tweens to the negated x. For example, a start x of 500 moves to -500 over
            // transitionTime, and OnComplete restores the start so the next call begins from the
            // same place.
            trnasition.DOLocalMoveX(-targetX, transitionTime).SetEase(Ease.OutExpo).OnComplete(() => trnasition.transform.localPosition = pos);
        }
    }

    private void Start()
    {
        foreach (RectTransform child in transform)
        {
            transitionsTarget.Add(child);
            originalPos.Add(child.localPosition);
        }
    }
}
