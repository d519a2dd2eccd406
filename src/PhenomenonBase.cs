/*
 * Runs a timed appear and disappear cycle for a map phenomenon. Start registers it with
 * PhenomenonManager, hides its image, disables its collider and picks a hidden duration, which
 * Update counts down. When hidden time runs out, it claims a free spawn point, fades in and
 * enables its collider for a random visible time. When visible time runs out, it blinks, and
 * Disappearing then frees the spawn point and disables the collider. AffactTrain only sets
 * isAffect, which lets callers trigger it once.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PhenomenonBase : MonoBehaviour
{
    public bool isAffect;

    protected int blinkTime = 0;
    protected Collider2D col;
    protected Image image;
    protected float coolDownTime;

    [SerializeField] protected bool isVisible;
    protected float appearingTime;
    [SerializeField] protected int randomIndex = 0;
    [SerializeField] protected int randomRange = 0;
    [SerializeField] protected Vector3 spawnPosition;

    [Header("Range")]
    [SerializeField] protected float appearingTimeMin;
    [SerializeField] protected float appearingTimeMax;
    [SerializeField] protected float disappearingTimeMin;
    [SerializeField] protected float disappearingTimeMax;

    protected virtual void Start()
    {
        TryGetComponent(out col);
        TryGetComponent(out image);

        coolDownTime = UnityEngine.Random.Range(disappearingTimeMin, disappearingTimeMax);
        isVisible = false;

        Singleton<PhenomenonManager>.Instance.Phenomenons.Add(this);

        image.DOFade(0f, 0f);
        col.enabled = false;
    }

    protected virtual void Update()
    {
        CheckState();
    }

    protected virtual void Appearing()
    {
        image.DOKill();
        image.DOFade(1f, 1f);
        col.enabled = true;
    }

    protected virtual void Disappearing()
    {
        Singleton<PhenomenonManager>.Instance.UncheckSpawnPoint(randomIndex);
        isVisible = false;
        col.enabled = false;
        image.DOFade(0, 1f);
    }

    protected void Blink()
    {
        // The collider stays enabled and the spawn point stays claimed until this tween completes
        // and calls Disappearing.
        image.DOFade(0f, 0.5f).SetLoops(blinkTime, LoopType.Yoyo)
           .OnComplete(Disappearing);
    }

    protected void CheckState()
    {
        coolDownTime -= Time.deltaTime;

        if (isVisible)
        {
            if (coolDownTime < 0)
            {
                Blink();
                coolDownTime = UnityEngine.Random.Range(disappearingTimeMin, disappearingTimeMax);
                // isVisible becomes false at once, so the next hidden countdown starts while the
                // blink is still playing.
                isVisible = false;
            }
        }
        else
        {
            if (coolDownTime < 0)
            {
                // A blink still playing ends first, so it frees its own spawn point, not the new one.
                image.DOComplete();
                transform.position = GetRandomPosition();
                Appearing();
                appearingTime = UnityEngine.Random.Range(appearingTimeMin, appearingTimeMax);
                coolDownTime = appearingTime;
                isVisible = true;
            }
        }
    }

    protected Vector3 GetRandomPosition()
    {
        randomRange = Singleton<PhenomenonManager>.Instance.spawnPoints.Count;
        randomIndex = UnityEngine.Random.Range(0, randomRange);

        if (Singleton<PhenomenonManager>.Instance.TryGetSpawnPoint(randomIndex, out Vector3 spawnPoint))
        {
            return spawnPoint;
        }

        // Picks new random indices until one is unclaimed, so at least one spawn point must be
        // free.
        return GetRandomPosition();
    }

    public virtual void AffactTrain()
    {
        isAffect = true;
    }
}
