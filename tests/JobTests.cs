/*
 * Starts game scenes by name and drives them with text commands, then checks sprites, active
 * flags, colours, transforms, colliders and console lines. Play points the console at this
 * instance's log before the scene starts, so every line written after that can be counted by exact
 * match. The helpers find objects by name on each call, so after a scene change they see the new
 * scene. Parallel runs are turned off because Console.SetOut is process-wide, and tests run side
 * by side would write into each other's logs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the game through the example's scenes and commands, as a player would run it.
/// </summary>
public class JobTests
{
    /// <summary>
    /// One log per test instance. It is never cleared, so a second Play in the same test adds to
    /// the lines of the first.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// The console is redirected before Scenes.Start so that lines written while the scene starts
    /// are counted too.
    /// </summary>
    void Play(string scene, params string[] commands)
    {
        Console.SetOut(log);
        Scenes.Start(scene);
        Do(commands);
    }

    /// <summary>
    /// Commands run in the given order and do not reset the log. Later calls build on the state
    /// that earlier ones left behind.
    /// </summary>
    static void Do(params string[] commands)
    {
        foreach (var c in commands) Commands.Do(c);
    }

    bool Logged(string line) => Count(line) > 0;
    /// <summary>
    /// Only whole lines that match exactly are counted, so a line that merely contains the text
    /// does not count. The full log is split again on every call.
    /// </summary>
    int Count(string line) => log.ToString().Split(Environment.NewLine).Count(l => l == line);
    static GameObject O(string name) => Scenes.Find(name);
    static bool Active(string name) => O(name).activeSelf;
    /// <summary>
    /// Returns null when the renderer has no sprite, which is how empty inventory slots are
    /// checked.
    /// </summary>
    static string Sprite(string name) => O(name).GetComponent<SpriteRenderer>().sprite?.name;
    static float Alpha(string name) => O(name).GetComponent<SpriteRenderer>().color.a;
    static Vector3 Position(string name) => O(name).transform.position;
    /// <summary>
    /// Unity reports local Euler angles in degrees within 0 to 360, so a hand turned back by 30
    /// degrees reads 330, not -30.
    /// </summary>
    static float Z(string name) => O(name).transform.localEulerAngles.z;
    static bool Clickable(string name) => O(name).GetComponent<Collider2D>().enabled;

    /// <summary>Clicks tones, as they become clickable, until n have been taken.</summary>
    void TakeTones(int n)
    {
        // n is the total number of tone starts in the log, not the number taken by this call.
        // TakeTones(41) after forty tones waits for one more. The 100-try limit fails the test
        // after about 10 simulated seconds.
        for (int tries = 0; Count("FMOD start event:/SFX/Tone") < n; tries++) {
            Assert.True(tries < 100);
            Do("click tone(Clone)", "wait 0.1");
        }
    }

    [Fact]
    public void BlenderWorksOnceAndOnlyWhilePluggedIn()
    {
        // A click on the blender before the plug is in does nothing, so the fruit stays.
        Play("Level1", "click blender");
        Assert.True(Active("fruit"));
        Do("click plug");
        Assert.Equal("plugOn", Sprite("plug"));
        Assert.True(Active("blenderLight"));
        Do("click blender");
        Assert.False(Active("fruit"));
        Assert.True(Active("juice"));
        Do("click blender");
        Assert.True(Active("juice"));
        // The second click on the blender does not play the blend clip again.
        Assert.Equal(1, Count("AudioSource plays blend"));
        Do("click plug");
        Assert.Equal("plugOff", Sprite("plug"));
        Assert.False(Active("blenderLight"));
    }

    [Fact]
    public void FanSwitchStopsBothFansMutesThemAndFreesTheItem()
    {
        Play("Level1", "wait 0.5");
        Assert.NotEqual(0, Z("fan"));
        Assert.False(Clickable("fanItem"));
        Do("click fanSwitch");
        // The outer fan's angle is saved so the check after 0.5 s shows it stopped as well.
        float outer = Z("outerFan");
        Do("wait 0.5");
        Assert.Equal(0, Z("fan"));
        Assert.Equal(outer, Z("outerFan"));
        Assert.Equal(0, O("fan").GetComponent<AudioSource>().volume);
        Assert.True(Clickable("fanItem"));
        Do("click fanSwitch", "wait 0.5");
        Assert.NotEqual(0, Z("fan"));
        Assert.NotEqual(outer, Z("outerFan"));
        Assert.Equal(1, O("fan").GetComponent<AudioSource>().volume);
        Assert.False(Clickable("fanItem"));
    }

    [Fact]
    public void LeavesRiseAndWrapUntilStopped()
    {
        // After 3.1 s, leaf0 has wrapped back to the band between y -6.1 and -5.
        Play("FinalDemo", "wait 3.1");
        Assert.InRange(Position("leaf0").y, -6.1f, -5f);
        Assert.InRange(Position("leaf0").x, -2f, 2f);
        // After StopLooping, leaf1 keeps rising but stays at the top, between y 6 and 6.1, instead
        // of wrapping.
        Do("call leaf1 StopLooping", "wait 6");
        Assert.InRange(Position("leaf1").y, 6f, 6.1f);
    }

    [Fact]
    public void CupIsSwappedForAFullOneInTheSameSlot()
    {
        // The item in slot0 does not suit the kettle, so slot0 still holds the key and no steam
        // appears.
        Play("Level1", "drop slot0 kettle");
        Assert.Equal("key", Sprite("slot0"));
        Assert.False(Active("steam"));
        Do("drop slot1 kettle");
        Assert.Equal("fullCup", Sprite("slot1"));
        // The full cup goes into slot1, where the cup was, so slot4 stays empty.
        Assert.Null(Sprite("slot4"));
        Assert.True(Active("steam"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void KeyOpensTheDrawerAndIsUsedUp(bool destroyFinished)
    {
        Play("Level1", "set drawer destroyFinished " + destroyFinished, "drop slot0 drawer");
        Assert.Null(Sprite("slot0"));
        Assert.True(Active("drawerOpen"));
        Assert.True(Logged("AudioSource plays unlock"));
        // The drawer object itself is hidden only when destroyFinished is set.
        Assert.Equal(!destroyFinished, Active("drawer"));
        if (destroyFinished) return;
        // The used-up key is added back and dropped from slot0 again, which closes the open
        // drawer.
        InventoryManager.instance.AddItem(O("key").GetComponent<InventoryItem>());
        Do("drop slot0 drawer");
        Assert.False(Active("drawerOpen"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void EachFishCountsAndTheLastFeedsTheCat(bool catHasOwnSound)
    {
        Play("Level1");
        // Clearing the cat's sfx makes the last delivery fall back to the bowl's clip.
        if (!catHasOwnSound) O("cat").GetComponent<InventoryVariable>().sfx = null;
        // The key is refused by the bowl. Only the fish in slot2 and slot3 are taken.
        Do("drop slot0 bowl0");
        Assert.Equal("key", Sprite("slot0"));
        Assert.False(Active("fishInBowl0"));
        Do("drop slot2 bowl0");
        Assert.True(Active("fishInBowl0"));
        Assert.False(Active("bowl0"));
        Assert.Null(Sprite("slot2"));
        Assert.False(Active("catFed"));
        Do("drop slot3 bowl1");
        Assert.True(Active("catFed"));
        Assert.False(Active("catHungry"));
        // The last delivery plays the bowl's clip only when the cat has no sound of its own.
        Assert.Equal(catHasOwnSound ? 1 : 2, Count("AudioSource plays plop"));
        Assert.Equal(catHasOwnSound, Logged("AudioSource plays purr"));
    }

    [Fact]
    public void ClickSoundIsTheFmodEventElseTheClip()
    {
        Play("Level1", "click radio", "click bell");
        Assert.True(Logged("FMOD start event:/SFX/Radio"));
        Assert.False(Logged("AudioSource plays static"));
        Assert.True(Logged("AudioSource plays ring"));
    }

    [Fact]
    public void FortyTonesChangePhasesAndPortraitsThenEndTheCutscene()
    {
        // At 0.8 s the spawned tone cannot be clicked yet, and the harness logs that it cannot be
        // reached.
        Play("Cutscene1", "wait 0.8", "click tone(Clone)");
        Assert.True(Logged("tone(Clone) cannot be reached: inactive, or no enabled collider"));
        // After each tone, the cumulative counts show that the phase changes at 10, 20 and 30 and
        // the end at 40 each fire exactly once.
        for (int n = 1; n <= 40; n++) {
            TakeTones(n);
            // Each phase change and the end run once, on the click that reaches them.
            Assert.Equal(n >= 10 ? 1 : 0, Count("FMOD music: CutscenePhase = 2"));
            Assert.Equal(n >= 20 ? 1 : 0, Count("FMOD music: CutscenePhase = 3"));
            Assert.Equal(n >= 30 ? 1 : 0, Count("FMOD music: CutscenePhase = 4"));
            Assert.Equal(n >= 40 ? 1 : 0, Count("Fungus message: tonesCollected"));
        }
        // The tones are gathered before the wait. Unity's bool conversion of an object is false
        // once the object is destroyed, which is what the assertion on each tone relies on.
        var tones = UnityEngine.Object.FindObjectsOfType<InteractToneObject>();
        Do("wait 2");
        Assert.All(tones, t => Assert.False(t));
        // The end fades Eda and the first three portraits to alpha 0 and leaves portraits 3 and 4
        // at alpha 1.
        Assert.Equal(new float[] { 0, 0, 0, 1, 1 }, new[] { "eda", "portrait1", "portrait2", "portrait3", "portrait4" }.Select(Alpha));
        // A tone taken after the end does not send tonesCollected again.
        TakeTones(41);
        Assert.Equal(1, Count("Fungus message: tonesCollected"));
    }

    [Fact]
    public void EachToneWalksEdaToTheViolin()
    {
        Play("Cutscene2");
        for (int n = 1; n <= 6; n++) {
            TakeTones(n);
            Do("wait 0.6");
            Assert.Equal(n >= 4, Alpha("edaPlay") == 1);
            Assert.Equal(n >= 6, Logged("Fungus message: violinReached"));
            // Eda starts at x 6 and moves 0.4 left per tone. For example, n = 5 gives 6 - 2 = 4.0,
            // checked to 3 decimal places.
            if (n < 6) Assert.Equal(6 - 0.4f * n, Position("eda").x, 3);
        }
        Do("wait 2");
        // The walk after the sixth tone ends at x 3 and hides the walking sprite.
        Assert.Equal(3, Position("eda").x, 3);
        Assert.Equal(0, Alpha("edaWalk"));
    }

    [Fact]
    public void PaintingCyclesItsSpritesUntilTheLevelIsFinished()
    {
        // Three clicks end on paintingC, and a fourth wraps back to paintingA.
        Play("Level1", "click painting", "click painting", "click painting");
        Assert.Equal("paintingC", Sprite("painting"));
        Do("click painting");
        Assert.Equal("paintingA", Sprite("painting"));
        // Once isLevelFinished is set, a click leaves the sprite as it is.
        Do("set GameData isLevelFinished true", "click painting");
        Assert.Equal("paintingA", Sprite("painting"));
    }

    [Fact]
    public void ClockOpensAtTheRightTimeThenLocks()
    {
        Play("Level1");
        // Each click turns a hand back by 30 degrees. Eleven clicks give -330, which reads as 30,
        // and a twelfth brings the hand back to 0.
        for (int i = 0; i < 11; i++) Do("click minuteHand");
        Assert.Equal(30, Z("minuteHand"), 3);
        // Three clicks on the hour hand give -90, which reads as 270.
        Do("click minuteHand", "click hourHand", "click hourHand", "click hourHand");
        Assert.Equal(0, Z("minuteHand"), 3);
        Assert.Equal(270, Z("hourHand"), 3);
        // Two minute clicks reach 300, and the third reaches 270. Only with both hands at 270 does
        // the drawer open.
        Do("click minuteHand", "click minuteHand");
        Assert.False(Active("clockDrawer"));
        Do("click minuteHand");
        Assert.True(Active("clockDrawer"));
        Assert.True(Logged("AudioSource plays chime"));
        // After the drawer opens, the hands are locked and further clicks leave both at 270.
        Do("click minuteHand", "click hourHand");
        Assert.Equal(270, Z("minuteHand"), 3);
        Assert.Equal(270, Z("hourHand"), 3);
        // 12 hours and 60 minutes are the hands at 0.
        Play("Level1", "set clock jamAnswer 12", "set clock menitAnswer 60");
        // Twelve hour clicks at 30 degrees each bring the hour hand round to 0, with the minute
        // hand still at 0.
        for (int i = 0; i < 12; i++) Do("click hourHand");
        Assert.True(Active("clockDrawer"));
    }

    [Fact]
    public void TapShowsTheFirstWaterOnlyWhileOpen()
    {
        Play("Level1", "click tap");
        Assert.Equal("tapOpen", Sprite("tap"));
        Assert.True(Active("water0"));
        Assert.False(Active("water1"));
        Do("click tap");
        Assert.Equal("tapClosed", Sprite("tap"));
        Assert.False(Active("water0"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void MainMenuStartsANewGameOrANewGamePlus(bool newGamePlus)
    {
        // An axis value of 1 starts the game. 0.6 s later, the message shows which mode was
        // chosen.
        Play("MainMenu", "set GameData newGamePlus " + newGamePlus, "axis 1", "wait 0.6");
        Assert.Equal(newGamePlus, Logged("Fungus message: newgame+"));
        Assert.Equal(!newGamePlus, Logged("Fungus message: newgame"));
        Assert.Equal(newGamePlus ? 1 : 0, Alpha("FrontScreen"));
        float x = Position("Camera").x;
        Do("wait 0.5");
        // The camera keeps moving right only in new game plus.
        Assert.Equal(newGamePlus, Position("Camera").x > x);
    }

    [Fact]
    public void OwlRoomMusicFollowsTheLevelFadesAndStops()
    {
        Play("OwlRoom", "call OwlMusic FadeLevelBGM 0.5");
        Assert.True(Logged("FMOD OwlMusic: Chapter = 1"));
        Assert.True(Logged("FMOD OwlMusic: Fadeout = 0.5"));
        // A second music object added to the scene is gone after one frame, and the first one
        // remains.
        Scenes.OwlMusic("OwlMusic2");
        Engine.Frame();
        Assert.Null(O("OwlMusic2"));
        // After StopFMOD the music object still exists at 0.9 s and is gone by 1.0 s.
        Do("call OwlMusic StopFMOD", "wait 0.9");
        Assert.NotNull(O("OwlMusic"));
        Do("wait 0.1");
        Assert.Null(O("OwlMusic"));
    }

    [Fact]
    public void PianoOpensOnTheRightTunePlayedUnbroken()
    {
        // key2 in the middle breaks the run 1, 3, 5, 4, so no reward appears.
        Play("Level1", "click key1", "click key3", "click key2", "click key5", "click key4");
        Assert.False(Active("pianoReward"));
        // The piano going out of view partway through also breaks the run.
        Do("click key1", "click key3", "call piano OnBecameInvisible", "click key5", "click key4");
        Assert.False(Active("pianoReward"));
        Do("click key1", "click key3", "click key5", "click key4");
        Assert.True(Active("pianoReward"));
    }

    [Fact]
    public void PressBlocksToggleTheirNeighboursUntilThePatternShows()
    {
        // A block counts as up when its alpha is exactly 1.
        bool[] Ups() => Enumerable.Range(0, 9).Select(i => Alpha("block" + i) == 1).ToArray();
        Play("Level1", "click block2");
        // On a 3-by-3 grid, pressing block2 toggles it and its neighbours to the left and below,
        // which are 1 and 5.
        Assert.Equal(new[] { false, true, true, false, false, true, false, false, false }, Ups());
        Do("click block2");
        // The presses that draw the X, U and O patterns; each undoes itself when pressed again.
        foreach (var presses in new[] { new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 }, new[] { 0, 1, 2, 3, 4, 5 }, new[] { 0, 1, 2, 3, 5, 6, 7, 8 } }) {
            foreach (var p in presses) Do("click block" + p);
            if (Active("pressReward")) return;
            // Each press toggles blocks, and pressing the same set again returns the grid to all
            // down before the next pattern is tried.
            foreach (var p in presses) Do("click block" + p);
        }
        Assert.Fail("no pattern showed the reward");
    }

    [Fact]
    public void EachBookShowsTheNextFallenBookAndTheLastTheReward()
    {
        Play("Level1", "click book2");
        Assert.False(Active("book2"));
        // The fallen books appear in click order, not book order, so clicking book2 first shows
        // fallenBook0.
        Assert.True(Active("fallenBook0"));
        Assert.False(Active("fallenBook1"));
        Do("click book0", "click book1");
        Assert.True(Active("fallenBook2"));
        Assert.True(Active("bookReward"));
        // The reward appears at (1, -1, 0) once the last book has been clicked.
        Assert.Equal(new Vector3(1, -1, 0), Position("bookReward"));
    }

    [Fact]
    public void RotaryRingsTurnWithTheirChildrenUntilTheFacesAreRight()
    {
        // There are five faces at 72-degree steps. For example, a Z of 144 gives face 2, and 360
        // gives 5 % 5 = 0.
        int Face(int ring) => (int)Math.Round(Z("ring" + ring) / 72) % 5;
        int[] Faces() => new[] { Face(0), Face(1), Face(2) };
        void Turn(int ring)
        {
            var before = Faces();
            Do("click ring" + ring);
            // Clicking ring i moves that ring and every higher-numbered ring forward one face,
            // wrapping 4 to 0. Lower-numbered rings stay where they are.
            for (int j = 0; j < 3; j++) Assert.Equal(j >= ring ? (before[j] + 1) % 5 : before[j], Face(j));
        }
        Play("Level1");
        Turn(0);
        var answer = new[] { 2, 4, 1 };
        // A full round of the inner ring wraps back to its face, with ring1 off its answer meanwhile.
        if (Face(1) == answer[1]) Turn(1);
        int start = Face(2);
        for (int k = 0; k < 5; k++) Turn(2);
        Assert.Equal(start, Face(2));
        // Ring by ring from the outside in; the answer is checked after each turn.
        for (int i = 0; i < 3; i++)
            for (int tries = 0; Face(i) != answer[i]; tries++) {
                Assert.True(tries < 5);
                Turn(i);
            }
        var faces = Faces();
        // Once all faces match, clicks no longer turn the rings. The reward appears only after the
        // 1 s wait.
        Do("click ring0");
        Assert.Equal(faces, Faces());
        Assert.False(Active("rotaryReward"));
        Do("wait 1");
        Assert.True(Active("rotaryReward"));
    }

    [Fact]
    public void CageOpensOnlyOnTheRightCodeThenTheButton()
    {
        Play("Level1", "down tile3");
        // Holding tile3 down shows it at alpha 0, and releasing it brings it back to 1.
        Assert.Equal(0, Alpha("tile3"));
        Do("up tile3", "click tile1", "click lockButton");
        Assert.Equal(1, Alpha("tile3"));
        Assert.True(Active("cage"));
        Do("click tile3", "click tile2", "click tile1", "click tile4", "click lockButton");
        Assert.True(Active("cage"));
        // Adding tile5 after the correct tiles makes the code wrong.
        Do("click tile3", "click tile1", "click tile4", "click tile5", "click lockButton");
        Assert.True(Active("cage"));
        // After a wrong submit the entry restarts at zero.
        Do("click tile3", "click tile1", "click tile4", "click lockButton");
        Assert.False(Active("cage"));
        Assert.True(Active("cageOpen"));
        Assert.True(Active("bird"));
    }

    [Fact]
    public void DoorsLeadToTheLevelAndBackKeepingTheGameData()
    {
        Play("Level1", "set GameData currentLevel 2");
        var data = GameData.instance;
        // The back door's renderer is kept as a reference because the click changes the scene
        // before its sprite is checked.
        var backDoor = O("backDoor").GetComponent<SpriteRenderer>();
        Do("click backDoor");
        Assert.Equal("backDoorOpen", backDoor.sprite.name);
        Assert.Equal("OwlRoom", SceneManager.GetActiveScene().name);
        // The level door shows the sprite for currentLevel 2, and the owl music is set to chapter
        // 2.
        Assert.Equal("door2", Sprite("LevelDoor"));
        Assert.True(Logged("FMOD OwlMusic: Chapter = 2"));
        Do("click LevelDoor");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.Equal(-3, Position("Camera").x);
        Assert.Same(data, GameData.instance);
        // The GameData instance carried through both scene changes is still the only object with
        // that name.
        Assert.Single(Engine.Objects, o => o.name == "GameData");
    }

    [Fact]
    public void SwitchesFlipTheirBlocksAndAllUpShowsTheReward()
    {
        string[] Blocks() => new[] { Sprite("sblock0"), Sprite("sblock1"), Sprite("sblock2") };
        Play("Level1", "click switchA", "click switchB");
        Assert.Equal(new[] { "sblockUp", "sblockDown", "sblockUp" }, Blocks());
        Assert.Equal("buttonDown", Sprite("switchB"));
        // At 1.9 s after the last switch the blocks are all up but the reward is hidden. It shows
        // by 2.0 s.
        Do("click switchB", "click switchC", "wait 1.9");
        Assert.Equal(new[] { "sblockUp", "sblockUp", "sblockUp" }, Blocks());
        Assert.False(Active("switchReward"));
        Do("wait 0.1");
        Assert.True(Active("switchReward"));
    }
}
