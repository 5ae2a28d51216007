// Stands in for the two Unity scenes and the project's assets: the objects, components, field values
// and button bindings that the inspector would have held, built in code. Art and sound are blank
// placeholders: named sprites and clips, no pixels.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Menu and Game are the scene builders passed to Player.Start. Both call Assets first, so the
/// cached data, sound data and prefabs made by the first scene load are shared by every later load
/// until Reset.
/// </summary>
public static class Scenes
{
    /// <summary>A UI button of the scene and what pressing, hovering and leaving it call.</summary>
    public class Button
    {
        public GameObject gameObject;
        /// <summary>
        /// MakeButton sets only press. Hover and leave are set only for the store buttons of the
        /// game scene.
        /// </summary>
        public Action press, hover, leave;
    }

    /// <summary>
    /// Keyed by button name, so a second button with the same name replaces the first. Each scene
    /// clears it before adding its own buttons, so only the loaded scene's buttons can be used.
    /// </summary>
    public static readonly Dictionary<string, Button> Buttons = new Dictionary<string, Button>();

    /// <summary>
    /// One Sprite per name. Every asset that asks for the same name gets the same object until
    /// Reset clears the cache.
    /// </summary>
    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
    /// <summary>
    /// Besides holding the game data, a non-null value tells Assets that the assets already exist.
    /// </summary>
    static Data data;
    static SoundData soundData;
    static AudioMixer mixer;
    static Texture2D cursor;
    /// <summary>
    /// Prefabs built once by Assets: Game instantiates the server and wire, and hands the firewall
    /// and bug to the drawer and spawner.
    /// </summary>
    static GameObject server, wire, firewall, bug;

    /// <summary>
    /// The tutorial's lines, shown in this order.
    /// </summary>
    static readonly string[] Instructions =
    {
        "Bugs are coming for your core: keep it alive as long as you can.",
        "Servers wired to the core earn bits every second; your bits show at the top.",
        "Press 1 or the Server button, then click empty ground to place a server (10 bits).",
        "The farther a server stands from the core, the more it earns.",
        "A new server shows the disconnected symbol until it is wired.",
        "Press 2 or the Wire button to take a wire (5 bits).",
        "Click a server or the core, then another one, to lay the wire between them.",
        "A wire cannot pass through another server or the core.",
        "Bugs bite the wires they find; a cut wire leaves its servers disconnected.",
        "Press 3 for a power surge (15 bits), then click a wire: bugs biting it die.",
        "Press 4 for fibre optic (20 bits), then click a wire: it takes twice the bites.",
        "Press 5 for a firewall (25 bits), then click to place it: bugs that touch it burn.",
        "A firewall burns for five seconds.",
        "Press Draw Firewall, then hold the left button and drag to draw one.",
        "Right click drops whatever you hold.",
        "Scroll, or press W and S, to zoom.",
        "Hover over the core to see its health; press Escape to pause.",
        "That is all: good luck!",
    };

    /// <summary>Forgets the assets, so that the next scene makes them afresh.</summary>
    public static void Reset()
    {
        // Only data and the sprite cache are cleared. The other asset fields are overwritten on
        // the next Assets call, because the cleared data makes it rebuild everything.
        data = null;
        sprites.Clear();
    }

    /// <summary>
    /// Returns the cached sprite, or creates, caches and returns a new one.
    /// </summary>
    static Sprite S(string name) => sprites.TryGetValue(name, out Sprite s) ? s : sprites[name] = new Sprite(name);
    static Sprite[] Ss(params string[] names) => names.Select(S).ToArray();
    /// <summary>
    /// "fire" gives the sprites fire-1, fire-2 and fire-3.
    /// </summary>
    static Sprite[] Frames(string name) => Ss(name + "-1", name + "-2", name + "-3");

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        // Set after parenting, so x and y are relative to the parent, or world coordinates for a
        // root object.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static SpriteRenderer Draw(GameObject go, string sprite)
    {
        var r = go.AddComponent<SpriteRenderer>();
        r.sprite = sprite == null ? null : S(sprite);
        return r;
    }

    static Text Label(GameObject go, string text)
    {
        var t = go.AddComponent<Text>();
        t.text = text;
        return t;
    }

    static GameObject MakeButton(string name, GameObject parent, Action press)
    {
        GameObject go = Make(name, parent);
        // The label's text is the button's name, which is also the key Host uses to press it.
        Label(go, name);
        Buttons[name] = new Button { gameObject = go, press = press };
        return go;
    }

    static SpriteAnimator Animate(GameObject go, string frames, float speed, bool once)
    {
        // The renderer starts on the first frame of the three-sprite sheet the animator cycles
        // through.
        Draw(go, frames + "-1");
        var a = go.AddComponent<SpriteAnimator>();
        a.SpriteSheet = Frames(frames);
        a.FrameSpeed = speed;
        a.PlayOnce = once;
        return a;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static LineRenderer Line(GameObject go, float width, Material material)
    {
        var line = go.AddComponent<LineRenderer>();
        line.SetWidth(width, width);
        line.material = material;
        return line;
    }

    static GameObject Effect(string name, string frames)
    {
        // A one-shot three-frame animation at 0.05 s per frame, kept as a prefab for spawning.
        GameObject go = Make(name);
        Animate(go, frames, 0.05f, true);
        Player.Prefab(go);
        return go;
    }

    static Sounds Sound(string name, params string[] clips) =>
        new Sounds { soundName = name, sound = clips.Select(c => new AudioClip(c)).ToArray() };

    static ShopItems Item(string name, GameObject prefab, int price, string desc, params string[] art) =>
        new ShopItems { name = name, prefab = prefab, price = price, desc = desc, art = Ss(art) };

    static void Assets()
    {
        // Runs once per Reset. Each later scene load returns here and reuses everything.
        if (data != null) return;
        data = new Data { name = "Data", enemies = new Enemies[0] };
        soundData = new SoundData { name = "Sound Data", UISounds = new[] { Sound("UI", "click") }, itemSounds = new[] { Sound("Items", "place", "surge", "connect") }, music = new[] { Sound("Music", "theme") } };
        mixer = new AudioMixer { name = "Mixer" };
        cursor = new Texture2D(32, 32) { name = "cursor" };
        var wireMat = new Material("wire");
        var fibreMat = new Material("fibre");
        // Effects and the spark come first because the firewall's fires, the bug and the wire
        // reference them below. The three prefabs in turn must exist before shopItems is filled at
        // the end.
        GameObject poof = Effect("Poof", "poof"), bugDeath = Effect("BugDeath", "bug_death");
        GameObject electricity = Make("Electricity");
        Draw(electricity, "spark");
        electricity.AddComponent<Electricity>();
        Player.Prefab(electricity);

        // Paired by index: five device looks, each with its happy sprite here and its sad sprite
        // at the same index of sad.
        string[] happy = { "server", "laptop-2", "phone", "router-2", "desktop-4" };
        string[] sad = { "server_sad", "laptop_sad", "phone_sad", "router_sad 1", "desktop_sad" };
        server = Make("Server", tag: "Node");
        Draw(server, "server");
        Box(server, 1, 1, false);
        var node = server.AddComponent<Node>();
        var highlight = server.AddComponent<Highlight>();
        var mood = server.AddComponent<SadDeviceState>();
        // Both children start hidden. The disconnected symbol is handed to the Node and the back
        // to the Highlight.
        GameObject nodeBack = Make("NodeBack", server), disconnected = Make("Disconnected", server);
        Draw(nodeBack, null);
        nodeBack.SetActive(false);
        Draw(disconnected, "disconnected");
        disconnected.SetActive(false);
        node.nodeType = Node.NodeType.Server;
        node.data = data;
        node.disconnect = disconnected;
        // One highlight per device look: node_highlight_0 to node_highlight_4.
        highlight.nodeHighlights = Ss(happy.Select((_, i) => "node_highlight_" + i).ToArray());
        highlight.nodeBack = nodeBack;
        // E.g. index 3 pairs "router-2" with "router_sad 1".
        mood.SpriteStates = happy.Select((h, i) => new SpriteState { SpriteListName = h, HappySprite = S(h), SadSprite = S(sad[i]) }).ToArray();
        Player.Prefab(server);

        wire = Make("Wire", tag: "WireHolder");
        Line(wire, 0.1f, wireMat);
        wire.AddComponent<SetSortingLayer>().MySortingLayer = "Wires";
        var wireLogic = wire.AddComponent<Wire>();
        var wireHighlight = wire.AddComponent<Highlight>();
        GameObject wireBack = Make("WireBack", wire);
        wireLogic.elecPrefab = electricity;
        wireLogic.wireMat = wireMat;
        wireLogic.fibreMat = fibreMat;
        // The highlight is a second line on the WireBack child, twice as wide as the wire (0.2
        // against 0.1) and without a material. It starts hidden.
        wireLogic.highlight = Line(wireBack, 0.2f, null);
        wireHighlight.wireBack = wireBack;
        wireBack.SetActive(false);
        Player.Prefab(wire);

        firewall = Make("Firewall", tag: "Firewall");
        // The trigger is 2 by 0.4 and starts disabled. The three fires below sit at x -0.6, 0 and
        // 0.6, with their renderers off.
        Box(firewall, 2, 0.4f, true).enabled = false;
        firewall.AddComponent<ParticleSystem>();
        var wall = firewall.AddComponent<Firewall>();
        wall.fires = new[] { -0.6f, 0f, 0.6f }.Select(x =>
        {
            GameObject fire = Make("Fire", firewall, x);
            var r = Draw(fire, "fire-1");
            r.enabled = false;
            var random = fire.AddComponent<RandomSpriteSetter>();
            random.SpritePool = Frames("fire");
            random.SR = r;
            fire.AddComponent<StaticRotation>();
            fire.AddComponent<SpawnFirePoof>().FireDeathPoof = poof;
            return fire;
        }).ToArray();
        Player.Prefab(firewall);

        bug = Make("Bug");
        Box(bug, 0.4f, 0.4f, true);
        // A kinematic body so the bug's trigger colliders report contacts.
        bug.AddComponent<Rigidbody2D>().isKinematic = true;
        var bugLogic = bug.AddComponent<EnemyBugLogic>();
        bugLogic.DeathAnimation = bugDeath;
        // Walking and biting are separate child animators. Biting starts disabled, so a new bug
        // shows the walk.
        bugLogic.SA_Moving = Animate(Make("Moving", bug), "bug_walk", 0.1f, false);
        bugLogic.SA_Biting = Animate(Make("Biting", bug), "bug_bite", 0.1f, false);
        bugLogic.SA_Biting.enabled = false;
        // The detection cone is a 1.2-by-1.2 trigger 0.9 above the bug, linked back to the bug's
        // logic.
        GameObject cone = Make("Cone", bug, 0, 0.9f);
        Box(cone, 1.2f, 1.2f, true);
        cone.AddComponent<EnemyDetrectionConeLogic>().ParentBug_EBL = bugLogic;
        GameObject icons = Make("IconHolder", bug), biteIcon = Make("BiteIcon", icons);
        icons.AddComponent<IconRotationSetter>();
        Draw(biteIcon, "bite_icon");
        biteIcon.SetActive(false);
        Player.Prefab(bug);

        // Order matters: index i here matches store button i in Game and the price label reading
        // DataIntValueToPull = i. Power Surge and Fibre Optic place nothing, so their prefab is
        // null.
        data.shopItems = new[]
        {
            Item("Server", server, 10, "Server: place it on empty ground; the farther from the core, the more it earns once wired.", happy),
            Item("Wire", wire, 5, "Wire: click a server or the core, then another, to link them.", "wire_icon"),
            Item("Power Surge", null, 15, "Power Surge: click a wire; for half a second, bugs biting it die.", "surge_icon"),
            Item("Fibre Optic", null, 20, "Fibre Optic: click a wire to make it thicker, with twice the health.", "fibre_icon"),
            Item("Firewall", firewall, 25, "Firewall: click to place a wall of fire that burns bugs for five seconds.", "firewall_icon"),
        };
    }

    static Camera MainCamera()
    {
        GameObject go = Make("Main Camera", tag: "MainCamera");
        go.transform.position = new Vector3(0, 0, -10);
        var cam = go.AddComponent<Camera>();
        // The camera stands at z -10, with an orthographic half height of 5 world units.
        cam.orthographicSize = 5;
        return cam;
    }

    static void MakeAudioManager()
    {
        GameObject go = Make("AudioManager");
        var manager = go.AddComponent<AudioManager>();
        // The first AudioSource plays sounds, the second music. Both sit on the manager's own
        // object.
        manager.soundSource = go.AddComponent<AudioSource>();
        manager.musicSource = go.AddComponent<AudioSource>();
        manager.soundData = soundData;
        manager.audioMixer = mixer;
    }

    /// <summary>Scene 0: the menu.</summary>
    public static void Menu()
    {
        Assets();
        // Cleared after Assets and before any MakeButton, so the previous scene's buttons
        // disappear.
        Buttons.Clear();
        MainCamera();
        MakeAudioManager();
        GameObject menu = Make("Menu");
        var panels = menu.AddComponent<MenuPanels>();
        var manager = menu.AddComponent<MainMenuManager>();
        panels.primMenu = Make("MainPanel");
        // Each action is bound to the MenuPanels or MainMenuManager component created just above.
        MakeButton("Play", panels.primMenu, manager.LoadGameScene);
        MakeButton("Info", panels.primMenu, panels.SwitchToInfo);
        MakeButton("Credits", panels.primMenu, panels.SwitchToCredits);
        MakeButton("Quit", panels.primMenu, manager.QuitGame);
        panels.infoPanel = Make("InfoPanel");
        Label(panels.infoPanel, "Place servers, wire them to the core so they earn bits, and keep the bugs off.");
        panels.infoPanel.SetActive(false);
        panels.creditsPanel = Make("CreditsPanel");
        Label(panels.creditsPanel, "Made by the developers of this game.");
        panels.creditsPanel.SetActive(false);
        // Back is a root object rather than a panel child, and starts hidden along with both
        // sub-panels.
        panels.backButton = MakeButton("Back", null, panels.SwitchToPrim);
        panels.backButton.SetActive(false);
        GameObject logo = Make("Logo", y: 2);
        Draw(logo, "logo");
        logo.AddComponent<LeftRightRotation>();
        logo.AddComponent<ScalePingPong>().SmallestScaleValue = 0.9f;
    }

    /// <summary>Scene 1: the game.</summary>
    public static void Game()
    {
        Assets();
        Buttons.Clear();
        Camera cam = MainCamera();
        cam.gameObject.AddComponent<CameraScroller>();
        MakeAudioManager();

        GameObject core = Make("Core", tag: "Core");
        var coreSprite = Draw(core, "core");
        Box(core, 1, 1, false);
        var coreNode = core.AddComponent<Node>();
        coreNode.data = data;
        GameObject coreDamage = Make("CoreDamage", core);
        var damage = Animate(coreDamage, "core_damage", 0.1f, false);
        var healthSprites = core.AddComponent<CoreHealthSpriteSetter>();
        // Six core looks, from core_50 down to core_0.
        healthSprites.HealthSprites = Ss("core_50", "core_40", "core_30", "core_20", "core_10", "core_0");
        healthSprites.CoreSpriteRender = coreSprite;
        healthSprites.SA = damage;
        healthSprites.CoreNode = coreNode;
        var healthSetter = core.AddComponent<HealthSetter>();
        // A hidden health bar 0.8 below the core, filled through its Image.
        healthSetter.HealthComponent = Make("CoreHealth", core, 0, -0.8f);
        healthSetter.HealthBar = healthSetter.HealthComponent.AddComponent<Image>();
        healthSetter.HealthBar.sprite = S("health_bar");
        healthSetter.HealthComponent.SetActive(false);
        healthSetter.CoreNodeComponent = coreNode;
        GameObject pupil = Make("Pupil", core);
        Draw(pupil, "pupil");
        pupil.AddComponent<EyeLogic>().reference = core.transform;

        // Two servers already placed at (2, 0) and (-2, 1), each wired to the core below.
        GameObject[] devices = { Object.Instantiate(server, new Vector3(2, 0, 0), Quaternion.identity), Object.Instantiate(server, new Vector3(-2, 1, 0), Quaternion.identity) };
        devices[0].name = "Server A";
        devices[1].name = "Server B";
        foreach (GameObject device in devices)
        {
            GameObject link = Object.Instantiate(wire);
            // "Server A" gives "Wire A".
            link.name = device.name.Replace("Server", "Wire");
            var logic = link.GetComponent<Wire>();
            // The drawn line and its highlight both run from the core to the device.
            foreach (LineRenderer line in new[] { link.GetComponent<LineRenderer>(), logic.highlight })
            {
                line.SetPosition(0, core.transform.position);
                line.SetPosition(1, device.transform.position);
            }
            // The link is recorded three ways: the wire lists both ends, and the core and the
            // device each list the other.
            logic.connectedNodes.Add(core);
            logic.connectedNodes.Add(device);
            coreNode.connectedNodes.Add(device.GetComponent<Node>());
            device.GetComponent<Node>().connectedNodes.Add(coreNode);
        }

        var gameManager = Make("GameManager").AddComponent<GameManager>();
        gameManager.core = core;
        gameManager.data = data;
        gameManager.cam = cam;
        var store = Make("Store").AddComponent<Store>();
        // Indexed like data.shopItems, e.g. index 2 is the "PowerSurge" button, with the
        // surge_button_on/off sprites and the 15-bit Power Surge item.
        string[] shop = { "Server", "Wire", "PowerSurge", "FibreOptic", "Firewall" };
        string[] art = { "server", "wire", "surge", "fibre", "firewall" };
        store.data = data;
        store.onButtonSprites = Ss(art.Select(a => a + "_button_on").ToArray());
        store.offButtonSprites = Ss(art.Select(a => a + "_button_off").ToArray());
        var drawer = Make("FirewallDrawer").AddComponent<FirewallLogic>();
        drawer.FirewallPrefab = firewall;
        GameObject spawner = Make("EnemySpawner");
        var spawning = spawner.AddComponent<EnemySpawningLogic>();
        spawning.EnemyList = new[] { bug };
        spawning.RandomSpawnPOS = Make("SpawnPoint", spawner).transform;
        spawning.Core = core;
        // Spawn areas are 3D box colliders, flat in z, parented to the spawner.
        BoxCollider SpawnBox(string name, float x, float y, float width, float height)
        {
            var box = Make(name, spawner, x, y).AddComponent<BoxCollider>();
            box.size = new Vector3(width, height, 0);
            return box;
        }
        // Left and right strips of 1 by 8 at x ±9; top and bottom strips of 16 by 1 at y ±6.
        spawning.SpawningBoxLeft = SpawnBox("SpawnLeft", -9, 0, 1, 8);
        spawning.SpawningBoxRight = SpawnBox("SpawnRight", 9, 0, 1, 8);
        spawning.SpawningBoxUp = SpawnBox("SpawnUp", 0, 6, 16, 1);
        spawning.SpawningBoxDown = SpawnBox("SpawnDown", 0, -6, 16, 1);

        // The UI, in screen pixels.
        GameObject ui = Make("UI");
        store.BitWalletValueText = Label(Make("Wallet", ui, 500, 950), "0");
        // Still null while the loop runs. The hover and leave lambdas capture the variable and
        // read it when invoked, which is after the assignment below the loop.
        TooltipLogic tooltip = null;
        store.buttons = new Image[shop.Length];
        for (int i = 0; i < shop.Length; i++)
        {
            // The for variable is shared by all iterations, so capturing i would give 5 to every
            // button; index gives each its own value.
            int index = i;
            // Buttons at x 100, 300, 500, 700 and 900, y 50, each showing its off sprite at first.
            GameObject button = Make(shop[i], ui, 100 + 200 * i, 50);
            store.buttons[i] = button.AddComponent<Image>();
            store.buttons[i].sprite = store.offButtonSprites[i];
            Buttons[shop[i]] = new Button
            {
                gameObject = button,
                press = () => store.OnStoreButtonClick(index),
                hover = () => { tooltip.StartTooltipCountdown(button); tooltip.SetTooltipInfo(index); },
                leave = () => tooltip.HideTooltip(),
            };
            GameObject price = Make("Price", button);
            var priceSetter = price.AddComponent<AbilityPriceSetter>();
            priceSetter.TextComponent = Label(price, "");
            priceSetter.DataInfo = data;
            priceSetter.DataIntValueToPull = index;
        }
        tooltip = Make("TooltipLogic", ui).AddComponent<TooltipLogic>();
        tooltip.AbilityTooltip = Make("TooltipBox", tooltip.gameObject);
        tooltip.AbilityTooltipText = Label(tooltip.AbilityTooltip, "");
        tooltip.data = data;
        GameObject mouseIcon = Make("MouseIcon", ui);
        mouseIcon.AddComponent<Image>();
        mouseIcon.SetActive(false);
        var iconSetter = Make("MouseIconSetter", ui).AddComponent<MouseIconSetter>();
        iconSetter.MouseTex = cursor;
        iconSetter.ImageComponent = mouseIcon;
        MakeButton("DrawFirewall", ui, drawer.StartFireWallCreation);

        GameObject pauseMenu = Make("PauseMenu", ui);
        Label(pauseMenu, "Paused");
        var pause = pauseMenu.AddComponent<Pause>();
        MakeButton("Resume", pauseMenu, pause.ResumeButton);
        MakeButton("Exit", pauseMenu, pause.ExitButton);
        // Hidden until the game manager, which holds it, shows it.
        pauseMenu.SetActive(false);
        gameManager.pauseMenu = pauseMenu;

        var gameOverMenu = Make("GameOverMenu", ui).AddComponent<GameOverMenuController>();
        GameObject gameOver = Make("GameOver", gameOverMenu.gameObject);
        Label(gameOver, "Game Over");
        gameOverMenu.dataCollected = Label(Make("DataCollected", gameOver), "");
        gameOverMenu.bugsSquashed = Label(Make("BugsSquashed", gameOver), "");
        MakeButton("Retry", gameOver, gameOverMenu.Retry);
        MakeButton("Menu", gameOver, gameOverMenu.LoadMenu);
        // Only the inner GameOver group is hidden. The core's node holds it, while the
        // controller's own object stays active.
        gameOver.SetActive(false);
        coreNode.GameOverGroup = gameOver;

        GameObject tutorial = Make("Tutorial", ui);
        var tutorialManager = tutorial.AddComponent<TutorialManager>();
        tutorialManager.Instructions = Instructions;
        tutorialManager.ESL = spawning;
        GameObject bubble = Make("Bubble", tutorial);
        // This flag marks the speech bubble, unlike the menu logo's LeftRightRotation.
        bubble.AddComponent<LeftRightRotation>().DontEnablethisUnlessYourTheSpeechBubble = true;
        tutorialManager.TextComponent = Label(Make("Instruction", bubble), "");
        MakeButton("Next", tutorial, tutorialManager.NextInstruction);
        MakeButton("Skip", tutorial, tutorialManager.SkipTut);
    }
}
