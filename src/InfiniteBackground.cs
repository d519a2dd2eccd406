/*
 * Scrolls three copies of the child Landscape leftward without end. Awake clones it one width to
 * each side, and Update moves every copy by speed times deltaTime, wrapping any copy that passes
 * the left edge.
 */
using System.Collections.Generic;
using UnityEngine;

public class InfiniteBackground : MonoBehaviour
{
    [SerializeField]
    private float speed;
    [SerializeField]
    private float width;

    private GameObject landscape;

    private List<GameObject> backgrounds = new List<GameObject>();

    public void Initialize()
    {
        // set up landscapes
        landscape = transform.Find("Landscape").gameObject;

        backgrounds.Add(Instantiate(landscape, new Vector3(-width, landscape.transform.position.y), Quaternion.identity, transform));
        backgrounds.Add(landscape);
        backgrounds.Add(Instantiate(landscape, new Vector3(width, landscape.transform.position.y), Quaternion.identity, transform));
  }

    private void Awake()
    {
        Initialize();
    }

    private void Update()
    {
        ScrollingBackgrounds();
    }

    private void ScrollingBackgrounds()
    {
        foreach(GameObject background in backgrounds)
        {
            ScrollingBackground(background, speed * Time.deltaTime);
        }
    }

    private void ScrollingBackground(GameObject _background, float _amount)
    {
        _background.transform.position -= new Vector3(_amount, 0f);

        // Past -1.5 widths a copy jumps 3 widths right, to the end of the row; with width 10, a
        // copy at -15.1 moves to 14.9.
        if(_background.transform.position.x < -width * 1.5f)
        {
            _background.transform.position += new Vector3(width * 3f, 0f);
        }
    }
}
