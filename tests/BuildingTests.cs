/*
 * Drives the Build, Hammer and forge flows through Play with typed commands, then checks both the
 * returned screen text and the components behind it: inventory counts, the template's material
 * name and collider, the building's Stats and its finished flag. Each test begins with Play.Start
 * and sets resource counts directly in GlobalInventory.resourceDictionary instead of gathering
 * them. The Build stance is one ChangeRight from the starting Neutral stance, and the Hammer is
 * one more.
 */
using UnityEngine;
using Xunit;
using static GlobalInventory.ResourceType;

public class BuildingTests
{
    /// <summary>
    /// Looked up again on each access, so it reads the GlobalInventory of the scene currently
    /// loaded rather than one from an earlier Play.Start.
    /// </summary>
    private static GlobalInventory Inventory => Play.Find<GlobalInventory>("GameController");

    /// <summary>
    /// Tests compare only the material's name: Blocked, Placeable or Placed.
    /// </summary>
    private static Material Color(GameObject template) => template.GetComponent<Renderer>().material;

    /// <summary>
    /// Selects a house in the Build stance; the template stands 2.5 in front of the player.
    /// </summary>
    private static GameObject SelectHouse()
    {
        // ChangeRight turns Neutral into Build and Interact opens the selection screen; the waits
        // let the menu and then the template appear before the click and the tag lookup.
        Play.Run("ChangeRight", "Interact", "wait 0.1", "click Selection House", "wait 0.5");
        return GameObject.FindGameObjectWithTag("BuildingTemplate");
    }

    [Fact]
    public void BuildingIsPlacedClearOfObstaclesAndPaidOnce()
    {
        Play.Start();
        Inventory.resourceDictionary[Wood] = 5;
        Inventory.resourceDictionary[Stone] = 3;
        // Opening the selection screen pauses player input until a building is chosen.
        var screen = Play.Run("ChangeRight", "Interact", "wait 0.02");
        Assert.Contains("selected: HouseButton", screen);
        Assert.True(Play.Find<Interact>("Player").IsPaused());
        Play.Run("click Selection House");
        Assert.False(Play.Find<Interact>("Player").IsPaused());
        var template = GameObject.FindGameObjectWithTag("BuildingTemplate");
        var building = template.transform.parent.GetComponent<BuildingScript>();
        Assert.False(building.realBuilding.activeSelf);
        // The player starts at the origin facing +z, so 2.5 in front lands on z 2.5, checked to
        // two decimals.
        Assert.Equal(2.5f, template.transform.position.z, 2);
        // Until it is placed the template follows the player, so 1.2 s of walking forward brings
        // it onto a spot where it may not stand, and Interact there is refused.
        Assert.Contains("Building cannot be placed here", Play.Run("Vertical 1", "wait 1.2", "Vertical 0", "Interact"));
        Assert.Equal("Blocked", Color(template).name);
        // One more second of walking carries it past that spot, which turns the material to
        // Placeable.
        Play.Run("Vertical 1", "wait 1", "Vertical 0");
        Assert.Equal("Placeable", Color(template).name);
        Play.Run("Interact");
        Assert.Equal("Placed", Color(template).name);
        // Once placed, the collider stops being a trigger and the template no longer follows the
        // player, as the unchanged position after more walking shows.
        Assert.False(template.GetComponent<Collider>().isTrigger);
        var placed = template.transform.position;
        // The next screen shows the cost panel with its 5 Wood.
        Assert.Contains("CostWood: 5", Play.Run("Vertical 1", "wait 0.2", "Vertical 0"));
        Assert.Equal(placed, template.transform.position);
        // One more ChangeRight reaches the Hammer. Its first hit pays the 5 Wood, hides the cost
        // panel and gives the building 100 health; the second finishes it, shows the real building
        // and removes the template.
        screen = Play.Run("ChangeRight", "Interact", "wait 0.02");
        Assert.Contains("Used 5 Wood", screen);
        Assert.DoesNotContain("CostWood", screen);
        Assert.Equal(100, building.GetComponent<Stats>().health);
        Assert.DoesNotContain("Not enough Resources", Play.Run("Interact", "wait 0.02"));
        Assert.True(building.buildFinished);
        Assert.True(building.realBuilding.activeSelf);
        Assert.Null(GameObject.FindGameObjectWithTag("BuildingTemplate"));
        Assert.Equal(0, Inventory.resourceDictionary[Wood]);
    }

    [Fact]
    public void RepairPaysHalfTheCostOnceAfterDamageAtFullHealth()
    {
        Play.Start();
        Inventory.resourceDictionary[Wood] = 5;
        Inventory.resourceDictionary[Stone] = 3;
        var building = SelectHouse().transform.parent.GetComponent<BuildingScript>();
        // Places the house, switches to the Hammer and hits twice, which pays for it and finishes
        // it as in the test above.
        Play.Run("Interact", "ChangeRight", "Interact", "wait 0.02", "Interact", "wait 0.02");
        Assert.True(building.buildFinished);
        // Fresh counts of 10 each make the repair payment easy to read: Wood 10 to 8, Stone 10 to
        // 9.
        Inventory.resourceDictionary[Wood] = 10;
        Inventory.resourceDictionary[Stone] = 10;
        var stats = building.GetComponent<Stats>();
        // A finished house has 200 health, so this leaves 185. Each hammer hit adds 10 (185, 195,
        // then capped at 200), but only the first hit pays, 2 Wood being half the house's 5,
        // rounded down.
        stats.GetDamage(15);
        Assert.Contains("Used 2 Wood", Play.Run("Interact", "wait 0.02"));
        Assert.Equal(195, stats.health);
        Play.Run("Interact", "wait 0.02");
        Assert.Equal(200, stats.health);
        Assert.Equal(8, Inventory.resourceDictionary[Wood]);
        Assert.Equal(9, Inventory.resourceDictionary[Stone]);
        // New damage after reaching full health starts a new repair, which pays again: Wood 8 to
        // 6.
        stats.GetDamage(10);
        Play.Run("Interact", "wait 0.02");
        Assert.Equal(6, Inventory.resourceDictionary[Wood]);
    }

    [Fact]
    public void TemplateStaysBlockedWhileABlockerOverlapsAndUnpaidBuildingFails()
    {
        Play.Start();
        Assert.Equal("House", Play.Find<BuildingTemplates>("GameController").FindBuildingWithName("Castle").Name);
        var template = SelectHouse();
        var obstacles = GameObject.FindGameObjectsWithTag("Obstacle");
        // Every Obstacle is reported straight to the template's OnTriggerEnter rather than through
        // physics.
        foreach (var obstacle in obstacles)
        {
            template.SendMessage("OnTriggerEnter", obstacle.GetComponent<Collider>());
        }
        // The template stays Blocked while any reported obstacle is still inside: after the first
        // of the two leaves it is still blocked, and only when the second leaves does it turn
        // Placeable.
        template.SendMessage("OnTriggerExit", obstacles[0].GetComponent<Collider>());
        Assert.Equal("Blocked", Color(template).name);
        Assert.Contains("Building cannot be placed here", Play.Run("Interact"));
        template.SendMessage("OnTriggerExit", obstacles[1].GetComponent<Collider>());
        Assert.Equal("Placeable", Color(template).name);
        // No resources were set, so after placing, switching to the Hammer and hitting, payment is
        // refused and the building's health stays 0.
        Assert.Contains("Not enough Resources", Play.Run("Interact", "ChangeRight", "Interact"));
        Assert.Equal(0, template.transform.parent.GetComponent<Stats>().health);
    }

    [Fact]
    public void ForgeTurnsWholeRecipesIntoGoods()
    {
        Play.Start();
        Inventory.resourceDictionary[Wood] = 3;
        Inventory.resourceDictionary[Stone] = 1;
        // Interact in the starting Neutral stance opens the forge, which pauses the player.
        var screen = Play.Run("Interact", "wait 0.02");
        Assert.Contains("selected: MetalButton", screen);
        Assert.True(Play.Find<Interact>("Player").IsPaused());
        // Only one of the two Metal clicks succeeds: Metal goes 0 to 1 while Wood goes 3 to 2.
        Play.Run("click CreateMetal", "click CreateMetal");
        Assert.Equal(1, Play.Count(Metal));
        Assert.Equal(2, Play.Count(Wood));
        // The sword needs more than the single Metal, so it is not made; each of the two arrows
        // takes one of the two remaining Wood.
        Play.Run("click CreateSword", "click CreateArrow", "click CreateArrow");
        Assert.Equal(2, Play.Count(Arrows));
        Assert.Equal(0, Play.Count(Wood));
        Assert.Equal(0, Play.Count(MetalSword));
        Inventory.resourceDictionary[Metal] = 20;
        Play.Run("click CreateSword");
        Assert.Equal(1, Play.Count(MetalSword));
        // Cancel closes the forge and gives input back to the player.
        Assert.DoesNotContain("ForgeScreen", Play.Run("Cancel"));
        Assert.False(Play.Find<Interact>("Player").IsPaused());
    }

    [Fact]
    public void PauseShowsTheInventoryClosesTheForgeAndQuitsToTheMenu()
    {
        Play.Start();
        Inventory.resourceDictionary[Wood] = 7;
        // Pause toggles the inventory panel: the first press shows the counts and the second hides
        // them.
        Assert.Contains("Wood: 7", Play.Run("Pause"));
        Assert.DoesNotContain("Wood: 7", Play.Run("Pause"));
        // With the forge open, Pause closes it and unpauses the player.
        Play.Run("Interact", "Pause");
        Assert.False(Play.Find<Interact>("Player").IsPaused());
        Assert.DoesNotContain("MetalButton", Play.Run("wait 0.02"));
        Assert.Contains("selected: QuitButton", Play.Run("Pause", "wait 0.02"));
        // Time is stopped by hand, so the quit itself has to restore timeScale to 1.
        Time.timeScale = 0;
        Assert.Contains("Title: Main menu", Play.Run("click OnQuit"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CopyOfTheGameControllerHoldsTheSameCounts()
    {
        Play.Start();
        Inventory.resourceDictionary[Food] = 3;
        // Instantiating the GameController must give the copy its own dictionary holding the same
        // counts, not a shared one.
        var copy = Object.Instantiate(GameObject.FindGameObjectWithTag("GameController")).GetComponent<GlobalInventory>();
        Assert.NotSame(Inventory.resourceDictionary, copy.resourceDictionary);
        Assert.Equal(3, copy.resourceDictionary[Food]);
        // A frame is run after Destroy so that the copy is gone before the test ends.
        Object.Destroy(copy.gameObject);
        Play.Run("wait 0.02");
    }

    [Fact]
    public void ResourcePanelStaysWhileAnyHolderRemains()
    {
        Play.Start();
        var panel = GameObject.FindGameObjectWithTag("GameController").GetComponent<UIElements>().BuildingResourcePanel.GetComponent<UpdateResourceText>();
        // Two UpdateText calls make two holders of the panel; it stays active until Disable has
        // been called once for each.
        panel.UpdateText(1, 2, 3);
        panel.UpdateText(4, 5, 6);
        panel.Disable();
        Assert.True(panel.gameObject.activeSelf);
        panel.Disable();
        Assert.False(panel.gameObject.activeSelf);
    }
}
