/*
 * Holds scene references to UI panels, which other scripts reach through the object tagged
 * GameController.
 */
using UnityEngine;

public class UIElements : MonoBehaviour
{
    public GameObject BuildingResourcePanel;
    public GameObject GlobalInventoryPanel;
    public GameObject Equipments;
    public GameObject BuilingWindow;
    public GameObject GameOverScreen;
    public GameObject ForgeScreen;
}
