/*
 * On a 2D collision, gives the touched explore edge this area's environment and renames the node
 * on its parent.
 */
using UnityEngine;

public class CollisionAreaSetter : MonoBehaviour
{
    public Environment environment;
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.TryGetComponent<ExploreEdge>(out ExploreEdge _explortEdge))
        {
            _explortEdge.environment = environment;
        }
        // Checked apart from the edge test.
        if (collision.transform.parent.TryGetComponent<ExploreNode>(out ExploreNode _exploreNode))
        {
            _exploreNode.nodeName = "오염구역";
        }
    }
}
