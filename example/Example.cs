// The engine's part, which Unity's scene and prefab files hold and which are not here: builds the prefabs and the
// scenes with the Inspector's settings, then reads typed input, a line a step, and runs the frames in the stand-in engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Layer numbers for ground and mobs; the masks below are built as 1 &lt;&lt; layer, so
    /// GroundLayer 8 gives the mask 256 and MobLayer 9 gives 512.
    /// </summary>
    public const int GroundLayer = 8, MobLayer = 9;
    /// <summary>
    /// Prefabs are made once by BuildPrefabs and reused by the scene builders each time a scene
    /// loads; the two heart sprites are also handed to HeartsHealth, so Status can tell a full
    /// heart by reference.
    /// </summary>
    static GameObject player, gameManager, fireball, grenade, opossum, frog;
    static readonly Sprite fullHeart = new Sprite(), emptyHeart = new Sprite();

    public static void Main()
    {
        Setup();
        // Runs one Step per input line and prints its status, until the input ends or a script has
        // called Application.Quit.
        for (string line; !Host.QuitRequested && (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Step(line));
        }
    }

    // a line of typed input: buttons and keys held for the step, the axis, the mouse, a UI click, the step's frames
    public static string Step(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var held = new List<string>();
        int frames = 1;
        // A click line is 'click', an object's name, a method and an optional argument, so it
        // needs at least the name and the method; it sends that message, holds no keys and still
        // runs the one default frame.
        if (words.FirstOrDefault() == "click")
        {
            GameObject.Find(words[1])?.SendMessage(words[2], words.Length > 3 ? words[3] : null);
        }
        else foreach (string word in words)
        {
            // Integers set the frame count, and the last one wins; the axis and the mouse keep
            // their values in later steps until they are set again; any other word is a button or
            // key held through this step's frames.
            if (int.TryParse(word, out int n)) frames = n;
            else if (word.StartsWith("Horizontal=")) Host.SetAxis("Horizontal", float.Parse(word.Substring(11)));
            else if (word.StartsWith("mouse="))
            {
                var xy = word.Substring(6).Split(',');
                Host.SetMouse(float.Parse(xy[0]), float.Parse(xy[1]));
            }
            else held.Add(word);
        }
        // Keys are pressed before the frames and released after them, so with 'E 3' GetKeyDown(E)
        // is true only on the first of the three frames, and the release shows as up on the first
        // frame of the next step.
        held.ForEach(Host.Press);
        // Stops short of the count once a frame has requested quitting.
        for (int i = 0; i < frames && !Host.QuitRequested; i++) Host.Frame();
        held.ForEach(Host.Release);
        return Status();
    }

    static string Status()
    {
        // Without a Player-tagged object only the scene name is returned; otherwise it reads like
        // 'Level1 player=(0.00, 0.50) hearts=3/3 cherries=0 gems=0 grenades=10'.
        string status = SceneManager.GetActiveScene().name;
        var found = GameObject.FindGameObjectWithTag("Player");
        if (found == null) return status;
        var stats = found.GetComponent<PlayerStats>();
        var hearts = found.GetComponent<HeartsHealth>().hearts;
        // A heart counts toward the total only while its Image is enabled, and toward the full
        // ones only if it also shows the shared fullHeart sprite.
        int full = hearts.Count(h => h.enabled && h.sprite == fullHeart);
        return $"{status} player={(Vector2)found.transform.position} hearts={full}/{hearts.Count(h => h.enabled)} cherries={stats.cherriesCollected}"
            + $" gems={stats.gemsCollected} grenades={found.GetComponent<Grenade>().nrGrenadesText.GetComponent<Text>().text}";
    }

    public static void Setup()
    {
        // Reset comes first, so a second Setup starts from an empty world; the prefabs come before
        // the scenes because the scene builders instantiate them, and LoadScene only queues the
        // menu, which the closing Frame builds at its end.
        Host.Reset();
        BuildPrefabs();
        Host.AddScene("MainMenu", MainMenu);
        Host.AddScene("Level1", Level1);
        Host.AddScene("Level2", Level2);
        Host.AddScene("Level3", Level3);
        // Built inline: a scene changer aimed at Level1 and a level loader left at its defaults.
        Host.AddScene("MemoryLeak", () =>
        {
            Add<ChangeFromEmptyScene>(Make("SceneChanger", 0, 0), c => c.nameOfLevel = "Level1");
            Add<LoadLevel>(Make("LevelLoader", 0, 0));
        });
        SceneManager.LoadScene("MainMenu");
        Host.Frame();
    }

    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged", int layer = 0)
    {
        // The position is local to the parent, so it is a world position only when parent is null.
        var made = new GameObject(name) { tag = tag, layer = layer };
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y);
        return made;
    }

    // adds a component with the Inspector's settings; its public references to the object's own parts are filled
    static T Add<T>(GameObject target, Action<T> set = null) where T : Component, new()
    {
        // Each public field that is still null, has a Component subtype and is not a Transform
        // gets the first component of that type already on the object; only components added
        // earlier can be found, which is why the builders add the engine parts before the scripts,
        // and set runs last so it can override what was filled.
        var component = target.AddComponent<T>();
        foreach (var field in typeof(T).GetFields())
        {
            if (field.GetValue(component) == null && field.FieldType.IsSubclassOf(typeof(Component)) && field.FieldType != typeof(Transform))
                field.SetValue(component, target.GetComponents<Component>().FirstOrDefault(field.FieldType.IsInstanceOfType));
        }
        set?.Invoke(component);
        return component;
    }

    /// <summary>
    /// Each call adds another collider, so an object can carry a solid box and a trigger box
    /// together.
    /// </summary>
    static BoxCollider2D Box(GameObject target, float width, float height, bool isTrigger = false) =>
        Add<BoxCollider2D>(target, c => { c.size = new Vector2(width, height); c.isTrigger = isTrigger; });

    static void Sound(GameObject target) => Add<AudioSource>(target, s => s.clip = new AudioClip());

    /// <summary>
    /// Looks up a non-public instance field by name on the object's runtime type; SetValue applies
    /// no user-defined conversion, so the value must already have the field's type, hence the
    /// LayerMask cast below.
    /// </summary>
    static void SetPrivate(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

    // the spells first: the player's prefab refers to them
    static void BuildPrefabs()
    {
        fireball = Host.Prefab(Make("Fireball", 0, 0, null, "Spell"));
        Add<Rigidbody2D>(fireball).gravityScale = 0;
        Box(fireball, 0.5f, 0.5f, true);
        Sound(fireball);
        Add<DestroyOnHit>(fireball);

        grenade = Host.Prefab(Make("Grenade", 0, 0, null, "Spell"));
        Add<Rigidbody2D>(grenade);
        Box(grenade, 0.4f, 0.4f);
        // A solid 0.4 box for physics and a slightly larger 0.5 trigger around it.
        Box(grenade, 0.5f, 0.5f, true);
        Add<Animator>(grenade);
        Sound(grenade);
        Add<DestroyAfterSeconds>(grenade, d => { d.enemyMask = 1 << MobLayer; d.obstacles = 1 << GroundLayer; });

        player = Host.Prefab(Make("Player", 0, 0, null, "Player"));
        // Child points are placed relative to the player's centre: the ground check half a unit
        // below, the ceiling check half above, the attack point 0.75 ahead, and the fire point one
        // unit ahead and 0.2 up.
        Transform groundCheck = Make("GroundCheck", 0, -0.5f, player.transform).transform;
        Transform ceilingCheck = Make("CeilingCheck", 0, 0.5f, player.transform).transform;
        Transform attackPoint = Make("AttackPoint", 0.75f, 0, player.transform).transform;
        Transform firePoint = Make("FirePoint", 1, 0.2f, player.transform).transform;
        var grenadeCount = Make("GrenadeCount", 0, 0, player.transform);
        Add<Text>(grenadeCount, t => t.text = "10");
        // Three Image children, Heart1 to Heart3, in that order in the array that HeartsHealth
        // receives.
        var hearts = Enumerable.Range(1, 3).Select(i => Add<Image>(Make("Heart" + i, 0, 0, player.transform))).ToArray();
        Add<Rigidbody2D>(player).gravityScale = 3;
        Box(player, 1, 1);
        // When the Animator's isAttacking bool turns true, the player object receives DoBoxCast.
        Add<Animator>(player).AddEvent("isAttacking", "DoBoxCast");
        Sound(player);
        Add<AudioListener>(player);
        var movement = Add<CharacterMovement>(player);
        SetPrivate(movement, "m_WhatIsGround", (LayerMask)(1 << GroundLayer));
        SetPrivate(movement, "m_GroundCheck", groundCheck);
        SetPrivate(movement, "m_CeilingCheck", ceilingCheck);
        var input = Add<CharacterInputMovement>(player);
        // The events are made on the prefab, with listeners on its own CharacterInputMovement;
        // when the prefab is instantiated, the host rewires them to the copy's component.
        movement.OnLandEvent = new UnityEvent();
        movement.OnLandEvent.AddListener(input.OnLanding);
        movement.OnCrouchEvent = new CharacterMovement.BoolEvent();
        movement.OnCrouchEvent.AddListener(input.OnCrouching);
        Add<Attack>(player, a => { a.attackPoint = attackPoint; a.enemyLayers = 1 << MobLayer; });
        Add<Fireball>(player, f => { f.firePoint = firePoint; f.fireballPrefab = fireball; f.fireballSpeed = 20; });
        Add<PlayerDash>(player);
        Add<Grenade>(player, g => { g.firePoint = firePoint; g.grenadePrefab = grenade; g.grenadeSpeed = 400; g.nrGrenadesText = grenadeCount; });
        // PlayerStats is added before HeartsHealth exists, so Add cannot fill this field; it is
        // set here from the result of the second Add.
        Add<PlayerStats>(player).heartsHealth = Add<HeartsHealth>(player, h => { h.hearts = hearts; h.fullHeart = fullHeart; h.emptyHeart = emptyHeart; });
        Add<ChangeBackgroundSound>(player, c => { c.happyBackgroundSound = new AudioClip { name = "happy" }; c.creepyBackgroundSound = new AudioClip { name = "creepy" }; });

        // Each level's spawner receives this prefab together with the player prefab.
        gameManager = Host.Prefab(Make("GameManager", 0, 0));
        Add<IncreaseMobStats>(gameManager);
        opossum = Mob("Opossum");
        Add<OpossumMovement>(opossum, o => { o.moveSpeed = 2; o.patrolRange = 2; });
        frog = Mob("Frog");
        Make("GroundCheck", 0, -0.5f, frog.transform);
        Add<FrogMovement>(frog, f => { f.whatIsGround = 1 << GroundLayer; f.jumpHeight = 300; f.patrolRange = 2; });
    }

    // a solid box and, reaching ahead of the mob, which faces left, a trigger
    static GameObject Mob(string name)
    {
        var mob = Host.Prefab(Make(name, 0, 0, null, "Mob", MobLayer));
        Add<Rigidbody2D>(mob);
        Box(mob, 1, 1);
        // The trigger's 1.2 width, centred 0.3 to the left, spans -0.9 to 0.3, so it reaches 0.4
        // past the box's left edge at -0.5 and stops 0.2 short of its right edge.
        Box(mob, 1.2f, 0.8f, true).offset = new Vector2(-0.3f, 0);
        Add<Animator>(mob);
        Add<SpriteRenderer>(mob);
        Sound(mob);
        return mob;
    }

    static void MainMenu()
    {
        var menu = Make("Menu", 0, 0);
        // The menu's five parts are bare child objects in this order; Back and the controls panel
        // start hidden.
        var buttons = new[] { "Play", "Controls", "Quit", "Back", "ControlsPanel" }.Select(name => Make(name, 0, 0, menu.transform)).ToArray();
        Add<MenuMaster>(menu, m => { m.playButton = buttons[0]; m.controlsButton = buttons[1]; m.quitButton = buttons[2]; m.backButton = buttons[3]; m.controls = buttons[4]; });
        buttons[3].SetActive(false);
        buttons[4].SetActive(false);
        var title = Make("Title", 0, 3);
        Add<Text>(title, t => t.text = "Program");
        Add<FlickerText>(title);
        var camera = Make("Main Camera", 0, 0, null, "MainCamera");
        Add<Camera>(camera);
        Add<Rigidbody2D>(camera).gravityScale = 0;
        Add<MoveCamera>(camera);
        Add<MemoryLeakTest>(Make("MemoryLeakTest", 0, 0));
    }

    // what each level holds: the player's spawner first, the ground from left to right, the event system and the camera
    static GameObject Level(float left, float right)
    {
        // The player starts at (0, 0.5), half a unit above the ground's top at y 0.
        Add<InstantiatePlayer>(Make("PlayerSpawner", 0, 0), s => { s.playerPrefab = player; s.gameManagerPrefab = gameManager; s.startPoint = new Vector2(0, 0.5f); });
        // The ground spans from left to right and is one unit thick, with its top at y 0; for
        // Level(-20, 10) its centre is at x -5 and its width is 30.
        Solid("Ground", (left + right) / 2, -0.5f, right - left, 1);
        Add<EventSystem>(Make("EventSystem", 0, 0));
        var camera = Make("Main Camera", 0, 0, null, "MainCamera");
        Add<Camera>(camera);
        Add<AudioListener>(camera);
        // The camera is returned so that a level can add its own bounds script.
        return camera;
    }

    static GameObject Solid(string name, float x, float y, float width, float height)
    {
        // Tag and layer both mark ground, matching the 1 << GroundLayer masks.
        var solid = Make(name, x, y, null, "Ground", GroundLayer);
        Box(solid, width, height);
        return solid;
    }

    static GameObject Trigger(string name, float x, float y, string tag = "Untagged")
    {
        var trigger = Make(name, x, y, null, tag);
        Box(trigger, 1, 1, true);
        Sound(trigger);
        return trigger;
    }

    static void Door(float x, string level) =>
        Add<DoorNextLevel>(Trigger("Door", x, 0.5f), d => { d.nameOfLevelToLoad = level; d.nextLevelY = 0.5f; });

    // the frog, the opossum, the sign, the start, a cherry, a gem, a heart, the door, then a pit with the death zone
    static void Level1()
    {
        Add<CameraBounds>(Level(-20, 10), c => { c.leftBound = -14; c.rightBound = 6; });
        UnityEngine.Object.Instantiate(frog, new Vector3(-16, 0.5f), Quaternion.identity);
        UnityEngine.Object.Instantiate(opossum, new Vector3(-9, 0.5f), Quaternion.identity);
        Add<DestroyOnTouch>(Trigger("Sign", -4, 0.5f));
        Add<CollectCherry>(Trigger("Cherry", 2, 0.5f, "Pickup"));
        var gem = Trigger("Gem", 3.5f, 1, "Pickup");
        Add<CollectGem>(gem);
        Add<MoveUpDown>(gem, m => m.amplitude = 0.3f);
        Add<HealOnPickup>(Trigger("Heart", 5, 0.5f, "Pickup"));
        Door(7, "Level2");
        // The death zone's 4-wide trigger spans x 10 to 14, beyond the ground's right end at 10,
        // and sits three units down.
        var deathZone = Make("DeathZone", 12, -3);
        Box(deathZone, 4, 1, true);
        Add<DeathZone>(deathZone);
    }

    // three cranks, the barrier that they remove, the door behind it
    static void Level2()
    {
        Add<CameraTestScript>(Level(-5, 20), c => { c.leftBound = -5; c.rightBound = 15; });
        // Cranks named Crank3, Crank5 and Crank7 stand at those x values, left of the barrier.
        var cranks = new[] { 3, 5, 7 }.Select(x => Trigger("Crank" + x, x, 0.5f)).ToArray();
        foreach (var crank in cranks) Add<TurnCrankOn>(crank);
        // One unit wide and three high, centred 1.5 up, so it stands on the ground from y 0 to 3
        // at x 10, between the cranks and the door at 13.
        var barrier = Solid("Barrier", 10, 1.5f, 1, 3);
        var crankLock = Make("CrankLock", 0, 0);
        Sound(crankLock);
        Add<DestroyBarrierScript>(crankLock, d => { d.crank1 = cranks[0]; d.crank2 = cranks[1]; d.crank3 = cranks[2]; d.barrier = barrier; });
        Door(13, "Level3");
    }

    // the music turns creepy; at the end, the game-over menu, hidden
    static void Level3()
    {
        // There is no bounds script here: the camera that Level returns is not used.
        Level(-5, 15);
        Add<ChangePlayerMusic>(Make("Music", 0, 0));
        var menu = Make("GameOverMenu", 0, 0);
        Add<LoadLevelByName2>(Make("Continue", 0, 0, menu.transform), l => l.nextLevelY = 0.5f);
        Add<FinishGame>(Make("Finish", 0, 0, menu.transform));
        Add<LoadLevelByName>(Make("MainMenuButton", 0, 0, menu.transform));
        // The menu is hidden only after its three buttons have been added under it, and
        // GameWonSetup receives the hidden menu.
        menu.SetActive(false);
        Add<GameWonSetup>(Trigger("End", 8, 0.5f), g => g.gameOverMenu = menu);
    }
}
