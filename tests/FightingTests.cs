/*
 * Checks combat, enemy waves, barracks warriors, the HUD and game over. Each test spawns prefabs
 * taken from the scene's EnemySpawner and WarriorSpawn at chosen ground positions, runs simulated
 * time through Play, and checks health, NavMeshAgent state, animator flags, inventory counts and
 * screen text. Every test starts a fresh game with Play.Start. The city hall is the Stats on the
 * object tagged Building, and the sword and bow are reached with ChangeLeft from the starting
 * Neutral stance.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Ai;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static GlobalInventory.ResourceType;

public class FightingTests
{
    private static EnemySpawner Spawner => Play.Find<EnemySpawner>("GameController");

    private static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    /// <summary>
    /// The first WarriorSpawn's template; the older-controller test uses the second one's.
    /// </summary>
    private static GameObject WarriorTemplate => UnityEngine.Object.FindObjectsOfType<WarriorSpawn>()[0].warriorTemplate;

    /// <summary>
    /// Takes the first object tagged Building, which these tests treat as the city hall.
    /// </summary>
    private static Stats CityHall => Play.Find<Stats>("Building");

    /// <summary>
    /// Spawns on the ground plane at y 0, without rotation.
    /// </summary>
    private static GameObject Spawn(GameObject prefab, float x, float z) => UnityEngine.Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity);

    private static int Health(GameObject gameObject) => gameObject.GetComponent<Stats>().health;

    /// <summary>
    /// Lets the enemy reach the city hall and hit it, then steps the player into its trigger and
    /// out again.
    /// </summary>
    private static void AttackBuildingThenChasePlayer(GameObject enemy)
    {
        // Four seconds let the enemy walk to the city hall and damage it.
        Play.Run("wait 4");
        Assert.True(CityHall.health < 100);
        // With the player placed 2.5 to the side, inside the enemy's trigger, the enemy stops
        // navigating (agent disabled) and hurts the player over three seconds.
        Player.transform.position = enemy.transform.position + new Vector3(2.5f, 0, 0);
        Play.Run("wait 3");
        Assert.False(enemy.GetComponent<NavMeshAgent>().enabled);
        Assert.True(Health(Player) < 100);
        // Once the player is back at the origin, out of reach, the agent is enabled again within
        // 0.1 s and the enemy moves on.
        Player.transform.position = Vector3.zero;
        Play.Run("wait 0.1");
        Assert.True(enemy.GetComponent<NavMeshAgent>().enabled);
    }

    [Fact]
    public void SwordHitsTheEnemyInReachUntilItIsRemoved()
    {
        Play.Start();
        // The rat spawns just ahead and to the right of the player at the origin, within sword
        // reach; the player turns toward it, hence forward.x above 0.1.
        var rat = Spawn(Spawner.rat, 0.5f, 1.5f);
        // Two ChangeLeft go Neutral, Bow, Sword. One hit takes 10 of the rat's 30 health, leaving
        // 20, so the bar reads 20/30 = 0.67.
        var screen = Play.Run("ChangeLeft", "ChangeLeft", "Interact");
        Assert.Contains("Rat(Clone) bar: 0.67", screen);
        Assert.Equal(20, Health(rat));
        // The hit flashes the Damage material; after 0.3 s the rat's own RatSkin is back.
        Assert.Equal("Damage", rat.GetComponent<DamageTakenColorizer>().objectToColorize.GetComponent<Renderer>().material.name);
        Assert.True(Player.transform.forward.x > 0.1f);
        Play.Run("wait 0.3");
        Assert.Equal("RatSkin", rat.GetComponent<DamageTakenColorizer>().objectToColorize.GetComponent<Renderer>().material.name);
        // Two more hits take 20 to 0, and the rat leaves the screen.
        Assert.DoesNotContain("Rat(Clone)", Play.Run("Interact", "wait 0.02", "Interact", "wait 0.02"));
    }

    [Fact]
    public void BowShootsBatchesOfTenArrowsTheWayThePlayerFaces()
    {
        Play.Start();
        // One ChangeLeft is the Bow; with no Arrows nothing is shot and no arrow object exists.
        Assert.Contains("Not Enough Arrows. Need 10 Arrows at least.", Play.Run("ChangeLeft", "Interact", "wait 0.02"));
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Assets.Scripts.ArrowScipt>());
        Play.Find<GlobalInventory>("GameController").resourceDictionary[Arrows] = 10;
        // The rat stands 8 units straight ahead on +z, the way the player starts facing.
        var rat = Spawn(Spawner.rat, 0, 8);
        // The first shot takes a batch of 10 from the inventory and hits once (30 to 20). The
        // second shot comes from that batch (20 to 10), so the count stays 0.
        Assert.Contains("Used 10 Arrows", Play.Run("Interact", "wait 0.5"));
        Assert.Equal(20, Health(rat));
        Play.Run("Interact", "wait 0.5");
        Assert.Equal(10, Health(rat));
        Assert.Equal(0, Play.Count(Arrows));
    }

    [Fact]
    public void ArrowsAreTakenByTenAndTheirObjectsReusedInTurn()
    {
        Play.Start();
        var holder = Play.Find<ArrowHolder>("GameController");
        // Kept so its object can be recognised when the holder comes back round to it.
        var first = holder.GetArrow();
        Play.Find<GlobalInventory>("GameController").resourceDictionary[Arrows] = 15;
        var shootArrow = Player.GetComponent<ShootArrow>();
        // The first shot takes 10 of the 15, leaving 5, and the next nine draw from that batch.
        for (var shot = 0; shot < 10; shot++)
        {
            shootArrow.ShootNewArrow();
        }
        Assert.Equal(5, Play.Count(Arrows));
        // The eleventh shot needs a new batch of 10, but only 5 are left, so it is refused and
        // nothing is taken.
        shootArrow.ShootNewArrow();
        Assert.Contains("Not Enough Arrows", Shell.Screen());
        Assert.Equal(5, Play.Count(Arrows));
        // The first call and ten shots handed out 11 objects and these nine calls make 20, so the
        // 21st call returning the first object shows a pool of 20 reused in order.
        for (var arrow = 11; arrow < 20; arrow++)
        {
            Assert.NotSame(first, holder.GetArrow());
        }
        Assert.Same(first, holder.GetArrow());
    }

    [Fact]
    public void WaveComesEveryWaitTimeAtTheSpawnPositions()
    {
        Play.Start();
        // The first wave comes at 120 s: nothing by 119.9 s, the message by 120.1 s.
        Assert.DoesNotContain("Enemies are coming", Play.Run("wait 119.9"));
        var screen = Play.Run("wait 0.2");
        Assert.Contains("Prepare yourself. Enemies are coming!", screen);
        var rat = Play.Named("Rat(Clone)").transform.position;
        var skeleton = Play.Named("Skeleton(Clone)").transform.position;
        // Each type appears within one unit of its own spawn position: the rat at index 0, the
        // skeleton at index 1.
        Assert.InRange((rat - Spawner.spawnPositions[0].position).magnitude, 0f, 1f);
        Assert.InRange((skeleton - Spawner.spawnPositions[1].position).magnitude, 0f, 1f);
    }

    [Fact]
    public void EnemyAttacksTheNearestBuildingAndChasesThePlayerInItsTrigger()
    {
        Play.Start();
        // The rat starts at (-6, 12) and heads for the city hall, which the Target check below
        // confirms.
        var rat = Spawn(Spawner.rat, -6, 12);
        AttackBuildingThenChasePlayer(rat);
        Assert.True(rat.GetComponent<Animator>().GetBool("attack"));
        Assert.Same(CityHall.transform, rat.GetComponent<EnemyBehaviour>().Target);
        // With no building left the rat stands still: it is in the same position a second later,
        // with the running flag off.
        UnityEngine.Object.Destroy(CityHall.gameObject);
        Play.Run("wait 2");
        var position = rat.transform.position;
        Play.Run("wait 1");
        Assert.Equal(position, rat.transform.position);
        Assert.False(rat.GetComponent<Animator>().GetBool("running"));
        // The player draws the rat into a fight, a warrior is spawned 2 units from it on +z, and
        // then the player leaves; the rat takes the warrior as its next Target.
        Player.transform.position = rat.transform.position + new Vector3(2.5f, 0, 0);
        Play.Run("wait 0.1");
        var warrior = Spawn(WarriorTemplate, rat.transform.position.x, rat.transform.position.z + 2);
        Play.Run("wait 0.1");
        Player.transform.position = Vector3.zero;
        Play.Run("wait 0.1");
        Assert.Same(warrior.transform, rat.GetComponent<EnemyBehaviour>().Target);
    }

    [Fact]
    public void EnemyGoesOnToItsBuildingWhenTheWarriorItChasesDies()
    {
        // Runs the same check for both enemy prefabs, each on a fresh game; the name goes into the
        // assertion message to tell which one failed.
        foreach (var name in new[] { "Rat", "Skeleton" })
        {
            Play.Start();
            var enemy = Spawn(name == "Rat" ? Spawner.rat : Spawner.skeleton, 10, -10);
            // Two units away, the warrior engages the enemy at once, which disables the enemy's
            // agent.
            var warrior = Spawn(WarriorTemplate, 10, -8);
            Play.Run("wait 0.1");
            Assert.False(enemy.GetComponent<NavMeshAgent>().enabled);
            // Killing the warrior must send the enemy back toward the city hall: over the next
            // second it closes in by more than one unit.
            warrior.GetComponent<Stats>().GetDamage(100);
            Play.Run("wait 0.1");
            var distance = (enemy.transform.position - CityHall.transform.position).magnitude;
            Play.Run("wait 1");
            Assert.True((enemy.transform.position - CityHall.transform.position).magnitude < distance - 1, name);
        }
    }

    [Fact]
    public void OlderControllerAttacksBuildingsChasesThePlayerAndLeadsNpcsToEnemies()
    {
        Play.Start();
        // Console.Error is captured while the veteran runs for a second and is put back before the
        // assertion, so any error its controller logs fails the test.
        var error = Console.Error;
        var errors = new StringWriter();
        Console.SetError(errors);
        var veteran = Spawn(UnityEngine.Object.FindObjectsOfType<WarriorSpawn>()[1].warriorTemplate, 12, 9);
        Play.Run("wait 1");
        Console.SetError(error);
        Assert.Empty(errors.ToString());
        var skeleton = Spawn(Spawner.skeleton, -6, 12);
        AttackBuildingThenChasePlayer(skeleton);
        // The veteran is put 6 units from the skeleton so that it engages. After 6 s the skeleton
        // must be destroyed, which Unity's bool conversion reports as false, or be under 30
        // health.
        veteran.transform.position = skeleton.transform.position + new Vector3(6, 0, 0);
        Play.Run("wait 6");
        Assert.True(!skeleton || Health(skeleton) < 30);
    }

    [Fact]
    public void WarriorStandsAtTheBarracksAndFightsEnemiesOneAfterAnother()
    {
        Play.Start();
        // A waitTime of 1000 keeps waves away, and the Farm is switched off so that it adds no
        // Food.
        Play.Find<SpawnWave>("GameController").waitTime = 1000;
        Play.Named("Farm").SetActive(false);
        Play.Find<GlobalInventory>("GameController").resourceDictionary[Food] = 20;
        // At 120 s the barracks spends all 20 Food on a warrior standing at (8, 0, 9).
        Assert.Contains("NPC Warrior(Clone) (8.00, 0.00, 9.00)", Play.Run("wait 120.1"));
        Assert.Equal(0, Play.Count(Food));
        // Two rats stand 5 and 8 units beyond the warrior on +z; within 20 s it must defeat both
        // (nothing tagged Damageable is left) and survive.
        Spawn(Spawner.rat, 8, 14);
        Spawn(Spawner.rat, 8, 17);
        Play.Run("wait 20");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Damageable"));
        Assert.NotNull(GameObject.FindGameObjectWithTag("NPC"));
    }

    [Fact]
    public void WarriorAndEnemyHitEachOtherWithTheRubbleInReach()
    {
        Play.Start();
        // With the city hall gone, the rat and the warrior, 4.2 units apart, fight each other, and
        // after 2 s both have lost health.
        UnityEngine.Object.Destroy(CityHall.gameObject);
        var rat = Spawn(Spawner.rat, 0, 11.2f);
        var warrior = Spawn(WarriorTemplate, 0, 7);
        Play.Run("wait 2");
        Assert.True(Health(rat) < 30);
        Assert.True(Health(warrior) < 50);
    }

    [Fact]
    public void BarracksPaysTwentyFoodACycleAndRemovesItsWarriorWithout()
    {
        Play.Start();
        Play.Find<GlobalInventory>("GameController").resourceDictionary[Food] = 40;
        var barracks = UnityEngine.Object.FindObjectsOfType<WarriorSpawn>()[0];
        // A second Spawn in the same cycle pays again (40 to 0 Food) but leaves a single warrior.
        barracks.Spawn();
        barracks.Spawn();
        Assert.Single(GameObject.FindGameObjectsWithTag("NPC"));
        Assert.Equal(0, Play.Count(Food));
        Play.Run("wait 0.02");
        // With no Food for the next payment, the warrior is removed within a frame.
        barracks.Spawn();
        Play.Run("wait 0.02");
        Assert.Empty(GameObject.FindGameObjectsWithTag("NPC"));
    }

    [Fact]
    public void HudShowsHealthAndTheLatestEventsNumberedUntilTheyFade()
    {
        Play.Start();
        // 25 damage on 100 health leaves the bar at 0.75.
        Player.GetComponent<Stats>().GetDamage(25);
        Assert.Contains("HealthFill: Health 0.75", Play.Run("wait 0.02"));
        // Four events for three slots: a drops out, and b to d stay, each numbered by its place in
        // the sequence.
        foreach (var text in new[] { "a", "b", "c", "d" })
        {
            UiLastEvents.AddEvent(text);
        }
        var screen = Play.Run("wait 2");
        Assert.Contains("Event1: b   (2)", screen);
        Assert.Contains("Event3: d   (4)", screen);
        // Two seconds in, the first CanvasGroup has faded to about 0.6 alpha; by 5.1 s the entries
        // are gone.
        Assert.InRange(UnityEngine.Object.FindObjectsOfType<CanvasGroup>()[0].alpha, 0.58f, 0.62f);
        Assert.DoesNotContain("(4)", Play.Run("wait 3.1"));
        // Once the list has cleared, numbering starts again at 1.
        UiLastEvents.AddEvent("e");
        Assert.Contains("Event1: e   (1)", Play.Run("wait 0.02"));
    }

    [Fact]
    public void GameOverStopsTimeCountsDefeatedEnemiesAndSubmitReturnsToTheMenu()
    {
        Play.Start();
        var rat = Spawn(Spawner.rat, 10, -10);
        var skeleton = Spawn(Spawner.skeleton, 20, -10);
        Play.Run("wait 0.02");
        // One enemy is killed and then the city hall is destroyed, so game over counts 1 defeated
        // enemy.
        rat.GetComponent<Stats>().GetDamage(100);
        CityHall.GetDamage(1000);
        var position = skeleton.transform.position;
        Assert.Contains("GameOverText: Enemied defeated: 1", Play.Run("wait 1"));
        // Time is stopped, so the skeleton doesn't move.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(position, skeleton.transform.position);
        Assert.Contains("selected: QuitButton", Play.Run("Pause", "wait 0.02"));
        // Submit on the selected Quit button goes to the menu and sets time back to 1.
        Assert.Contains("Title: Main menu", Play.Run("Submit"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void StatsClampAndOnlyDamageableDeathsCount()
    {
        Play.Start();
        var stats = Player.GetComponent<Stats>();
        // Healing at full health stays at 100, and damage beyond what is left stops at 0.
        stats.GetHeal(50);
        Assert.Equal(100, stats.health);
        var warrior = Spawn(WarriorTemplate, 10, -10);
        Play.Run("wait 0.02");
        warrior.GetComponent<Stats>().GetDamage(100);
        Assert.Equal(0, Health(warrior));
        stats.GetDamage(500);
        Assert.Equal(0, stats.health);
        // Neither the dead warrior nor the player counts as a defeated enemy.
        Assert.Contains("Enemied defeated: 0", Play.Run("wait 0.02"));
    }

    [Fact]
    public void LevelRisesAfterItsWavesIsCappedAndLongWavesAreCut()
    {
        Play.Start();
        // Five waves at level 1 add 2 enemies each (10) without raising the level; the sixth
        // reports level 2 and adds 3.
        for (var wave = 0; wave < 5; wave++)
        {
            Spawner.SpawnEnemies();
        }
        Assert.Equal(1, Spawner.level);
        Assert.Equal(10, GameObject.FindGameObjectsWithTag("Damageable").Length);
        Spawner.SpawnEnemies();
        Assert.Equal(2, Spawner.level);
        Assert.Equal(13, GameObject.FindGameObjectsWithTag("Damageable").Length);
        // Level 7 spawns from the edited entry at index 1, so higher levels are capped there. Its
        // four rats give only 3 (13 to 16) along with a warning, matching three spawn positions.
        Spawner.level = 7;
        Spawner.EnemyLevelWaves[1].Waves[0].Enemies = Enumerable.Repeat(new SingleEnemy { Type = SingleEnemy.EnemyType.Rat }, 4).ToArray();
        var error = Console.Error;
        var warnings = new StringWriter();
        Console.SetError(warnings);
        Spawner.SpawnEnemies();
        Console.SetError(error);
        Assert.Equal(16, GameObject.FindGameObjectsWithTag("Damageable").Length);
        Assert.Contains("Run out of Spawn Positions", warnings.ToString());
        // With only one spawn position left, a level-1 wave of 2 is cut to 1 (16 to 17).
        Spawner.spawnPositions = Spawner.spawnPositions.Take(1).ToArray();
        Spawner.level = 1;
        Spawner.SpawnEnemies();
        Assert.Equal(17, GameObject.FindGameObjectsWithTag("Damageable").Length);
    }

    [Fact]
    public void AnimationEventsPlayTheirSounds()
    {
        Play.Start();
        var animator = Player.GetComponent<Animator>();
        // Each animator trigger must play its clip through an animation event within a frame.
        foreach (var (trigger, clip) in new[] { ("useSword", "SwordSlash"), ("useBow", "ArrowShot"), ("useAxt", "Chop"), ("useHammer", "Hammering"), ("usePickaxe", "Pickaxeing"), ("plant", "PlantTree") })
        {
            animator.SetTrigger(trigger);
            Assert.Contains("sound: " + clip, Play.Run("wait 0.02"));
        }
        animator.SetBool("walking", true);
        // The newline after FootStep tells walking apart from FootStepRun, which contains it.
        Assert.Contains("sound: FootStep" + Environment.NewLine, Play.Run("wait 0.02"));
        animator.SetBool("running", true);
        Assert.Contains("sound: FootStepRun", Play.Run("wait 0.02"));
    }
}
