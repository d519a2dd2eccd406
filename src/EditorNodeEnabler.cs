/*
 * Switches a node's clickability in edit and play mode. clickOn enables the GUIExploreNode,
 * restores the Circle child to full scale and shows the first child. clickOff disables the node,
 * shrinks the first child SpriteRenderer to a tenth of its size and hides the first child.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditorNodeEnabler : MonoBehaviour
{
    private GUIExploreNode exploreNode;
    
    public void Awake()
    {
        exploreNode = GetComponent<GUIExploreNode>();
    }
    public void clickOn()
    {
        exploreNode.canClick = true;
        transform.Find("Circle").localScale = Vector3.one;
        transform.GetChild(0).gameObject.SetActive(true);
    }

    public void clickOff()
    {
        exploreNode.canClick = false;
        GetComponentInChildren<SpriteRenderer>().transform.localScale = Vector3.one * 0.1f;
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
