/*
 * Cuts fog-of-war holes around the train. Init records the start position, finds the child Mask,
 * sizes the secondary fog to sightDistance and shows the mask. It then cuts the first hole, sets
 * all four furthest bounds to the current position and has DataManager load saved fog. After that,
 * Update cuts a new hole every fogOfWar.UpdateInterval seconds.
 */
using UnityEngine;

public class ExploreTrainFOW : MonoBehaviour
{
    public FogOfWar fogOfWar;

    [Range(0, 20)]
    private float sightDistance = 15f;
    public Transform secondaryFogOfWar;
    public Vector2 originPosition;

    private bool isCheckingFog = true;
    private Transform mask;
    private float timer = 0;

    /// <summary>
    /// Placeholders until Init sets all four bounds to the train's start position.
    /// </summary>
    public float furthestMaxX = float.MaxValue;
    public float furthestMinX = float.MaxValue;

    public float furthestMaxY = -float.MaxValue;
    public float furthestMinY = float.MaxValue;

    private void Update()
    {
        if (isCheckingFog == false)
        {
            timer += Time.deltaTime;

            // The timer is reset to zero instead of reduced by the interval, so any time past the
            // interval is dropped.
            if (timer > fogOfWar.UpdateInterval)
            {
                timer = 0.0f;

                isCheckingFog = true;
                checkFog();
            }
        }
    }

    private void checkFog()
    {
        fogOfWar.MakeHole(transform.position, sightDistance);
        isCheckingFog = false;
    }

    public void MaskOn()
    {
        mask.gameObject.SetActive(true);
    }

    public void Init()
    {
        originPosition = transform.position;
        mask = transform.Find("Mask");
        isCheckingFog = false;
        secondaryFogOfWar.localScale = new Vector2(sightDistance, sightDistance);
        // The mask is switched off and then straight back on through MaskOn, so it ends active.
        mask.gameObject.SetActive(false);
        MaskOn();

        checkFog();

        furthestMaxX = transform.position.x;
        furthestMinX = transform.position.x;
        furthestMaxY = transform.position.y;
        furthestMinY = transform.position.y;

        Singleton<DataManager>.Instance.LoadFow();
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        float radius = Singleton<ExploreManager>.Instance.fogOfwar.radius;
        Gizmos.DrawWireSphere(transform.position, radius * 15);
    }
}
