/*
 * Reuses arrow objects: GetArrow creates copies of arrowTemplate until maxArrows exist, then hands
 * out the existing ones in round-robin order.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArrowHolder : MonoBehaviour
{
    [SerializeField] private int maxArrows = 20;

    private List<GameObject> arrows;
    private int arrowCounter;
    public GameObject arrowTemplate;

    private void Start()
    {
        arrows = new List<GameObject>();
        arrowCounter = 0;
    }

    public GameObject GetArrow()
    {
        if(arrows.Count < maxArrows)
        {
            GameObject arrow = GameObject.Instantiate(arrowTemplate);
            arrows.Add(arrow);
            return arrow;
        }else
        {
            // With maxArrows 20, the 21st call returns index 0, the 22nd index 1, and the 41st
            // index 0 again.
            return arrows[arrowCounter++ % maxArrows];
        }
    }

}
