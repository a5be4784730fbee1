/*
 * Places a random tree template in front of this object, offset along its local axes. It marks the
 * new tree Planted so GrowingTree starts it at its first stage.
 */
using UnityEngine;

public class PlantTree : MonoBehaviour
{
    private TreeTemplates _treeTemplates;

    void Start()
    {
        _treeTemplates = GameObject.FindGameObjectWithTag("GameController").GetComponent<TreeTemplates>();
    }

    

    private void PlantNewTree()
    {
        var tree = _treeTemplates.GetRandomTree();
        // An offset of (1, 0, 2) puts the tree 2 units ahead and 1 to the right, with this
        // object's rotation.
        var newTree = Instantiate(tree.Tree, transform.position + (transform.forward*tree.Offset.z) + (transform.up*tree.Offset.y) + (transform.right*tree.Offset.x), transform.rotation);
        newTree.GetComponent<GrowingTree>().currentStance = GrowingTree.Stance.Planted;
    }
}
