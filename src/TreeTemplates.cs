/*
 * Picks one tree template uniformly at random; the integer Random.Range excludes trees.Length, so
 * every index is reachable and none lies past the end.
 */
using UnityEngine;

public class TreeTemplates : MonoBehaviour
{
    public TreeTemplate[] trees;

    public TreeTemplate GetRandomTree()
    {
        var index = Random.Range(0, trees.Length);
        return trees[index];
    }

    [System.Serializable]
    public struct TreeTemplate
    {
        private Random _random;
        public string Name;
        public GameObject Tree;
        public Vector3 Offset;
    }
}
