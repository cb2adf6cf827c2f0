// The console example: it does Unity's part for the scripts in src/ with the stand-in in stubs/.
// It builds the scene in code from the real classes, runs frames, delivers the player's clicks, keys
// and walking and the engine's trigger and visibility events from typed commands, and tells what
// changed on the screen after each one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Keeps the last reported screen in screen; each Command runs Do, which may advance Engine frames
/// or deliver messages, then compares a fresh State against that snapshot and reports only the
/// differences.
/// </summary>
public class Game
{
    /// <summary>
    /// Each frame run for a key, click or message adds this much game time, and wait splits its
    /// time into frames of about this length.
    /// </summary>
    const float Step = 0.1f;
    const string Usage = "Commands: walk NAME, click NAME, key KEY, wait SECONDS, touch A B, part A B, see NAME, unsee NAME, show.";
    readonly GameObject player;
    readonly FirstPersonController controller;
    readonly Camera camera;
    /// <summary>
    /// Holds the last report, keyed by object name and by derived keys such as "NAME sound";
    /// emptying it makes the next report list everything.
    /// </summary>
    Dictionary<string, string> screen = new Dictionary<string, string>();
    /// <summary>
    /// Never reset, so each object's x depends on how many objects were made before it.
    /// </summary>
    int spot;

    public bool HasQuit { get; private set; }

    /// <summary>A scene object by name, shown or hidden; null once destroyed.</summary>
    public GameObject this[string name] => Engine.Objects.FirstOrDefault(o => o.name == name && !o.transform.root.gameObject.isAsset);

    public Game()
    {
        // Must come first: it empties the object list and drops the quitting handlers of any
        // earlier Game, so only the handler below sets HasQuit.
        Engine.Reset();
        Application.quitting += () => HasQuit = true;

        // Engine keeps objects in creation order and runs Awake, Start and Update in that order,
        // so moving these calls changes both positions and update order.
        player = Make("FPSController");
        controller = player.AddComponent<FirstPersonController>();
        var scare = player.AddComponent<jumpscare>();
        camera = Make("camera").AddComponent<Camera>();
        var furnace = Make("furnace").AddComponent<fornalha>();
        var counter = Make("counter", shown: false);
        counter.AddComponent<Text>();
        counter.AddComponent<objCounter>().fornalhaObj = furnace.gameObject;
        var handSprite = Make("handSprite", shown: false);
        var mao = Make("Mao");
        mao.AddComponent<Mao>().player = player;

        var laranjo = Make("Laranjo", shown: false);
        laranjo.AddComponent<NavMeshAgent>();
        var patrol = laranjo.AddComponent<andarPontos>();
        patrol.alvo = "ponto";
        // Index 0 is named "ponto" and indices 1 to 7 "ponto1" to "ponto7", so each point lands in
        // the field whose number matches its index.
        var points = Enumerable.Range(0, 8).Select(i => Make(i == 0 ? "ponto" : "ponto" + i)).ToArray();
        (patrol.ponto, patrol.ponto1, patrol.ponto2, patrol.ponto3) = (points[0], points[1], points[2], points[3]);
        (patrol.ponto4, patrol.ponto5, patrol.ponto6, patrol.ponto7) = (points[4], points[5], points[6], points[7]);
        var laranjete = Make("Laranjete2", shown: false);
        laranjete.AddComponent<NavMeshAgent>();
        laranjete.AddComponent<laranjo2>();
        var laranjoNight3 = Make("Laranjo3", shown: false);
        laranjoNight3.AddComponent<NavMeshAgent>();
        laranjoNight3.AddComponent<laranjo3>();

        // LaranjoNormal comes before Limaun, so both start their 49 s waits in the frame of the click.
        var talk = Make("LaranjoNormal").AddComponent<falarLaranjo>();
        talk.gameObject.AddComponent<NavMeshAgent>();
        var limaun = Make("Limaun");
        limaun.AddComponent<NavMeshAgent>();
        var walkOff = limaun.AddComponent<irEmbora>();
        (walkOff.alvin, walkOff.laranje, walkOff.cam) = (Make("alvin").transform, talk.gameObject, camera);

        var sumirPos = Make("sumirPos");
        var goText = Make("goToFurnaceText", shown: false);
        var itemSound = Sound("itemSound");
        // Each item is a child of root, so it counts as hidden while its root is hidden even
        // though its own active flag is on.
        void Item(string name, GameObject root)
        {
            var item = Make(name, root).AddComponent<obj>();
            (item.counter, item.player, item.sumirPos, item.fornalhaObj) = (counter, player, sumirPos, furnace.gameObject);
            (item.irFornalhaTxt, item.SoundSourcer) = (goText, itemSound);
        }
        // The Select index gives night 0, 1 and 2, so this makes itemsNight1 with item1_1 to
        // item1_10, itemsNight2 with 16 items and itemsNight3 with 24, all under hidden roots.
        var roots = new[] { 10, 16, 24 }.Select((count, night) =>
        {
            var root = Make("itemsNight" + (night + 1), shown: false);
            for (int i = 1; i <= count; i++)
                Item($"item{night + 1}_{i}", root);
            return root;
        }).ToArray();
        var prefab = Make("itemsNight1Prefab");
        // An asset is never active in the hierarchy, so it and its two items stay out of the
        // indexer, State and Update. Engine's Copy leaves isAsset false, so copies made from it
        // join the scene, with children still named prefabItem1 and prefabItem2.
        prefab.isAsset = true;
        Item("prefabItem1", prefab);
        Item("prefabItem2", prefab);

        var lockedText = Make("lockedText", shown: false);
        var (doorSound, lockedSound) = (Sound("doorSound"), Sound("lockedSound"));
        // A door is locked exactly when a key object is given; its key name is then that object's
        // name, otherwise null.
        void Door(string name, GameObject key)
        {
            var door = Make(name).AddComponent<AbrirPortalha>();
            (door.trancada, door.nomeKey, door.chevete, door.maoSpr, door.txt) = (key != null, key?.name, key, handSprite, lockedText);
            (door.rot, door.SoundSource, door.SoundSource2, door.player) = (new Vector3(0, 90, 0), doorSound, lockedSound, player);
        }
        // The only door made without a key, so it starts unlocked.
        Door("door", null);
        var (refusalText, keySound) = (Make("refusalText", shown: false), Sound("keySound"));
        // For a name N this makes a hidden N+"InHand" whose two scripts both point to N+"Door", a
        // door N+"Door" locked by that object, and a hidden pickup named N, which is returned. For
        // example, Key("chave1Lvl1") makes chave1Lvl1InHand, chave1Lvl1Door and chave1Lvl1. Tuples
        // evaluate left to right, so these calls take spots in the order written.
        GameObject Key(string name)
        {
            var inHand = Make(name + "InHand", shown: false);
            var follow = inHand.AddComponent<cheve>();
            (follow.nomePorta, follow.mao, follow.maoSpr, follow.taMao) = (name + "Door", mao, handSprite, true);
            inHand.AddComponent<Chave>().nomePorta = name + "Door";
            Door(name + "Door", inHand);
            var pickup = Make(name, shown: false).AddComponent<pegarChave>();
            (pickup.player, pickup.chenves, pickup.txtNao, pickup.Som) = (player, inHand, refusalText, keySound);
            return pickup.gameObject;
        }

        (talk.player, talk.limaun, talk.objLvl1, talk.horror, talk.trigger) = (player, limaun, roots[0], laranjo, Make("trigger"));
        (talk.chave1Lvl1, talk.chave2Lvl1, talk.chave3Lvl1, talk.txtObjs) = (Key("chave1Lvl1"), Key("chave2Lvl1"), Key("chave3Lvl1"), counter);
        (talk.Som, talk.Musica, talk.alvo) = (Sound("talkSound"), Sound("music"), Make("alvo").transform);
        (talk.txt, talk.SoundSource) = (Make("talkPrompt"), Sound("darkSound"));
        // Started before the first frame, so the first report shows it as "playing #1".
        talk.Musica.Play();

        var final = Make("finalCharacter", shown: false);
        final.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "finalSprite" };
        final.AddComponent<lookAt>().player = player.transform;
        var ending = final.AddComponent<FalarFinal>();
        (ending.txt, ending.Som, ending.SomMusica, ending.SomFinal) = (Make("finalPrompt", shown: false), Sound("finalTalkSound"), Sound("creditsMusic"), Sound("finalSound"));
        (ending.player, ending.Pretu, ending.txtCreditos) = (player, Make("blackScreen", shown: false), Make("creditsText", shown: false));
        (ending.Imagem, ending.Cred, ending.demonio) = (Make("creditsImage", shown: false), Make("credits", shown: false), new Sprite { name = "demonSprite" });

        (furnace.counter, furnace.player, furnace.chaveLvl2, furnace.faire) = (counter, player, Key("chaveLvl2"), Make("fire", shown: false));
        (furnace.objsLvl1, furnace.objsLvl2, furnace.objsLvl3) = (roots[0], roots[1], roots[2]);
        (furnace.lar1, furnace.lar2, furnace.lar3) = (laranjo, laranjete, laranjoNight3);
        (furnace.faseTxt, furnace.fase2Txt, furnace.fase3Txt) = (Make("night2Text", shown: false), Make("night3Text", shown: false), Make("endText", shown: false));
        (furnace.chave1Lvl3, furnace.chave2Lvl3, furnace.mulgar) = (Key("chave1Lvl3"), Key("chave2Lvl3"), Make("mulgar", shown: false));
        (furnace.larFinal, furnace.larFinalTxt, furnace.cam) = (final, ending.txt, camera);
        (furnace.Som, furnace.Chuva) = (Sound("fireSound"), Sound("rain"));
        furnace.Chuva.Play();

        (scare.jumpsImg1, scare.jumpsImg2, scare.jumpsImg3) = (Make("scareImage1", shown: false), Make("scareImage2", shown: false), Make("scareImage3", shown: false));
        (scare.SoundSource1, scare.SoundSource2, scare.SoundSource3) = (Sound("scareSound1"), Sound("scareSound2"), Sound("scareSound3"));
        (scare.lar, scare.lar2, scare.lar3, scare.vela, scare.sprMao) = (laranjo, laranjete, laranjoNight3, Make("candle"), handSprite);
        (scare.mortoImg, scare.mortoTxt, scare.CarregarTela) = (Make("deathImage", shown: false), Make("deathText", shown: false), Make("loadingScreen", shown: false));
        (scare.objsLvl1, scare.objsLvl2, scare.objsLvl3, scare.counter, scare.fornalhaObj) = (roots[0], roots[1], roots[2], counter, furnace.gameObject);

        // A Button on this object makes click invoke its onClick listeners instead of sending
        // mouse messages.
        var retry = Make("retryButton").AddComponent<btnRetryScr>();
        (retry.btnRetry, retry.player, retry.objsLvl1prefab, retry.objsLvl1) = (retry.gameObject.AddComponent<Button>(), player, prefab, roots[0]);

        // This first frame runs Awake, Start and one Update for every active behaviour. Behaviours
        // on hidden objects wait until their object is shown.
        Engine.Frame(Step);
    }

    /// <summary>Each object gets a spot of its own, 20 apart, so that the scripts' distance checks mean something.</summary>
    GameObject Make(string name, GameObject parent = null, bool shown = true)
    {
        // Every object gets a Collider, so touch and part can hand each side the other's collider.
        var made = new GameObject(name);
        // For example, the third object made sits at (40, 0, 0). Positions are world positions, so
        // setting the parent next does not move it.
        made.transform.position = new Vector3(20 * spot++, 0, 0);
        made.transform.parent = parent?.transform;
        made.AddComponent<Collider>();
        // Runs last: being inactive only affects activeInHierarchy, so components can still be
        // added first.
        made.SetActive(shown);
        return made;
    }

    AudioSource Sound(string name) => Make(name).AddComponent<AudioSource>();

    /// <summary>Runs one typed command and returns what it says, or what changed on the screen.</summary>
    public string Command(string line)
    {
        // A blank line returns an empty string without running a frame or touching the snapshot.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        string refusal = Do(words[0], words.Skip(1).ToArray());
        // A refused command runs no frame and leaves screen unchanged, so its changes count toward
        // the next report.
        if (refusal != null)
            return refusal + Environment.NewLine;
        var now = State();
        var changes = new StringBuilder();
        foreach (var (key, value) in now)
            if (!screen.TryGetValue(key, out var before) || before != value)
                changes.AppendLine(key + ": " + value);
        // Only name keys, whose values are "hidden" or start with "shown", are reported as
        // destroyed; derived keys such as "NAME text" vanish silently when their object is hidden.
        foreach (var (key, value) in screen)
            if (!now.ContainsKey(key) && (value == "hidden" || value.StartsWith("shown")))
                changes.AppendLine(key + ": destroyed");
        screen = now;
        if (HasQuit)
            changes.AppendLine("The game quit.");
        return changes.ToString();
    }

    string Do(string verb, string[] names)
    {
        // Runs no frame; the emptied snapshot makes the caller report every key.
        if (verb == "show" && names.Length == 0)
        {
            screen = new Dictionary<string, string>();
            return null;
        }
        if (verb == "wait" && names.Length == 1 && float.TryParse(names[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // A float quotient can land a hair above a whole number, and the 1e-3 keeps that from
            // adding a frame. For example, wait 0.25 gives 3 frames of about 0.083 s, and zero or
            // a negative time runs none.
            int frames = (int)Math.Ceiling(seconds / Step - 1e-3);
            for (int i = 0; i < frames; i++)
                Engine.Frame(seconds / frames);
            return null;
        }
        if (verb == "key" && names.Length == 1 && Enum.TryParse(names[0], true, out KeyCode key))
        {
            // Engine.Frame moves pressed keys to down at its start, so GetKeyDown is true during
            // this frame's Update only.
            Input.Press(key);
            Engine.Frame(Step);
            return null;
        }
        // touch and part need two names and the rest one; show with names, or a wait or key
        // argument that fails to parse, also ends up here.
        if (!(verb is "walk" or "click" or "touch" or "part" or "see" or "unsee") || names.Length != (verb is "touch" or "part" ? 2 : 1))
            return Usage;
        // The indexer finds hidden objects too, so a missing name means the object was never made,
        // was destroyed or belongs to an asset.
        var objects = names.Select(name => this[name]).ToArray();
        int missing = Array.IndexOf(objects, null);
        if (missing >= 0)
            return $"There is no {names[missing]}.";
        var target = objects[0];
        if (verb == "walk")
        {
            // Walking runs no frame and skips the hidden check. It places the player 1 unit along
            // x from the target, which with 20-unit spacing keeps the player 19 or more units from
            // every other object.
            if (controller.m_WalkSpeed == 0)
                return "The player cannot move.";
            player.transform.position = target.transform.position + new Vector3(1, 0, 0);
            return null;
        }
        // Each named object is checked, including the second one in touch and part.
        var hidden = objects.FirstOrDefault(o => !o.activeInHierarchy);
        if (hidden != null)
            return hidden.name + " is hidden.";
        if (verb == "click" && target.GetComponent<Button>() is Button button)
            button.onClick.Invoke();
        else if (verb == "click")
        {
            // The press takes effect in the frame below. With the frame at the end of Do, a click
            // runs two frames, 0.2 s of game time.
            target.SendMessage("OnMouseEnter");
            Input.PressMouseButton(0);
            Engine.Frame(Step);
            target.SendMessage("OnMouseExit");
        }
        else if (verb is "touch" or "part")
        {
            string message = verb == "touch" ? "OnTriggerEnter" : "OnTriggerExit";
            // Each side gets the message with the other's collider, the first-named object first.
            target.SendMessage(message, objects[1].GetComponent<Collider>());
            objects[1].SendMessage(message, target.GetComponent<Collider>());
        }
        else
            target.SendMessage(verb == "see" ? "OnBecameVisible" : "OnBecameInvisible");
        // Every message path, including a button click, ends with one more frame so that its
        // effects show up in the report.
        Engine.Frame(Step);
        return null;
    }

    Dictionary<string, string> State()
    {
        var state = new Dictionary<string, string>
        {
            ["fog end distance"] = Number(RenderSettings.fogEndDistance),
            ["camera far clip"] = Number(camera.farClipPlane),
            ["cursor"] = Cursor.visible ? "visible" : "hidden",
        };
        // Objects that share a name share one entry, and the later object in the list wins,
        // whereas the indexer returns the first.
        foreach (var shown in Engine.Objects.Where(o => !o.transform.root.gameObject.isAsset))
        {
            var (name, place) = (shown.name, shown.transform);
            state[name] = !shown.activeInHierarchy ? "hidden"
                : "shown at " + place.position + (place.eulerAngles == new Vector3() ? "" : " facing " + place.eulerAngles);
            // Hidden objects get only their name key, so their derived keys drop out of the
            // report.
            if (!shown.activeInHierarchy)
                continue;
            if (shown.GetComponent<AudioSource>() is AudioSource sound)
                state[name + " sound"] = sound.isPlaying ? "playing #" + sound.plays : "stopped";
            if (shown.GetComponent<Text>() is Text text)
                state[name + " text"] = text.text;
            if (shown.GetComponent<NavMeshAgent>() is NavMeshAgent agent)
                state[name + " agent"] = $"speed {Number(agent.speed)} toward {agent.destination}";
            if (shown.GetComponent<FirstPersonController>() is FirstPersonController walker)
                state[name + " speeds"] = $"walk {Number(walker.m_WalkSpeed)}, run {Number(walker.m_RunSpeed)}";
            if (shown.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
                state[name + " sprite"] = sprite.sprite?.name;
        }
        return state;
    }

    /// <summary>
    /// Invariant culture keeps the decimal point a dot whatever the machine's locale.
    /// </summary>
    static string Number(float value) => value.ToString(CultureInfo.InvariantCulture);
}
