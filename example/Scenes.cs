/*
 * Register gives SceneManager one builder method per scene name, and each builder creates that
 * scene's objects through Make and wires the game's components together by setting their fields
 * directly. The game scene first builds templates under an inactive Prefabs object: the arrow, the
 * house, a young tree, enemies and warriors. It then builds the canvas panels, the world objects,
 * and a GameController that receives those templates and panels. Helpers such as Player, Enemy,
 * Warrior and House give one object and its children a fixed set of components, stats and box
 * colliders. Objects are made in an order that lets later steps reference earlier ones, such as
 * the camera before the player whose Movement needs its transform.
 */
using System.Linq;
using System.Reflection;
using Assets.Scripts;
using Assets.Scripts.Ai;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes from its own components, as the engine loads them from its assets.
/// Art is a placeholder that has a name and nothing else.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These names are the ones LoadScene takes; Shell.Start loads "MainMenu" first.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("MainMenu", BuildMainMenu);
        SceneManager.Register("Game", BuildGame);
    }

    /// <summary>
    /// Three screens share one scene. The menu stays active while Controls and Credits start
    /// hidden, and each of those two holds the menu object to return to. The menu's own Controls
    /// and Credits fields are set at the end, once both exist.
    /// </summary>
    private static void BuildMainMenu()
    {
        // Shell.Screen reads EventSystem.current to report the selected button, so each scene adds
        // one.
        Make("EventSystem").AddComponent<EventSystem>();
        var menu = Make("MainMenu");
        // Shell.Screen lists every TextMeshProUGUI by name and text, so each title shows there.
        Text("Title", menu.transform, "Main menu");
        var mainMenu = menu.AddComponent<MainMenuScript>();
        // The default button is an empty object with only a name, and that name is what
        // Shell.Screen prints when it is selected.
        mainMenu.defaultButton = Make("StartButton", menu.transform);

        var controls = Make("Controls");
        Text("Title", controls.transform, "Controls");
        var controlScreen = controls.AddComponent<UiControlScreen>();
        controlScreen.MainMenu = menu;
        controlScreen.defaultButton = Make("ControlsBackButton", controls.transform);
        controls.SetActive(false);

        var credits = Make("Credits");
        Text("Title", credits.transform, "Credits");
        var creditsScript = credits.AddComponent<CreditsScript>();
        creditsScript.MainMenu = menu;
        creditsScript.defaultButton = Make("CreditsBackButton", credits.transform);
        credits.SetActive(false);

        mainMenu.Controls = controls;
        mainMenu.Credits = credits;
    }

    private static void BuildGame()
    {
        Make("EventSystem").AddComponent<EventSystem>();

        // Templates go under this inactive object, so their behaviours get no Awake, Start or
        // Update. Engine.Clone copies each object's own active flag, so a copy placed outside
        // Prefabs is live.
        var prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        var healthBar = Make("HealthBar", prefabs.transform);
        // Shell.Screen reports each HealthBar by its parent's name plus "bar", and by the x scale
        // of this Bar child.
        healthBar.AddComponent<HealthBar>().Bar = Make("Bar", healthBar.transform);
        var arrow = Make("Arrow", prefabs.transform);
        arrow.AddComponent<ArrowScipt>();
        arrow.AddComponent<Rigidbody>();
        // A trigger box, 0.2 by 0.2 and 2 high, so ArrowScipt's OnTriggerEnter fires on contact
        // rather than a collision.
        Box<Collider>(arrow, 0.2f, 0.2f, true);
        var house = House(prefabs.transform);
        // Planted and at the origin: this is the tree TreeTemplates holds, apart from the grown
        // tree placed in the world below.
        var youngTree = Tree(prefabs.transform, Vector3.zero, GrowingTree.Stance.Planted, healthBar);
        // The last argument picks the behaviour: false gives the Rat an EnemyBehaviour, true gives
        // the Skeleton an AIController.
        var rat = Enemy("Rat", prefabs.transform, healthBar, false);
        var skeleton = Enemy("Skeleton", prefabs.transform, healthBar, true);
        // The same choice for warriors: the Warrior gets WarriorBehaviour, the Veteran an
        // AIController and a wide trigger box.
        var warrior = Warrior("Warrior", prefabs.transform, false);
        var veteran = Warrior("Veteran", prefabs.transform, true);

        // Only the transform is kept, since every panel below is parented to it.
        var canvas = Make("Canvas").transform;
        var costPanel = Make("BuildingResourcePanel", canvas);
        var cost = costPanel.AddComponent<UpdateResourceText>();
        cost.woodText = Text("CostWood", costPanel.transform);
        cost.stoneText = Text("CostStone", costPanel.transform);
        cost.metalText = Text("CostMetal", costPanel.transform);
        // Hidden at start; this and the other hidden panels are handed to UIElements further down.
        costPanel.SetActive(false);

        var inventoryPanel = Make("GlobalInventoryPanel", canvas);
        var inventory = inventoryPanel.AddComponent<UiInventoryUpdate>();
        inventory.woodTextField = Text("Wood", inventoryPanel.transform);
        inventory.stoneTextField = Text("Stone", inventoryPanel.transform);
        inventory.oreTextField = Text("Ore", inventoryPanel.transform);
        inventory.metalTextField = Text("Metal", inventoryPanel.transform);
        inventory.foodTextField = Text("Food", inventoryPanel.transform);
        inventory.arrowsTextField = Text("Arrows", inventoryPanel.transform);
        inventory.bowsTextField = Text("Bows", inventoryPanel.transform);
        inventory.woodSwordsTextField = Text("WoodSwords", inventoryPanel.transform);
        inventory.MetalSwordsTextField = Text("MetalSwords", inventoryPanel.transform);
        // The inventory panel also carries the pause screen, whose default button is its
        // QuitButton child.
        inventoryPanel.AddComponent<PauseScreen>().defaultButton = Make("QuitButton", inventoryPanel.transform);
        inventoryPanel.SetActive(false);

        var equipments = Make("Equipments", canvas);
        var equipment = equipments.AddComponent<UiEquipment>();
        // Shell.Screen prints each Image as its name, its sprite's name and its fill amount, so
        // whatever sprite UiEquipment puts into these three slots shows by name.
        equipment.leftItem = Make("LeftItem", equipments.transform).AddComponent<Image>();
        equipment.currentItem = Make("CurrentItem", equipments.transform).AddComponent<Image>();
        equipment.rightItem = Make("RightItem", equipments.transform).AddComponent<Image>();
        // Each sprite is an Art placeholder carrying only its name, which is what Shell.Screen
        // prints for a slot.
        equipment.neutral = Art<Sprite>("Neutral");
        equipment.bow = Art<Sprite>("Bow");
        equipment.woodSword = Art<Sprite>("WoodSword");
        equipment.ironSword = Art<Sprite>("IronSword");
        equipment.axe = Art<Sprite>("Axe");
        equipment.pickaxe = Art<Sprite>("Pickaxe");
        equipment.rod = Art<Sprite>("Rod");
        equipment.hammer = Art<Sprite>("Hammer");
        equipment.build = Art<Sprite>("Build");
        equipment.plant = Art<Sprite>("Plant");

        var buildingWindow = Make("BuilingWindow", canvas);
        buildingWindow.AddComponent<BuildCreationMenu>().defaultButton = Make("HouseButton", buildingWindow.transform);
        buildingWindow.SetActive(false);
        var gameOverScreen = Make("GameOverScreen", canvas);
        // Kept in a local because GameOver receives it near the end, together with the city hall.
        var gameOverText = Text("GameOverText", gameOverScreen.transform);
        gameOverScreen.SetActive(false);
        var forgeScreen = Make("ForgeScreen", canvas);
        forgeScreen.AddComponent<ForgeScript>().defaultButton = Make("MetalButton", forgeScreen.transform);
        forgeScreen.SetActive(false);
        var health = Make("UiHealth", canvas);
        var healthFill = Make("HealthFill", health.transform).AddComponent<Image>();
        healthFill.sprite = Art<Sprite>("Health");
        health.AddComponent<UiHealth>().progressBar = healthFill;
        var events = Make("UiLastEvents", canvas);
        events.AddComponent<CanvasGroup>();
        // Range(1, 3) yields 1, 2 and 3, so the array holds Event1, Event2 and Event3 in that
        // order.
        events.AddComponent<UiLastEvents>().textPositions = Enumerable.Range(1, 3).Select(i => Text("Event" + i, events.transform)).ToArray();

        // Tagged Building, so Shell.Screen lists it with its health. It has attack 0, health 100
        // and a solid 3 by 3 box, and GameOver receives it later.
        var cityHall = Make("CityHall", null, "Building", new Vector3(-12, 0, 12));
        AddStats(cityHall, 0, 100);
        Box<Collider>(cityHall, 3, 3);
        // Placed at the scene root rather than under Prefabs, so this GrownUp tree is active and
        // live.
        Tree(null, new Vector3(2, 0, 0), GrowingTree.Stance.GrownUp, healthBar);
        var rock = Make("Rock", null, "Untagged", new Vector3(-2, 0, 0));
        var stones = rock.AddComponent<RegeneratingStones>();
        // The mineable and exhausted forms are two children tagged Rocks and ExhaustedRock, both
        // with solid 1 by 1 boxes; only the first carries a Resource, of type Stone.
        stones.MineableResourceGameObject = Make("Stones", rock.transform, "Rocks");
        Box<Collider>(stones.MineableResourceGameObject, 1, 1);
        stones.MineableResourceGameObject.AddComponent<Resource>().ResourceType = GlobalInventory.ResourceType.Stone;
        stones.ExhaustedResourceGameObject = Make("Exhausted", rock.transform, "ExhaustedRock");
        Box<Collider>(stones.ExhaustedResourceGameObject, 1, 1);
        // These three carry only a tag and a solid box: 3 by 1 for the fishing area, 1 by 1 for
        // the forge and the rubble.
        Box<Collider>(Make("FishingArea", null, "FishingArea", new Vector3(0, 0, -2.4f)), 3, 1);
        Box<Collider>(Make("Forge", null, "Forge", new Vector3(0, 0, 2)), 1, 1);
        Box<Collider>(Make("Rubble", null, "Obstacle", new Vector3(0, 0, 10)), 1, 1);
        // The crate gets a Rigidbody, a solid box and PutBackToYZero; it is tagged Obstacle like
        // the rubble.
        var crate = Make("Crate", null, "Obstacle", new Vector3(0, 0, -6));
        crate.AddComponent<Rigidbody>();
        Box<Collider>(crate, 1, 1);
        crate.AddComponent<PutBackToYZero>();
        // The farm has no collider and no tag, so Shell.Screen does not list it; its
        // AutomaticResourcesFarm is set to Food.
        Make("Farm", null, "Untagged", new Vector3(-8, 0, 0)).AddComponent<AutomaticResourcesFarm>().type = GlobalInventory.ResourceType.Food;
        Barracks("Barracks", new Vector3(8, 0, 8), warrior, 120);
        // Ready ten seconds after the first wave: left alone, the Veteran meets it; cleared by
        // then, it waits for the next.
        Barracks("VeteranBarracks", new Vector3(12, 0, 8), veteran, 130);

        // Tagged GameController, so it shows on screen; it gathers the inventory, templates, UI
        // references, arrow holder and enemy spawning.
        var gameController = Make("GameController", null, "GameController");
        gameController.AddComponent<GlobalInventory>();
        // The house costs 5 wood and 3 stone, has Offset (0, 0, 2.5) and refers to the House
        // template under Prefabs.
        gameController.AddComponent<BuildingTemplates>().buildings = new[]
        {
            new BuildingTemplates.Building { Name = "House", building = house, Offset = new Vector3(0, 0, 2.5f), Wood = 5, Stone = 3 }
        };
        // One tree template, the Planted young tree, with Offset (0, 0, 2).
        gameController.AddComponent<TreeTemplates>().trees = new[]
        {
            new TreeTemplates.TreeTemplate { Name = "Tree", Tree = youngTree, Offset = new Vector3(0, 0, 2) }
        };
        var elements = gameController.AddComponent<UIElements>();
        elements.BuildingResourcePanel = costPanel;
        elements.GlobalInventoryPanel = inventoryPanel;
        elements.Equipments = equipments;
        elements.BuilingWindow = buildingWindow;
        elements.GameOverScreen = gameOverScreen;
        elements.ForgeScreen = forgeScreen;
        var gameOver = gameController.AddComponent<GameOver>();
        gameOver.text = gameOverText;
        gameOver.cityHall = cityHall;
        gameController.AddComponent<ArrowHolder>().arrowTemplate = arrow;
        var spawner = gameController.AddComponent<EnemySpawner>();
        spawner.rat = rat;
        spawner.skeleton = skeleton;
        // Three spawn points at the root: i = 0, 1, 2 gives x = 20, 22, 24, all at z = 20.
        spawner.spawnPositions = Enumerable.Range(0, 3).Select(i => Make("EnemySpawn" + i, null, "Untagged", new Vector3(20 + 2 * i, 0, 20)).transform).ToArray();
        // Two levels of one wave each: first a Rat and a Skeleton, then two Rats and a Skeleton.
        spawner.EnemyLevelWaves = new[]
        {
            Level(SingleEnemy.EnemyType.Rat, SingleEnemy.EnemyType.Skeleton),
            Level(SingleEnemy.EnemyType.Rat, SingleEnemy.EnemyType.Rat, SingleEnemy.EnemyType.Skeleton)
        };
        gameController.AddComponent<SpawnWave>();

        // From (0, 10, -10) the look direction (0, -10, 10) points straight at the origin, 45
        // degrees downward.
        var camera = Make("Main Camera", null, "MainCamera", new Vector3(0, 10, -10));
        camera.transform.rotation = Quaternion.LookRotation(new Vector3(0, -10, 10), Vector3.up);
        // The camera comes first because the player's Movement takes its transform; CameraFollow
        // then receives the player's transform.
        var player = Player(camera.transform, arrow, healthBar);
        camera.AddComponent<CameraFollow>().targeTransform = player.transform;
    }

    /// <summary>
    /// Tag Player, attack 10 and health 100; the camera and the two templates come from BuildGame.
    /// </summary>
    private static GameObject Player(Transform camera, GameObject arrow, GameObject healthBar)
    {
        var player = Make("Player", null, "Player");
        player.AddComponent<Movement>().CameraTransform = camera;
        player.AddComponent<PlayerMovement>();
        player.AddComponent<PlayerMoveAnimation>();
        player.AddComponent<PlayerStance>();
        player.AddComponent<Interact>();
        player.AddComponent<CreateBuilding>();
        AddStats(player, 10, 100);
        var shootArrow = player.AddComponent<ShootArrow>();
        shootArrow.arrow = arrow;
        // The arrow's push goes along its back, so the spawn point faces backwards.
        shootArrow.spawnPosition = Make("ArrowSpawn", player.transform, "Untagged", new Vector3(0, 1, 0.8f)).transform;
        shootArrow.spawnPosition.localRotation = Quaternion.LookRotation(Vector3.back, Vector3.up);
        player.AddComponent<FishingScript>();
        player.AddComponent<PlantTree>();
        // The AudioSource keeps a list of played clips, which Shell.Screen prints and clears on
        // every screen.
        player.AddComponent<AudioSource>();
        var sounds = player.AddComponent<SoundController>();
        // Each pair names a private instance field of SoundController and a clip, and that field
        // gets a one-element array with an Art clip of that name. A name with no matching field
        // makes GetField return null, and the SetValue call then throws.
        foreach (var (field, clip) in new[] { ("footStepSounds", "FootStep"), ("footStepRunSounds", "FootStepRun"), ("swordSlashSounds", "SwordSlash"),
            ("arrowSounds", "ArrowShot"), ("chopSounds", "Chop"), ("hammerSounds", "Hammering"), ("pickaxeSounds", "Pickaxeing"), ("plantTreeSounds", "PlantTree") })
        {
            typeof(SoundController).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sounds, new[] { Art<AudioClip>(clip) });
        }
        var weapons = player.AddComponent<WeaponAttachScript>();
        // Each weapon is an inactive child named after it, made by Weapon below.
        weapons.Sword = Weapon("Sword", player);
        weapons.Bow = Weapon("Bow", player);
        weapons.Axe = Weapon("Axe", player);
        weapons.Pickaxe = Weapon("Pickaxe", player);
        weapons.Hammer = Weapon("Hammer", player);
        weapons.Rod = Weapon("Rod", player);
        player.AddComponent<HealthBarSpawner>().HealthBarTemplate = healthBar;
        player.AddComponent<PutBackToYZero>();
        // A solid 1 by 1 CharacterController, 2 high like every Box.
        Box<CharacterController>(player, 1, 1);

        var animator = player.AddComponent<Animator>();
        animator.AddEvent("useSword", null, "SwordSlash", "AllowInterupt");
        animator.AddEvent("useBow", null, "ShootNewArrow", "ShootArrow", "AllowInterupt");
        animator.AddEvent("useAxt", null, "Chop", "AllowInterupt");
        animator.AddEvent("usePickaxe", null, "Pickaxeing");
        animator.AddEvent("useHammer", null, "Hammering", "AllowInterupt");
        animator.AddEvent("plant", null, "PlantNewTree", "PlantTree", "AllowInterupt");
        animator.AddEvent("fishingStart", null, "FishingCompleted", "AllowInterupt");
        animator.AddEvent("walking", true, "FootStep");
        animator.AddEvent("running", true, "FootStepRun");
        // The weapon parameter's value is the index into this array: 0 goes with Detach, 1 with
        // AttachSword, and so on up to 6 with AttachPickaxe.
        var attach = new[] { "Detach", "AttachSword", "AttachBow", "AttachRod", "AttachAxt", "AttachHammer", "AttachPickaxe" };
        for (var weapon = 0; weapon < attach.Length; weapon++)
        {
            animator.AddEvent("weapon", weapon, attach[weapon]);
        }
        return player;
    }

    /// <summary>
    /// Starts inactive, so its components stay off until something activates it.
    /// </summary>
    private static GameObject Weapon(string name, GameObject player)
    {
        var weapon = Make(name, player.transform);
        weapon.SetActive(false);
        return weapon;
    }

    /// <summary>
    /// Builds the house template: a root with stats and a trigger, a template child used while
    /// placing, and a solid model child.
    /// </summary>
    private static GameObject House(Transform parent)
    {
        var house = Make("House", parent, "Building");
        var building = house.AddComponent<BuildingScript>();
        building.buildingName = "House";
        // Max health 200 but current health 0, so a house starts with no health.
        AddStats(house, 0, 200).health = 0;
        house.AddComponent<TriggerBuildingResourcePanel>();
        // A 3 by 3 trigger around the house, larger than the 2 by 2 boxes of its children.
        Box<Collider>(house, 3, 3, true);
        // The template child, tagged BuildingTemplate, gets the Blocked, Placeable and Placed
        // materials, a 2 by 2 trigger and a Renderer.
        building.templateBuilding = Make("Template", house.transform, "BuildingTemplate");
        var colors = building.templateBuilding.AddComponent<ColorTemplateBuilding>();
        colors.BlockedMaterial = Art<Material>("Blocked");
        colors.PlaceableMaterial = Art<Material>("Placeable");
        colors.PlacedMaterial = Art<Material>("Placed");
        Box<Collider>(building.templateBuilding, 2, 2, true);
        building.templateBuilding.AddComponent<Renderer>();
        // The model child, tagged BuildingModel, has a solid 2 by 2 box.
        building.realBuilding = Make("Model", house.transform, "BuildingModel");
        Box<Collider>(building.realBuilding, 2, 2);
        return house;
    }

    /// <summary>
    /// Called with Prefabs and Planted, it makes the tree template; called with no parent, it makes
    /// a tree in the scene.
    /// </summary>
    private static GameObject Tree(Transform parent, Vector3 position, GrowingTree.Stance stance, GameObject healthBar)
    {
        var tree = Make("Tree", parent, "Untagged", position);
        var growingTree = tree.AddComponent<GrowingTree>();
        // All three stages are built whatever the stance; each is its own child, made by Stage
        // below.
        growingTree.currentStance = stance;
        growingTree.planted = Stage("Planted");
        growingTree.growing = Stage("Growing");
        growingTree.grownUp = Stage("GrownUp");
        return tree;

        // A local function over tree. Each stage is tagged Tree and gets a solid 1 by 1 box, a
        // Wood Resource, and a ResourceBarSpawner with the shared health bar template.
        GameObject Stage(string name)
        {
            var stage = Make(name, tree.transform, "Tree");
            Box<Collider>(stage, 1, 1);
            stage.AddComponent<Resource>().ResourceType = GlobalInventory.ResourceType.Wood;
            stage.AddComponent<ResourceBarSpawner>().HealthBarTemplate = healthBar;
            return stage;
        }
    }

    private static GameObject Enemy(string name, Transform parent, GameObject healthBar, bool older)
    {
        // Tagged Damageable, the tag ArrowScipt checks before it deals damage.
        var enemy = Make(name, parent, "Damageable");
        // Attack 5 and health 30 for both Rat and Skeleton.
        AddStats(enemy, 5, 30);
        enemy.AddComponent<EnemyInteract>();
        enemy.AddComponent<EnemyAnimation>();
        enemy.AddComponent<NavMeshAgent>().stoppingDistance = 2;
        enemy.AddComponent<Movement>();
        Box<CharacterController>(enemy, 1, 1);
        enemy.AddComponent<RemoveOnDeath>();
        enemy.AddComponent<HealthBarSpawner>().HealthBarTemplate = healthBar;
        var colorizer = enemy.AddComponent<DamageTakenColorizer>();
        colorizer.objectToColorize = Make("Model", enemy.transform);
        // The skin material is named after the enemy, such as RatSkin or SkeletonSkin; Damage is
        // the second material.
        colorizer.objectToColorize.AddComponent<Renderer>().material = Art<Material>(name + "Skin");
        colorizer.damageMaterial = Art<Material>("Damage");
        enemy.AddComponent<Animator>();
        // What the enemy notices.
        Box<Collider>(enemy, 6, 6, true);
        if (older)
        {
            enemy.AddComponent<AIController>();
        }
        else
        {
            // Within the reach of EnemyInteract, so that its attacks land.
            enemy.AddComponent<EnemyBehaviour>().stoppingRadius = 1.5f;
        }
        return enemy;
    }

    private static GameObject Warrior(string name, Transform parent, bool older)
    {
        // Tagged NPC, not Damageable, so ArrowScipt passes over warriors.
        var warrior = Make(name, parent, "NPC");
        if (older)
        {
            warrior.AddComponent<AIController>();
            // What the warrior notices: from its barracks, the enemies on their way to the city
            // hall.
            Box<Collider>(warrior, 16, 16, true);
        }
        else
        {
            warrior.AddComponent<WarriorBehaviour>().stoppingRadius = 1.5f;
        }
        warrior.AddComponent<NPCInteract>();
        warrior.AddComponent<NPCAnimation>();
        // Attack 10, as for the player, with health 50.
        AddStats(warrior, 10, 50);
        warrior.AddComponent<NavMeshAgent>().stoppingDistance = 2;
        warrior.AddComponent<Movement>();
        Box<CharacterController>(warrior, 1, 1);
        warrior.AddComponent<RemoveOnDeath>();
        warrior.AddComponent<Animator>();
        return warrior;
    }

    /// <summary>
    /// A plain root object holding WarriorSpawn, with waitTime passed on unchanged.
    /// </summary>
    private static void Barracks(string name, Vector3 position, GameObject warrior, float waitTime)
    {
        var barracks = Make(name, null, "Untagged", position);
        var warriorSpawn = barracks.AddComponent<WarriorSpawn>();
        warriorSpawn.warriorTemplate = warrior;
        warriorSpawn.waitTime = waitTime;
        // A child one unit forward in local space. The barracks is not rotated, so for (8, 0, 8)
        // the spawn point sits at (8, 0, 9).
        warriorSpawn.spawn = Make("Spawn", barracks.transform, "Untagged", Vector3.forward).transform;
    }

    /// <summary>
    /// Each level holds exactly one wave, with one SingleEnemy per type in the order given;
    /// Level(Rat, Skeleton) gives one wave of two.
    /// </summary>
    private static EnemyLevelWave Level(params SingleEnemy.EnemyType[] types) => new EnemyLevelWave
    {
        Waves = new[] { new EnemyWave { Enemies = types.Select(t => new SingleEnemy { Type = t }).ToArray() } }
    };

    /// <summary>
    /// Melee and bow attack get the same value and health starts full; callers can still change
    /// fields on the returned Stats, as House does.
    /// </summary>
    private static Stats AddStats(GameObject gameObject, int attack, int health)
    {
        var stats = gameObject.AddComponent<Stats>();
        stats.attack = attack;
        stats.attackBow = attack;
        stats.maxHealth = health;
        stats.health = health;
        return stats;
    }

    /// <summary>
    /// Only width and depth vary: the height is always 2, and the box is solid unless trigger is
    /// passed.
    /// </summary>
    private static T Box<T>(GameObject gameObject, float width, float depth, bool trigger = false) where T : Collider, new()
    {
        var collider = gameObject.AddComponent<T>();
        collider.size = new Vector3(width, 2, depth);
        collider.isTrigger = trigger;
        return collider;
    }

    private static TextMeshProUGUI Text(string name, Transform parent, string text = "")
    {
        var component = Make(name, parent).AddComponent<TextMeshProUGUI>();
        component.text = text;
        return component;
    }

    /// <summary>
    /// Creates an asset with nothing but a name; Shell.Screen prints these names for sprites and
    /// clips.
    /// </summary>
    private static T Art<T>(string name) where T : Object, new() => new T { name = name };

    /// <summary>
    /// A new object at the given position, local to its parent.
    /// </summary>
    private static GameObject Make(string name, Transform parent = null, string tag = "Untagged", Vector3 position = default)
    {
        // The tag matters for output too: Shell.Screen lists only objects whose tag is not
        // Untagged.
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.SetParent(parent);
        // Set after SetParent, so it is relative to the parent, or a world position at the root.
        gameObject.transform.localPosition = position;
        return gameObject;
    }
}
