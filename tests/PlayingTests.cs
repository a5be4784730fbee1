/*
 * Checks movement, the camera, the tool ring, gathering wood, stone, food and planted trees, the
 * farm and the inventory rules. Each test runs typed commands through Play from a fresh game and
 * reads positions, animator flags, component fields and screen text. Horizontal and Vertical set
 * an axis that stays until it is set back to 0, so a wait in between decides how far the player
 * walks, while setting it back at once mostly turns the player. The other tests count their
 * ChangeRight and ChangeLeft steps along the ring order checked in the tool test.
 */
using System.Linq;
using Assets.Scripts.Interfaces;
using UnityEngine;
using Xunit;
using static GlobalInventory.ResourceType;
using Stance = PlayerStance.Stance;

public class PlayingTests
{
    private static Transform Player => GameObject.FindGameObjectWithTag("Player").transform;

    [Fact]
    public void WalkingFollowsTheCameraRunningIsFasterAndPauseStops()
    {
        Play.Start();
        Assert.Contains("sound: FootStep" + System.Environment.NewLine, Play.Run("Vertical 1", "wait 1"));
        // The player moves about 5 units along +z in a second and faces +z.
        Assert.InRange(Player.position.z, 5f, 5.2f);
        Assert.InRange(Player.forward.z, 0.99f, 1.01f);
        // Running adds about 8 more units in the next second.
        Assert.Contains("sound: FootStepRun", Play.Run("Running", "wait 1"));
        Assert.InRange(Player.position.z, 13.2f, 13.3f);
        var paused = Play.Run("Pause");
        Assert.Contains("Wood: 0", paused);
        // The Vertical axis is still 1, so the player staying put for a second is due to the pause
        // alone.
        var position = Player.position;
        Play.Run("wait 1");
        Assert.Equal(position.z, Player.position.z);
    }

    [Fact]
    public void WalkingIntoTheCratePushesItAndAFallenCrateIsPutBack()
    {
        Play.Start();
        var crate = Play.Named("Crate");
        // Walking back along -z for 1.2 s pushes the crate past z -6.5.
        Play.Run("Vertical -1", "wait 1.2");
        Assert.True(crate.transform.position.z < -6.5f);
        // Dropped below the ground far away, the crate is back at x 0 and y 0.10 on the next
        // screen.
        crate.transform.position = new Vector3(0, -2, -20);
        Assert.Contains("Obstacle Crate (0.00, 0.10,", Play.Run("Vertical 0"));
    }

    [Fact]
    public void CameraFollowsAtItsHeight()
    {
        Play.Start();
        var camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        // After 0.1 s the camera is still at z -10; two seconds later it has moved up to between
        // -4 and -1 behind the walking player, and its height of 10 stays.
        Play.Run("Vertical 1", "wait 0.1");
        Assert.Equal(-10f, camera.position.z);
        Play.Run("wait 2");
        Assert.InRange(camera.position.z, -4f, -1f);
        Assert.Equal(10f, camera.position.y);
    }

    [Fact]
    public void ChangingToolWalksTheRingBothWaysAndDropsTheTemplate()
    {
        Play.Start();
        var stance = Play.Find<PlayerStance>("Player");
        var screen = "";
        // Nine ChangeRight steps from Neutral go through every stance and back to Neutral; the HUD
        // then names Bow on the left and Build on the right.
        foreach (var next in new[] { Stance.Build, Stance.Hammer, Stance.Axe, Stance.Fishing, Stance.Pickaxe, Stance.Planting, Stance.Sword, Stance.Bow, Stance.Neutral })
        {
            screen = Play.Run("ChangeRight");
            Assert.Equal(next, stance.stance);
        }
        Assert.Contains("LeftItem: Bow", screen);
        Assert.Contains("CurrentItem: Neutral", screen);
        Assert.Contains("RightItem: Build", screen);
        // ChangeLeft from Neutral goes to Bow: the animator's weapon is 2 and only the bow is
        // shown.
        Play.Run("ChangeLeft", "wait 0.02");
        Assert.Equal(Stance.Bow, stance.stance);
        Assert.Equal(2, Play.Find<Animator>("Player").GetInteger("weapon"));
        var weapons = Play.Find<WeaponAttachScript>("Player");
        Assert.True(weapons.Bow.activeSelf);
        Assert.False(weapons.Sword.activeSelf || weapons.Rod.activeSelf);
        // Two ChangeRight from Bow reach Build. Selecting House makes a template, and leaving
        // Build for Hammer removes it and hides the bow.
        Play.Run("ChangeRight", "ChangeRight", "Interact", "wait 0.1", "click Selection House");
        Assert.NotNull(GameObject.FindGameObjectWithTag("BuildingTemplate"));
        Play.Run("ChangeRight", "wait 0.02");
        Assert.Null(GameObject.FindGameObjectWithTag("BuildingTemplate"));
        Assert.False(weapons.Bow.activeSelf);
    }

    [Fact]
    public void ChoppingTakesWoodUntilTheTreeIsGone()
    {
        Play.Start();
        // Horizontal 1 then 0 turns the player toward +x, where the tree is; three ChangeRight
        // reach the Axe.
        var screen = Play.Run("Horizontal 1", "Horizontal 0", "ChangeRight", "ChangeRight", "ChangeRight", "Interact");
        // One hit gives 10 Wood and leaves the tree's bar at 0.90, consistent with 90 of 100 left.
        Assert.Contains("Received 10 Wood   (1)", screen);
        Assert.Contains("GrownUp bar: 0.90", screen);
        Assert.Equal(10, Play.Count(Wood));
        Assert.InRange(Player.forward.x, 0.9f, 1f);
        // The chop can't be interrupted until a frame has passed.
        Assert.False(Play.Find<PlayerStance>("Player").CanInterrupt());
        Play.Run("wait 0.02");
        Assert.True(Play.Find<PlayerStance>("Player").CanInterrupt());
        // With 5 left, the next hit gives only those 5 (Wood 10 to 15) and the grown tree
        // disappears.
        Play.Find<Resource>("Tree").Amount = 5;
        Assert.DoesNotContain("Tree GrownUp", Play.Run("Interact", "wait 0.02"));
        Assert.Equal(15, Play.Count(Wood));
    }

    [Fact]
    public void MiningTakesStoneUntilTheRockIsExhaustedAndRegenerates()
    {
        Play.Start();
        // Facing -x, four ChangeLeft reach the Pickaxe: Bow, Sword, Planting, Pickaxe.
        Assert.Contains("Received 10 Stone", Play.Run("Horizontal -1", "Horizontal 0", "ChangeLeft", "ChangeLeft", "ChangeLeft", "ChangeLeft", "Interact"));
        // With 10 left, one hit empties the rock, which shows as ExhaustedRock until Regenerate
        // puts 100 back.
        Play.Find<Resource>("Rocks").Amount = 10;
        var screen = Play.Run("Interact", "wait 0.02");
        Assert.Contains("ExhaustedRock", screen);
        Assert.DoesNotContain("Rocks Stones", screen);
        screen = Play.Run("click Regenerate");
        Assert.Contains("Rocks Stones", screen);
        Assert.DoesNotContain("ExhaustedRock", screen);
        Assert.Equal(100, Play.Find<Resource>("Rocks").Amount);
    }

    [Fact]
    public void FishingAtTheWaterBringsFoodElsewhereTheHeadShakes()
    {
        Play.Start();
        // Four ChangeRight reach Fishing; at the starting spot the player shakes its head and gets
        // no Food.
        Play.Run("ChangeRight", "ChangeRight", "ChangeRight", "ChangeRight", "Interact", "wait 0.1");
        Assert.True(Play.Find<Animator>("Player").GetBool("shakeHead"));
        Assert.Equal(0, Play.Count(Food));
        // Turning to face -z brings the water in front, so fishing starts and a frame later gives
        // 10 Food.
        Play.Run("Vertical -1", "Vertical 0", "Interact");
        Assert.True(Play.Find<Animator>("Player").GetBool("fishingStart"));
        Play.Run("wait 0.02");
        Assert.Equal(10, Play.Count(Food));
    }

    [Fact]
    public void PlantingAwayFromTreesSetsATreeThatGrowsUnlessMined()
    {
        Play.Start();
        Play.Run("ChangeLeft", "ChangeLeft", "ChangeLeft", "Interact", "wait 0.1");
        Assert.Single(Object.FindObjectsOfType<GrowingTree>());
        // Walking 0.6 s along -x before planting puts a new Planted tree at about x -5.
        Play.Run("Horizontal -1", "wait 0.6", "Horizontal 0", "Interact", "wait 0.02");
        var tree = Object.FindObjectsOfType<GrowingTree>().Last();
        Assert.Equal(GrowingTree.Stance.Planted, tree.currentStance);
        Assert.InRange(tree.transform.position.x, -5.3f, -4.9f);
        // A growing time of 1 s keeps the waits short. A mined planted tree stays Planted; after
        // Regenerate it goes to Growing and then to GrownUp, each step within about 1.1 s.
        tree.maxGrowingingTime = 1;
        tree.planted.GetComponent<Resource>().Mine(10);
        Play.Run("wait 1.1");
        Assert.Equal(GrowingTree.Stance.Planted, tree.currentStance);
        tree.planted.GetComponent<Resource>().Regenerate();
        Play.Run("wait 1.1");
        Assert.Equal(GrowingTree.Stance.Growing, tree.currentStance);
        Assert.Contains("Tree GrownUp (-5", Play.Run("wait 1.1"));
        Assert.Equal(GrowingTree.Stance.GrownUp, tree.currentStance);
    }

    [Fact]
    public void FarmAddsItsAmountEveryWaitTime()
    {
        Play.Start();
        // The farm's first delivery arrives by 61 s: 50 Food.
        Assert.Contains("Received 50 Food", Play.Run("wait 61"));
        Assert.Equal(50, Play.Count(Food));
    }

    [Fact]
    public void InventoryFillsOnlyFreeSpaceStopsAtZeroAndChecksStock()
    {
        Play.Start();
        var inventory = Play.Find<GlobalInventory>("GameController");
        // With 45 Wood, adding 10 Stone stores only 5, consistent with 50 held in all; once full,
        // adding more shows a message.
        inventory.resourceDictionary[Wood] = 45;
        inventory.Add(Stone, 10);
        Assert.Equal(5, inventory.resourceDictionary[Stone]);
        inventory.Add(Stone, 10);
        Assert.Contains("No Space left for new Resources", Shell.Screen());
        Assert.True(inventory.hasEnough(Wood, 45));
        Assert.False(inventory.hasEnough(Wood, 46));
        Assert.True(inventory.hasEnough(new System.Collections.Generic.Dictionary<GlobalInventory.ResourceType, int> { { Wood, 45 }, { Stone, 5 } }));
        Assert.False(inventory.hasEnough(new System.Collections.Generic.Dictionary<GlobalInventory.ResourceType, int> { { Wood, 45 }, { Stone, 6 } }));
        // Removing more than is held stops at 0.
        inventory.Remove(Wood, 100);
        Assert.Equal(0, inventory.resourceDictionary[Wood]);
        // With infiniteResources on, Add leaves counts unchanged, any amount is enough, and the
        // pause panel shows 9999.
        inventory.infiniteResources = true;
        inventory.Add(Food, 10);
        Assert.Equal(0, inventory.resourceDictionary[Food]);
        Assert.True(inventory.hasEnough(Metal, 1000));
        Assert.Contains("Wood: 9999", Play.Run("Pause"));
    }

    /// <summary>
    /// Counts how often the resource reports being exhausted.
    /// </summary>
    private class ExhaustionCounter : ICallbackOnResourceExhausted
    {
        public int Count;

        public void OnResourceExhausted() => Count++;
    }

    [Fact]
    public void MiningCreditsOnlyWhatIsLeftAndReportsExhaustionOnce()
    {
        Play.Start();
        var resource = Play.Find<Resource>("Rocks");
        var counter = new ExhaustionCounter();
        resource.SetCallbackOnResourceExhausted(counter);
        // Mining 10 from 5 credits only 5 Stone and reports exhaustion once; the second Mine on 0
        // credits nothing and reports nothing more.
        resource.Amount = 5;
        resource.Mine(10);
        resource.Mine(10);
        Assert.Equal(5, Play.Count(Stone));
        Assert.Equal(0, resource.Amount);
        Assert.Equal(1, counter.Count);
    }
}
