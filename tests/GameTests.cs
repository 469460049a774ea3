/*
 * Checks the scenes end to end: each test builds a scene with Scenes, drives it with Frame or
 * button calls, then asserts on fields, PlayerPrefs and printed lines. Printed lines are how the
 * tests see audio, URL, scene-loading and Android calls. GameObject.scene, PlayerPrefs, Input and
 * GlobalValue are static, so each test starts from cleared PlayerPrefs and must leave GlobalValue
 * as it found it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one after another: the engine's state is static.
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit makes a new instance per test, so each test gets empty PlayerPrefs and its own writer,
    /// which catches all output from here on.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    string[] Lines() => output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

    static SpriteRenderer Body(CharcterControl player) => player.ParentBody.GetComponent<SpriteRenderer>();

    static Renderer Background() => GameObject.Find("Background").GetComponent<Renderer>();

    /// <summary>
    /// The chosen material must be the one at the saved Background index; a rebuild makes new
    /// Material objects, so the retries compare names, not references.
    /// </summary>
    static void RetriesKeep(Material chosen)
    {
        Assert.Same(Background().GetComponent<BackgroundTex>().materialsBG[PlayerPrefs.GetInt("Background", -1)], chosen);
        for (int retry = 0; retry < 5; retry++)
        {
            Scenes.Game();
            Assert.Equal(chosen.name, Background().material.name);
        }
    }

    [Fact]
    public void ANewLevelOrAChangeGetsARandomBackgroundThatRetriesKeep()
    {
        PlayerPrefs.SetInt("Level", 3);
        Scenes.Game();
        // With Level 3 saved, the first load is expected to record 3 as the level the background
        // was picked for.
        Assert.Equal(3, PlayerPrefs.GetInt("BGLevel", 0));
        RetriesKeep(Background().material);

        PlayerPrefs.DeleteAll();
        // After DeleteAll, ChangeBackground is expected to store BGLevel 0 and a pick that the
        // retries keep as well.
        Background().GetComponent<BackgroundTex>().ChangeBackground();
        Assert.Equal(0, PlayerPrefs.GetInt("BGLevel", -1));
        RetriesKeep(Background().material);
    }

    [Fact]
    public void APressGrabsTheRockUnderTheActiveHandAndHandsOver()
    {
        CharcterControl player = Scenes.Game();
        Scenes.Frame(KeyCode.None);
        Assert.Equal(0, player.ScoreCount);

        Scenes.Frame(KeyCode.Space);
        // The body is reparented under a rock's ball, so the rock is two parents up.
        Transform rock = player.ParentBody.transform.parent.parent;
        Assert.Equal("Rock0", rock.gameObject.name);
        Assert.True(rock.Find("crack").gameObject.activeSelf);
        Assert.True(player.RightHandP.activeSelf && !player.LeftHandP.activeSelf && !player.Rhand);
        Assert.Same(player.spriteChar[1], Body(player).sprite);
        Assert.Equal(1, player.ScoreCount);
        // Each grab adds 100 / TotalRocksSpawn to the bar, for example 25 when TotalRocksSpawn is
        // 4.
        Assert.Equal(100 / CharcterControl.TotalRocksSpawn, player.LevelBar.value, 3);

        // Mouse0 counts as a press too; the left hand now reaches Rock1 at x -1, and the hands
        // swap roles.
        Scenes.Frame(KeyCode.Mouse0);
        Assert.Equal("Rock1", player.ParentBody.transform.parent.parent.gameObject.name);
        Assert.True(player.LeftHandP.activeSelf && !player.RightHandP.activeSelf && player.Rhand);
        Assert.Same(player.spriteChar[0], Body(player).sprite);
    }

    [Fact]
    public void ReachingTheTargetWinsAndEndsTheClimb()
    {
        CharcterControl player = Scenes.Game();
        int presses = 0;
        while (!player.isWin && presses < 10)
        {
            Scenes.Frame(KeyCode.Space);
            presses++;
        }
        Assert.True(player.isWin && player.GameWinMenu.activeSelf);
        // With RandomRock 4, TotalRocksSpawn is 3 and the third press wins.
        Assert.Equal(SpawnNumber.RandomRock - 1, presses);
        Assert.Equal(1, PlayerPrefs.GetInt("Level", 0));
        Assert.Equal("android: currentActivity.show_Inter_Ad()", Lines().Last());

        Transform held = player.ParentBody.transform.parent;
        // A press after the win must neither move the body nor raise Level again.
        Scenes.Frame(KeyCode.Space);
        Assert.Same(held, player.ParentBody.transform.parent);
        Assert.Equal(1, PlayerPrefs.GetInt("Level", 0));
    }

    [Fact]
    public void APressOverBareWallFallsAndEndsTheClimb()
    {
        CharcterControl player = Scenes.Game();
        // At x 20 the hand is past every rock box, which reach only from x -1.5 to 1.5, but it is
        // still over the wall.
        player.RightHand.transform.position = new Vector3(20, 0, 0);
        Scenes.Frame(KeyCode.Space);
        Assert.True(player.isDead && player.GameOverMenu.activeSelf);
        // The first printed line is skipped; the fall must print exactly these three lines after
        // it.
        Assert.Equal(new[] { "audio: stops", "audio: plays Die", "android: currentActivity.show_Inter_Ad()" }, Lines().Skip(1));

        player.RightHand.transform.position = new Vector3(1, 0, 0);
        // Once dead, a press over a rock grabs nothing and prints nothing, so there are still four
        // lines.
        Scenes.Frame(KeyCode.Space);
        Assert.Equal(0, player.ScoreCount);
        Assert.Equal(4, Lines().Length);
    }

    [Fact]
    public void TheChosenSkinDressesTheBodyAndItsPoses()
    {
        PlayerPrefs.SetInt("CurrentPlayer", 3);
        CharcterControl player = Scenes.Game();
        Assert.Equal("Body3", Body(player).sprite.name);
        // Skin 3 maps to Body3 and to Pose sprites 2 × 3 and 2 × 3 + 1.
        Assert.Equal(new[] { "Pose6", "Pose7" }, player.spriteChar.Select(sprite => sprite.name));
    }

    [Fact]
    public void TheShopSavesAnOwnedSkinAndShowsTheLockOtherwise()
    {
        PlayerPrefs.SetInt("Level", 7);
        ShopController shop = Scenes.CharacterSelect();
        Assert.Equal("关卡: 7", shop.UiText.text);
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(1, PlayerPrefs.GetInt("Player" + (i + 1), 0));
            Assert.Same(shop.buttonSkin[i], shop.CharButton[i].sprite);
        }

        shop.Activate(3);
        Assert.Same(shop.playerSkin[3], shop.CharSkin.sprite);
        Assert.False(shop.PopUpBuy.activeSelf);

        // Unowning Player2 makes Activate(1) open the locked pop-up instead of switching skins.
        PlayerPrefs.SetInt("Player2", 0);
        shop.Activate(1);
        Assert.True(shop.PopUpBuy.activeSelf);
        Assert.StartsWith("LOCKED", shop.PopUpText.text);

        shop.Activate(4);
        Assert.Same(shop.playerSkin[1], shop.CharSkin.sprite);
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentPlayer", 0));
    }

    [Fact]
    public void RewardSkinButtonsShowOnlyWhenVideoAppearIsOne()
    {
        try
        {
            // VideoAppear is static, so the finally block puts it back to 1 even when an assert
            // fails, leaving later tests unaffected.
            GlobalValue.VideoAppear = 0;
            Assert.False(Scenes.CharacterSelect().rewardSkin.activeSelf);
            CharcterControl hidden = Scenes.Game();
            Assert.False(hidden.rewardSkin01.activeSelf || hidden.rewardSkin02.activeSelf);
        }
        finally
        {
            GlobalValue.VideoAppear = 1;
        }
        Assert.True(Scenes.CharacterSelect().rewardSkin.activeSelf);
        CharcterControl shown = Scenes.Game();
        Assert.True(shown.rewardSkin01.activeSelf && shown.rewardSkin02.activeSelf);
    }

    [Fact]
    public void TheMenuShowsTheCurrentAndNextLevel()
    {
        PlayerPrefs.SetInt("Level", 4);
        MainMenuController menu = Scenes.Main();
        Assert.Equal("4", menu.levelText.text);
        Assert.Equal("5", menu.nextLevel.text);
    }

    [Fact]
    public void MenuButtonsLoadScenesOpenUrlsAndQuit()
    {
        MainMenuController menu = Scenes.Main();
        menu.RateUs();
        menu.MoreGames();
        menu.StartGame("Game");
        menu.NextLevel();
        menu.OnBackJMenu();
        menu.OnBackBtnClick();
        menu.Quit();
        // Each button leaves one line, in call order, and the scene loads show which scene each
        // button opens.
        Assert.Equal(new[] { "url: opens " + menu.RateUsUrl, "url: opens " + menu.MoreGameUrl, "scene: loads Game",
            "scene: loads Character Select", "scene: loads JMenu", "scene: loads Main", "app: quits" }, Lines());
    }

    [Fact]
    public void RewardSkinAsksTheActivityForARewardedVideo()
    {
        Scenes.Main().RewardSkin();
        Assert.Equal(new[] { "android: currentActivity.show_Video_Ad(1, 2)" }, Lines());
    }

    [Fact]
    public void ShareSendsTheShareTextThroughTheCurrentActivity()
    {
        MainMenuController menu = Scenes.Main();
        menu.ShareGame();
        // Call<T> hands back the intent itself, so the setType and putExtra calls print under the
        // intent's class name.
        Assert.Equal(new[] { "android: new android.content.Intent(android.intent.action.SEND)", "android: android.content.Intent.setType(text/plain)",
            "android: android.content.Intent.putExtra(android.intent.extra.TEXT, " + menu.ShareText + ")",
            "android: currentActivity.startActivity(android.content.Intent)" }, Lines());
    }

    [Fact]
    public void EachLevelActivatesBetweenMinAndMaxRocks()
    {
        Scenes.Game();
        Assert.Equal(SpawnNumber.RandomRock - 1, CharcterControl.TotalRocksSpawn);

        SpawnNumber rocks = GameObject.Find("Rocks").GetComponent<SpawnNumber>();
        HashSet<int> seen = new HashSet<int>();
        for (int level = 0; level < 60; level++)
        {
            // Resending Awake re-rolls the count on the same five rocks, as a new level would.
            rocks.gameObject.SendMessage("Awake");
            int active = Enumerable.Range(0, rocks.transform.childCount).Count(i => rocks.transform.GetChild(i).gameObject.activeSelf);
            Assert.Equal(SpawnNumber.RandomRock, active);
            seen.Add(active);
        }
        // With min 3 and max 5, each of 3, 4 and 5 must appear; the chance that one of them misses
        // all 60 rolls is about 3 × (2/3)^60, near 8e-11.
        Assert.Equal(Enumerable.Range(rocks.minRock, rocks.maxRock - rocks.minRock + 1), seen.OrderBy(n => n));
    }
}
