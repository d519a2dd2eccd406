/*
 * Switches an edge between linked and unlinked. clickOn sets the sibling ExploreEdge's isLinked
 * and tints its sprite white, and clickOff clears it and tints the sprite black. Awake must run
 * first so both components are cached.
 */
using UnityEngine;


public class EditorEdgeEnabler : MonoBehaviour
{
    private ExploreEdge   exploreEdge;
    private SpriteRenderer sr;
    public    void            Awake() {
        exploreEdge = GetComponent<ExploreEdge>();
        sr          = GetComponent<SpriteRenderer>();
    }

    void Start() {}

    public void clickOn() {
        exploreEdge.isLinked = true;
        sr.color             = Color.white;
    }

    public void clickOff() {
        exploreEdge.isLinked = false;
        sr.color             = Color.black;
    }
}
