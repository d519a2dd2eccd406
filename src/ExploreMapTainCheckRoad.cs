/*
 * Finds every collider within scanRadius of the object and triggers each Cloud or phenomenon among
 * them. The targets' isAffect flags make each one trigger only once. InitStatus records the start
 * position.
 */
using UnityEngine;

public class ExploreMapTainCheckRoad : MonoBehaviour
{
    public Vector2 originalPos;
    public Vector2 furthestPos;

    [SerializeField]
    private float scanRadius;
    private PhenomenonBase phenomenon;
    private Cloud cloud;

    public void InitStatus()
    {
        originalPos = transform.position;
    }

    private void CheckRoad()
    {
        Collider2D[] hits = Physics2D.OverlapCircleAll(transform.position, scanRadius);

        foreach (Collider2D hit in hits)
        {
            // A collider that carries a Cloud is treated only as a cloud; it is checked for a
            // phenomenon only when it has no Cloud.
            if (hit.TryGetComponent(out cloud))
            {
                if (!cloud.isAffect)
                {
                    cloud.AffactCloud();
                }
            }
            else if (hit.TryGetComponent(out phenomenon))
            {
                if (!phenomenon.isAffect)
                {
                    phenomenon.AffactTrain();
                    Debug.Log(phenomenon.name);
                }
            }
        }
    }
}
