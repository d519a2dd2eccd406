using UnityEngine;

public class FollowTrainIcon : MonoBehaviour
{

    public Transform target;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void FollowTarget()
    {
        // Squared distance: the icon stops moving once within about 0.71 units of the target.
        if ((target.position - this.transform.position).sqrMagnitude > 0.5f)
        {
            this.transform.position = Vector3.Lerp(this.transform.position, target.position, Time.deltaTime * speed);
        }

        this.transform.LookAt(target.position);
    }
}
