/*
 * Plays the game's scripts through text commands and checks what each one changes: what is shown,
 * which sounds play, where agents head, speeds, fog and door angles. Each test drives one fresh
 * Game through `Play`, which sends commands such as walk, click, touch, see, wait and key in
 * order. `Collect` and `Reach` chain those commands to advance the story to a given night, so
 * later tests can start mid-game. Tests run one at a time because they change process-wide state:
 * RenderSettings, Cursor and Console.Out.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the scripts do, each played with the example's commands in its scene.</summary>
public class JobTests
{
    /// <summary>
    /// xUnit builds a new JobTests for every test, so each test starts from its own untouched Game.
    /// </summary>
    readonly Game game = new Game();

    /// <summary>
    /// Commands run strictly in order, and their outputs are joined into one string that tests
    /// search for messages such as "The player cannot move.".
    /// </summary>
    string Play(params string[] commands) => string.Concat(commands.Select(game.Command));
    /// <summary>
    /// Uses activeInHierarchy, so an object whose parent is hidden also counts as not shown.
    /// </summary>
    bool Shown(string name) => game[name].activeInHierarchy;
    AudioSource Sound(string name) => game[name].GetComponent<AudioSource>();
    NavMeshAgent Agent(string name) => game[name].GetComponent<NavMeshAgent>();
    Vector3 Angles(string name) => game[name].transform.eulerAngles;
    string Counter => game["counter"].GetComponent<Text>().text;
    FirstPersonController Controller => game["FPSController"].GetComponent<FirstPersonController>();

    void Collect(int night, int count)
    {
        // Items are numbered from 1, so Collect(2, 3) walks to and clicks item2_1, item2_2 and
        // item2_3.
        for (int i = 1; i <= count; i++)
            Play($"walk item{night}_{i}", $"click item{night}_{i}");
    }

    /// <summary>Talks to start night 1, then burns each night's items up to the given night (4: the ending).</summary>
    void Reach(int night)
    {
        // The 49 seconds cover the 30 s and 19 s steps of the talk scene checked in
        // TalkingStartsNight1. After them, night 1's objects are shown.
        Play("walk LaranjoNormal", "click LaranjoNormal", "wait 49");
        // Each finished night is emptied and burnt; the 5 s wait matches the fire's length.
        // Reach(1) burns nothing, and Reach(4) burns nights 1 to 3 with 5, 8 and 12 items.
        for (int done = 1; done < night; done++)
        {
            Collect(done, new[] { 5, 8, 12 }[done - 1]);
            Play("walk furnace", "click furnace", "wait 5");
        }
    }

    [Fact]
    public void TalkingStartsNight1()
    {
        Play("walk LaranjoNormal", "click LaranjoNormal");
        Assert.True(Sound("talkSound").isPlaying);
        Assert.False(Sound("music").isPlaying);
        Assert.False(Shown("talkPrompt"));
        Play("wait 30");
        // Thirty seconds into the talk, both characters are sent to their own targets, alvo and
        // alvin.
        Assert.Equal(game["alvo"].transform.position, Agent("LaranjoNormal").destination);
        Assert.Equal(game["alvin"].transform.position, Agent("Limaun").destination);
        Assert.False(Sound("darkSound").isPlaying);
        Play("wait 19");
        Assert.True(Sound("darkSound").isPlaying);
        // These objects are expected to be gone, not hidden, so the indexer returns null for them.
        Assert.All(new[] { "Limaun", "trigger", "LaranjoNormal" }, name => Assert.Null(game[name]));
        Assert.All(new[] { "Laranjo", "itemsNight1", "chave1Lvl1", "chave2Lvl1", "chave3Lvl1", "counter" }, name => Assert.True(Shown(name)));
        // Fog end and camera far clip stay equal each night: 7 here, then 12, 20 and 100 at the
        // ending.
        Assert.Equal(7, RenderSettings.fogEndDistance);
        Assert.Equal(7, game["camera"].GetComponent<Camera>().farClipPlane);
    }

    [Fact]
    public void TalkingNeedsToBeNearAndStartsOnce()
    {
        // A click from where the player starts is too far away, so the talk sound never plays.
        Play("click LaranjoNormal");
        Assert.Equal(0, Sound("talkSound").plays);
        // The second click in range must not restart the talk, so it plays once.
        Play("walk LaranjoNormal", "click LaranjoNormal", "click LaranjoNormal");
        Assert.Equal(1, Sound("talkSound").plays);
    }

    [Fact]
    public void ItemsAreCountedAndTheLastSendsThePlayerToTheFurnace()
    {
        Reach(1);
        Assert.Equal("Objects: 0/5", Counter);
        // The click comes without a walk first, so it is out of reach and the count stays at 0.
        Play("click item1_1");
        Assert.Equal("Objects: 0/5", Counter);
        Collect(1, 1);
        Assert.Equal("Objects: 1/5", Counter);
        Assert.True(Sound("itemSound").isPlaying);
        Assert.False(Shown("item1_1"));
        Collect(1, 5);
        // The last item is moved to sumirPos first, then hidden once the 3 s furnace prompt ends.
        Assert.Equal(game["sumirPos"].transform.position, game["item1_5"].transform.position);
        Assert.True(Shown("goToFurnaceText"));
        Play("wait 3");
        Assert.False(Shown("goToFurnaceText"));
        Assert.False(Shown("item1_5"));
    }

    [Fact]
    public void BurningTheNightsItemsBringsTheNextNight()
    {
        Reach(1);
        Collect(1, 4);
        // With four of five items the furnace does not light.
        Play("walk furnace", "click furnace");
        Assert.False(Shown("fire"));
        Collect(1, 5);
        Play("walk furnace", "click furnace");
        Assert.True(Shown("fire"));
        Assert.True(Sound("fireSound").isPlaying);
        // The counter resets as soon as burning starts, before the next night appears 5 s later.
        Assert.Equal("Objects: 0/5", Counter);
        Play("wait 5");
        Assert.False(Sound("fireSound").isPlaying);
        Assert.All(new[] { "Laranjo", "itemsNight1", "fire" }, name => Assert.False(Shown(name)));
        Assert.All(new[] { "Laranjete2", "itemsNight2", "chaveLvl2", "night2Text" }, name => Assert.True(Shown(name)));
        // The tuple checks the counter text and the fog distance in one assertion.
        Assert.Equal(("Objects: 0/8", 12f), (Counter, RenderSettings.fogEndDistance));
        Assert.Equal(12, game["camera"].GetComponent<Camera>().farClipPlane);
        Play("wait 3");
        Assert.False(Shown("night2Text"));
        Collect(2, 8);
        Assert.True(Shown("goToFurnaceText"));
        Play("walk furnace", "click furnace", "wait 5");
        Assert.All(new[] { "Laranjete2", "itemsNight2", "fire" }, name => Assert.False(Shown(name)));
        Assert.All(new[] { "Laranjo3", "itemsNight3", "chave1Lvl3", "chave2Lvl3", "mulgar", "night3Text" }, name => Assert.True(Shown(name)));
        Assert.Equal(("Objects: 0/12", 20f), (Counter, RenderSettings.fogEndDistance));
        Assert.Equal(20, game["camera"].GetComponent<Camera>().farClipPlane);
    }

    [Fact]
    public void BurningNight3sItemsBringsTheFinalCharacter()
    {
        Reach(3);
        Collect(3, 12);
        Assert.True(Shown("goToFurnaceText"));
        Play("walk furnace", "click furnace");
        // At night 3 the counter is hidden as soon as the furnace is clicked, because no further
        // night follows.
        Assert.False(Shown("counter"));
        Play("wait 5");
        Assert.All(new[] { "Laranjo3", "mulgar" }, name => Assert.False(Shown(name)));
        Assert.All(new[] { "endText", "finalCharacter", "finalPrompt" }, name => Assert.True(Shown(name)));
        Assert.False(Sound("rain").isPlaying);
        Assert.Equal(100, RenderSettings.fogEndDistance);
        Assert.Equal(100, game["camera"].GetComponent<Camera>().farClipPlane);
        Play("wait 3");
        Assert.False(Shown("endText"));
    }

    [Fact]
    public void CaughtByAPursuerShowsTheScareThenTheDeathScreen()
    {
        Reach(1);
        Collect(1, 1);
        // The pursuer touching the player triggers the scare. Both speeds drop to 0, and the count
        // stays where it was.
        Play("touch Laranjo FPSController");
        Assert.True(Shown("scareImage1"));
        Assert.True(Sound("scareSound1").isPlaying);
        Assert.False(Shown("Laranjo"));
        Assert.Equal((0f, 0f), (Controller.m_WalkSpeed, Controller.m_RunSpeed));
        Assert.Equal("Objects: 0/5", Counter);
        Play("wait 2");
        Assert.All(new[] { "scareImage1", "counter", "candle" }, name => Assert.False(Shown(name)));
        Assert.All(new[] { "deathImage", "deathText" }, name => Assert.True(Shown(name)));
        Assert.False(Sound("scareSound1").isPlaying);
        // After the death screen, movement commands are refused.
        Assert.StartsWith("The player cannot move.", Play("walk furnace"));
    }

    [Theory]
    [InlineData(1, "Laranjo", 10)]
    [InlineData(2, "Laranjete2", 16)]
    [InlineData(3, "Laranjo3", 24)]
    public void RetryWithRBringsBackTheNight(int night, string pursuer, int items)
    {
        // The start position is read before the night begins, so the retry can be checked against
        // it.
        var start = game[pursuer].transform.position;
        Reach(night);
        Collect(night, 1);
        Play($"touch {pursuer} FPSController", "wait 2", "key R");
        Assert.True(Shown("loadingScreen"));
        // Console output is captured to check for the restart log. finally restores the old writer
        // even if Play throws, so later tests keep their console.
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Play("wait 7");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("Reinicio...", log.ToString());
        // Retry sends the player back to the origin and restores walk speed 6 and run speed 9.
        Assert.Equal(new Vector3(), game["FPSController"].transform.position);
        Assert.Equal((6f, 9f), (Controller.m_WalkSpeed, Controller.m_RunSpeed));
        Assert.All(new[] { "deathImage", "deathText", "loadingScreen" }, name => Assert.False(Shown(name)));
        // Checks items 1 to `items` plus the pursuer, counter and candle. For night 2 that is
        // item2_1 to item2_16.
        Assert.All(Enumerable.Range(1, items).Select(i => $"item{night}_{i}").Concat(new[] { pursuer, "counter", "candle" }),
            name => Assert.True(Shown(name)));
        Assert.Equal(start, game[pursuer].transform.position);
    }

    [Fact]
    public void QuitWithEOnlyAfterADeath()
    {
        Reach(1);
        // Before any death, E does not quit and R shows no loading screen.
        Play("key E", "key R");
        Assert.False(game.HasQuit);
        Assert.False(Shown("loadingScreen"));
        Play("touch Laranjo FPSController", "wait 2");
        Assert.Contains("The game quit.", Play("key E"));
    }

    [Fact]
    public void AKeyInHandOpensItsDoorAndOnlyOneIsHeld()
    {
        Reach(1);
        Play("walk chave1Lvl1", "click chave1Lvl1");
        Assert.True(Sound("keySound").isPlaying);
        Assert.False(Shown("chave1Lvl1"));
        Assert.True(Shown("chave1Lvl1InHand"));
        Assert.True(Shown("handSprite"));
        // The held key is placed at the Mao position.
        Assert.Equal(game["Mao"].transform.position, game["chave1Lvl1InHand"].transform.position);
        Play("walk chave2Lvl1", "click chave2Lvl1");
        // A second key is refused while one is held. It stays in the world, and the refusal text
        // lasts 2 s.
        Assert.True(Shown("refusalText"));
        Assert.True(Shown("chave2Lvl1"));
        Play("wait 2");
        Assert.False(Shown("refusalText"));
        // The held key touching its own door opens the door to a 90° yaw and uses the key up,
        // which frees the hand.
        Play("touch chave1Lvl1InHand chave1Lvl1Door");
        Assert.Equal(new Vector3(0, 90, 0), Angles("chave1Lvl1Door"));
        Assert.True(Sound("doorSound").isPlaying);
        Assert.False(Shown("handSprite"));
        Assert.Null(game["chave1Lvl1InHand"]);
        // No walk is needed here, since the player was already walked to chave2Lvl1 above.
        Play("click chave2Lvl1");
        Assert.True(Shown("chave2Lvl1InHand"));
    }

    [Fact]
    public void DoorsOpenAndCloseUnlessLocked()
    {
        // Clicking from afar leaves the door closed; once near, each click toggles it between 0°
        // and 90°.
        Play("click door");
        Assert.Equal(new Vector3(), Angles("door"));
        Play("walk door", "click door");
        Assert.Equal(new Vector3(0, 90, 0), Angles("door"));
        Assert.True(Sound("doorSound").isPlaying);
        Play("click door");
        Assert.Equal(new Vector3(), Angles("door"));
        // A locked door clicked without its key plays the locked sound, stays shut and shows text
        // for 2.5 s.
        Play("walk chave1Lvl1Door", "click chave1Lvl1Door");
        Assert.True(Sound("lockedSound").isPlaying);
        Assert.True(Shown("lockedText"));
        Assert.Equal(new Vector3(), Angles("chave1Lvl1Door"));
        Play("wait 2.5");
        Assert.False(Shown("lockedText"));
    }

    [Fact]
    public void OnlyLaranjoNormalOpensALockedDoorAndLimaunClosesOne()
    {
        // LaranjoNormal's touch opens even a locked door, and Limaun leaving through it ("part")
        // shuts it again. Night 1's Laranjo opens only the unlocked one.
        Play("touch LaranjoNormal chave1Lvl1Door");
        Assert.Equal(new Vector3(0, 90, 0), Angles("chave1Lvl1Door"));
        Play("part Limaun chave1Lvl1Door");
        Assert.Equal(new Vector3(), Angles("chave1Lvl1Door"));
        Reach(1);
        Play("touch Laranjo chave1Lvl1Door", "touch Laranjo door");
        Assert.Equal(new Vector3(), Angles("chave1Lvl1Door"));
        Assert.Equal(new Vector3(0, 90, 0), Angles("door"));
    }

    [Fact]
    public void ThePatrolGoesRoundItsWaypoints()
    {
        Reach(1);
        Assert.Equal(game["ponto"].transform.position, Agent("Laranjo").destination);
        // null separates two loops. Zipping each name with the next and dropping pairs that
        // contain null yields ponto→ponto6→ponto5→ponto4→ponto7→ponto and
        // ponto1→ponto3→ponto2→ponto1. For example, touching ponto7 sends Laranjo to ponto.
        var loops = new[] { "ponto", "ponto6", "ponto5", "ponto4", "ponto7", "ponto", null, "ponto1", "ponto3", "ponto2", "ponto1" };
        foreach (var (point, next) in loops.Zip(loops.Skip(1)).Where(pair => pair.First != null && pair.Second != null))
        {
            Play($"touch Laranjo {point}");
            Assert.Equal(game[next].transform.position, Agent("Laranjo").destination);
        }
    }

    [Fact]
    public void BeingSeenStopsLaranjete2AndSpeedsUpLaranjo3()
    {
        Reach(2);
        // Laranjete2 stops while seen and moves at 8 unseen. Laranjo3 does the reverse: it runs at
        // 13 while seen and drops to 4 unseen.
        Play("see Laranjete2");
        Assert.Equal(0, Agent("Laranjete2").speed);
        Play("unsee Laranjete2");
        Assert.Equal(8, Agent("Laranjete2").speed);
        Collect(2, 8);
        Play("walk furnace", "click furnace", "wait 5", "see Laranjo3");
        Assert.Equal(13, Agent("Laranjo3").speed);
        Play("unsee Laranjo3");
        Assert.Equal(4, Agent("Laranjo3").speed);
    }

    [Fact]
    public void TheEndingShowsTheDemonThenTheCredits()
    {
        Reach(4);
        Play("walk finalCharacter", "click finalCharacter");
        Assert.True(Sound("finalTalkSound").isPlaying);
        Assert.False(Shown("finalPrompt"));
        var player = game["FPSController"].transform;
        // Talking to the final character moves the player to a fixed spot, turns it to yaw -90 and
        // freezes it.
        Assert.Equal(new Vector3(250.24f, 10.83f, 130.25f), player.position);
        Assert.Equal(new Vector3(0, -90, 0), player.eulerAngles);
        Assert.Equal((0f, 0f), (Controller.m_WalkSpeed, Controller.m_RunSpeed));
        var way = player.position - game["finalCharacter"].transform.position;
        // The character's yaw must equal atan2(x, z) of the direction toward the player, in
        // degrees, to 3 decimal places. If the player lay straight along +x, way is (d, 0, 0) and
        // the expected yaw is 90.
        Assert.Equal(MathF.Atan2(way.x, way.z) * 180 / MathF.PI, Angles("finalCharacter").y, 3);
        var sprite = game["finalCharacter"].GetComponent<SpriteRenderer>();
        // The sprite is still finalSprite at 12.3 s and is demonSprite by 12.4 s. The credits
        // appear 3.5 s after that.
        Play("wait 12.3");
        Assert.Equal("finalSprite", sprite.sprite.name);
        Play("wait 0.1");
        Assert.Equal("demonSprite", sprite.sprite.name);
        Assert.False(Shown("credits"));
        Play("wait 3.5");
        Assert.All(new[] { "credits", "creditsText", "creditsImage", "blackScreen" }, name => Assert.True(Shown(name)));
        Assert.True(Sound("creditsMusic").isPlaying);
        Assert.True(Sound("finalSound").isPlaying);
        Assert.Contains("The game quit.", Play("key E"));
    }

    [Fact]
    public void TheRetryButtonPutsThePlayerBackAndCopiesItsPrefab()
    {
        // The cursor is visible from the very start, before any command.
        Assert.True(Cursor.visible);
        Reach(1);
        // The retry button puts the player at the origin, hides the original night-1 items and the
        // button, and places a clone of the items' prefab at a fixed position.
        Play("click retryButton");
        Assert.Equal(new Vector3(), game["FPSController"].transform.position);
        Assert.False(Shown("itemsNight1"));
        Assert.False(Shown("retryButton"));
        Assert.True(Shown("itemsNight1Prefab(Clone)"));
        Assert.Equal(new Vector3(265.4112f, 12.9492f, 132.9011f), game["itemsNight1Prefab(Clone)"].transform.position);
    }
}
