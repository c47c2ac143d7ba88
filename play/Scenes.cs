/*
 * Builds the Village and DropdownSample scenes in code and registers each builder with Host, which
 * calls it while loading a scene. A builder only creates objects, adds components and sets the
 * fields the game scripts read; it makes no game decisions. Village makes the world objects and a
 * managers object, then a canvas holding the HUD, dialogue, clue, end-of-day, ending and mini-game
 * panels, and finally cross-wires world scripts to the managers and hides the panels that start
 * closed. The helpers at the bottom make tagged world objects, sprite children, UI objects, texts
 * and buttons. They all use the shared blank sprite, which Village sets before any of them run.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The two scenes, built in code the way Unity's loader builds them from a scene file: objects,
/// components, inspector values and button wiring. No game rule lives here.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These names are what SceneManager.LoadScene and Program's first argument choose between.
        Host.RegisterScene("Village", Village);
        Host.RegisterScene("DropdownSample", DropdownSample);
    }

    /// <summary>
    /// Village sets this before it calls WorldObject or Child, which read it. DropdownSample never
    /// uses it.
    /// </summary>
    private static Sprite blank;

    private static void Village()
    {
        // The sprite is a 1 × 1 texture at 100 pixels per unit with a centred pivot.
        blank = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 100);

        // World
        var player = new GameObject("Player", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Animator));
        // The Rigidbody2D makes the player the moving body whose box Host tests against the
        // trigger boxes of the world objects, which have no rigidbody.
        player.GetComponent<SpriteRenderer>().sprite = blank;
        var movement = player.AddComponent<PlayerMovement>();
        var interaction = player.AddComponent<PlayerInteraction>();
        var camera = new GameObject("Main Camera", typeof(Camera)).AddComponent<CameraScript>();
        // The camera sits back at z -10 from the z 0 plane where the world objects lie.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.target = player.transform;
        var npcs = new List<NPC>();
        for (int i = 1; i <= 3; i++)
        {
            // The three NPCs stand at x 3, 6 and 9 on y 3. Each npcName is set after its component
            // exists, to the object's own name.
            npcs.Add(WorldObject<NPC>("NPC" + i, "NPC", 3 * i, 3));
            npcs[i - 1].npcName = "NPC" + i;
        }
        var panther = WorldObject<PantherScript>("Panther", "Panther", -9, 6);
        var clues = new List<ClueScript>();
        for (int day = 1; day <= 5; day++)
        {
            // The clues are named D11, D21 and so on up to D51, and placed by day at x = 3 × day −
            // 9: -6, -3, 0, 3 and 6, all on y -3.
            clues.Add(WorldObject<ClueScript>("D" + day + "1", "Clue", 3 * day - 9, -3));
            clues[day - 1].clueName = "D" + day + "1";
            clues[day - 1].exclaimation = Exclamation(clues[day - 1].transform);
        }
        var berries = WorldObject<CollectBerries>("Berries", "Berries", -3, 3);
        berries.exclaim = Exclamation(berries.transform);
        // The berry sprite child sits at its parent's own position, unlike the exclamation marks,
        // which sit one unit above.
        berries.berrySprite = Child("BerrySprite", berries.transform, new Vector3(0, 0, 0));
        // A second CollectBerries under a different tag; it gets an exclamation and, below, the
        // shared berry text, but no berrySprite.
        var placeBerries = WorldObject<CollectBerries>("PlaceBerries", "PlaceBerries", -6, 3);
        placeBerries.exclaim = Exclamation(placeBerries.transform);
        var fence = WorldObject<MiniGameScript>("Fence", "MiniGame", 0, 6);
        fence.exclaimation = Exclamation(fence.transform);
        var music = new GameObject("Music", typeof(AudioSource)).AddComponent<BGMusic>();
        // audioClip is a private field, so it is set by reflection. Resources.Load gives null when
        // no Music clip is found.
        SetSerialized(music, "audioClip", Resources.Load<AudioClip>("Music"));
        // The UI, day and trust managers share this one object.
        var managers = new GameObject("Managers");
        var ui = managers.AddComponent<UIManager>();
        var days = managers.AddComponent<DayTracker>();
        var trust = managers.AddComponent<TrustValues>();

        // Canvas
        var canvas = Ui("Canvas", null, typeof(Canvas));
        // The canvas stands at the centre of an 800 × 600 area, so UI children left at local zero
        // report (400, 300) in Screen's output.
        canvas.transform.position = new Vector3(400, 300, 0);
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(800, 600);
        var info = canvas.AddComponent<InfoMenu>();
        var hud = Ui("HUD", canvas.transform);
        days.dayText = Text("DayText", hud.transform);
        days.planksText = Text("PlanksText", hud.transform);
        var berryText = Text("BerryText", hud.transform);
        // EndDay and Info are wired here and not kept, because nothing later needs them.
        Button("EndDay", hud.transform, days.showFinalPanel);
        Button("Info", hud.transform, info.showMenu);
        info.redArrow = Ui("RedArrow", hud.transform, typeof(Image));
        info.infoMenu = Ui("InfoMenu", canvas.transform, typeof(Image));
        info.frame = Ui("Frame", canvas.transform, typeof(Image));
        ui.startingOverlay = Ui("StartingOverlay", canvas.transform, typeof(Image));

        // The dialogue panel is not hidden at the end, unlike the clue, end-of-day, ending and
        // mini-game panels.
        ui.uiPanel = Ui("Dialogue", canvas.transform, typeof(Image));
        ui.npcImage = Ui("NpcImage", ui.uiPanel.transform, typeof(Image)).GetComponent<Image>();
        ui.mainDialogue = Text("MainDialogue", ui.uiPanel.transform);
        ui.option1B = Button("Option1", ui.uiPanel.transform, ui.showOption1);
        ui.option2B = Button("Option2", ui.uiPanel.transform, ui.showOption2);
        ui.option3B = Button("Option3", ui.uiPanel.transform, ui.getPlanks);
        // Each label is a child of its button, so Screen prints it nested under that button.
        ui.option1Button = Text("Label", ui.option1B.transform);
        ui.option2Button = Text("Label", ui.option2B.transform);
        ui.option3Button = Text("Label", ui.option3B.transform);

        ui.clueDialogue = Ui("ClueDialogue", canvas.transform, typeof(Image));
        ui.clueText = Text("ClueText", ui.clueDialogue.transform);
        // Only the label texts are stored; the Accept and Reject buttons are reached through their
        // listeners alone.
        ui.clueOption1 = Text("Label", Button("Accept", ui.clueDialogue.transform, ui.acceptClue).transform);
        ui.clueOption2 = Text("Label", Button("Reject", ui.clueDialogue.transform, ui.rejectClue).transform);

        days.FinalDayUI = Ui("FinalDayUI", canvas.transform, typeof(Image));
        days.finalDayText = Text("FinalDayText", days.FinalDayUI.transform);
        Button("NextDay", days.FinalDayUI.transform, days.ReloadScene);
        days.endUI = Ui("EndUI", canvas.transform, typeof(Image));
        days.endingText = Text("EndingText", days.endUI.transform);
        days.finalText = Text("FinalText", days.endUI.transform);

        // The coverage, damage and spawner scripts share the MiniGame object, and the panel is
        // hidden at the end.
        var miniGame = Ui("MiniGame", canvas.transform, typeof(PixelBasedCoverage), typeof(RandomDamageGenerator), typeof(PlankSpawner));
        var coverage = miniGame.GetComponent<PixelBasedCoverage>();
        var damage = miniGame.GetComponent<RandomDamageGenerator>();
        var spawner = miniGame.GetComponent<PlankSpawner>();
        var fenceImage = Ui("FenceImage", miniGame.transform, typeof(Image));
        ((RectTransform)fenceImage.transform).sizeDelta = new Vector2(256, 256);
        coverage.damageRect = (RectTransform)fenceImage.transform;
        coverage.plankRects = new List<RectTransform>();
        damage.fenceDamageImage = fenceImage.GetComponent<Image>();
        damage.coverage = coverage;
        // At least 0.2 of the fence is damaged.
        damage.minDamagePercentage = 0.2f;
        spawner.spawnParent = (RectTransform)Ui("Planks", miniGame.transform).transform;
        spawner.planksRemainingText = Text("PlanksRemaining", miniGame.transform);
        // SpawnPlank gets no listener here; the spawner is handed the button itself.
        spawner.spawnPlankButton = Button("SpawnPlank", miniGame.transform, null);
        Button("ExitMiniGame", miniGame.transform, fence.OnExit);
        spawner.trustValues = trust;
        // With no parent the plank becomes a root, and KeepAsPrefab then takes it out of the
        // scene, so it is neither woken nor found nor printed until the spawner copies it.
        var plank = Ui("Plank", null, typeof(Image), typeof(DraggablePlank));
        ((RectTransform)plank.transform).sizeDelta = new Vector2(256, 32);
        Host.KeepAsPrefab(plank);
        spawner.plankPrefab = plank;

        // The listener is added after AddComponent because the Button helper needs its action
        // before the ExitButton exists.
        var exit = Button("Exit", canvas.transform, null).gameObject.AddComponent<ExitButton>();
        exit.GetComponent<Button>().onClick.AddListener(exit.ExitGame);

        // Wiring between the world and the managers
        interaction.uIManager = ui;
        npcs.ForEach(npc => npc.uIManager = ui);
        panther.uIManager = ui;
        clues.ForEach(clue => clue.uiManager = ui);
        // Both berry scripts write to the one HUD text.
        berries.berryText = placeBerries.berryText = berryText;
        fence.pixelBasedCoverage = coverage;
        fence.MiniGame = miniGame;
        fence.trustValues = trust;
        fence.playerMovement = movement;
        fence.plankSpawner = spawner;
        fence.baseUI = hud;
        ui.playerMovement = movement;
        ui.trust = trust;
        ui.miniGame = miniGame;
        days.playerMovement = movement;
        days.baseUI = hud;
        trust.coverage = coverage;

        // Panels that the scene keeps hidden until a script opens them
        ui.clueDialogue.SetActive(false);
        // Hidden objects are skipped when Host wakes the scene after building, so their scripts
        // get Awake only when something first shows them.
        days.FinalDayUI.SetActive(false);
        days.endUI.SetActive(false);
        miniGame.SetActive(false);
    }

    private static void DropdownSample()
    {
        var canvas = Ui("Canvas", null, typeof(Canvas));
        canvas.transform.position = new Vector3(400, 300, 0);
        var sample = canvas.AddComponent<DropdownSample>();
        SetSerialized(sample, "text", Text("Text", canvas.transform));
        var without = Ui("DropdownWithoutPlaceholder", canvas.transform, typeof(TMP_Dropdown)).GetComponent<TMP_Dropdown>();
        var with = Ui("DropdownWithPlaceholder", canvas.transform, typeof(TMP_Dropdown)).GetComponent<TMP_Dropdown>();
        // This dropdown starts at -1 while the other keeps its default value.
        with.value = -1;
        SetSerialized(sample, "dropdownWithoutPlaceholder", without);
        SetSerialized(sample, "dropdownWithPlaceholder", with);
        Button("Button", canvas.transform, sample.OnButtonClick);
    }

    /// <summary>Sets a private [SerializeField] field, as Unity's loader does.</summary>
    private static void SetSerialized(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>A tagged object in the world with a blank sprite and a 1 × 1 trigger box.</summary>
    private static T WorldObject<T>(string name, string tag, float x, float y) where T : Component
    {
        var gameObject = new GameObject(name, typeof(SpriteRenderer), typeof(BoxCollider2D)) { tag = tag };
        gameObject.transform.position = new Vector3(x, y, 0);
        gameObject.GetComponent<SpriteRenderer>().sprite = blank;
        // As triggers, these boxes give the player OnTriggerEnter2D and OnTriggerExit2D without
        // blocking it.
        gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
        return gameObject.AddComponent<T>();
    }

    private static GameObject Exclamation(Transform parent) => Child("Exclamation", parent, new Vector3(0, 1, 0));

    private static GameObject Child(string name, Transform parent, Vector3 localPosition)
    {
        var child = new GameObject(name, typeof(SpriteRenderer));
        child.GetComponent<SpriteRenderer>().sprite = blank;
        // With false, the given local position is kept relative to the parent and not turned into
        // a world position.
        child.transform.SetParent(parent, false);
        child.transform.localPosition = localPosition;
        return child;
    }

    private static GameObject Ui(string name, Transform parent, params Type[] components)
    {
        // Giving the RectTransform at construction makes the transform a RectTransform, so the
        // casts to RectTransform elsewhere hold.
        var gameObject = new GameObject(name, typeof(RectTransform));
        gameObject.transform.SetParent(parent, false);
        foreach (Type type in components)
        {
            gameObject.AddComponent(type);
        }
        return gameObject;
    }

    private static TextMeshProUGUI Text(string name, Transform parent) =>
        Ui(name, parent, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();

    private static Button Button(string name, Transform parent, Action onClick)
    {
        // The Image is added with the Button because Commands.Clickable needs an enabled Image.
        var button = Ui(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        // A null action leaves the button without a listener, for callers that wire it themselves.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }
}
