using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each thing the game does, then the rules they rest on, through the player's own
/// scenes and the stand-in's frame with fixed frame lengths. The engine's state is static, so the tests
/// stay in this one class, which xunit does not run in parallel.
/// </summary>
public class GameTests
{
    const float Frame = 0.125f;

    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Engine.BuildScene = Scenes.Build;
    }

    static string Scene => SceneManager.GetActiveScene().name;

    static void Start(string scene)
    {
        Engine.Load(scene);
        Engine.Frame(Frame);
    }

    static void Run(float seconds)
    {
        for (int i = 0; i < seconds / Frame; i++)
        {
            Engine.Frame(Frame);
        }
    }

    static void Click(string button) => Assert.True(Engine.Click(button));

    static string[] Buttons() => Engine.Objects.Where(o => o.activeSelf && o.GetComponent<Button>() != null).Select(o => o.name).ToArray();

    // The letter shown at PositionN, read from the sprite's index in SpriteStorage.Runes; null while hidden.
    static string Rune(int position)
    {
        Image image = GameObject.Find("Position" + position).GetComponent<Image>();
        Sprite[] runes = GameObject.Find("Sprites").GetComponent<SpriteStorage>().Runes;
        return image.color.a == 0 ? null : "ABCDE"[Array.IndexOf(runes, image.sprite)].ToString();
    }

    static string Other(string rune) => rune == "A" ? "B" : "A";

    // Starts endless mode and presses `right` runes right, each as it shows; returns the next rune shown.
    static string PlayEndless(int right)
    {
        Start("Endless");
        Run(0.875f);
        for (int k = 0; k < right; k++)
        {
            Click(Rune(k % 4 + 1));
            Run(1);
        }
        return Rune(right % 4 + 1);
    }

    static void Store(params int[] scores)
    {
        for (int i = 0; i < scores.Length; i++)
        {
            PlayerPrefs.SetInt("Score" + (i + 1), scores[i]);
        }
    }

    static int[] Scores() => Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetInt("Score" + i)).ToArray();

    [Fact]
    public void MenuButtonsLoadTheSceneSetOnThem()
    {
        Start("GameLoss");
        Click("MenuButton");
        Engine.Frame(Frame);
        Assert.Equal("GameStart", Scene);
        Click("BeginButton");
        Engine.Frame(Frame);
        Assert.Equal("Level1", Scene);
    }

    [Fact]
    public void FirstLaunchOffersOnlyBeginButton()
    {
        Start("GameStart");
        Assert.Equal(new[] { "BeginButton" }, Buttons());
    }

    [Fact]
    public void WinningUnlocksEndlessModeForLaterRuns()
    {
        Start("GameWin");
        Click("MenuButton");
        Run(0.25f);
        Assert.Equal(new[] { "NormalButton", "EndlessButton" }, Buttons());
    }

    [Fact]
    public void NormalLevelLoadsNextLevelAfterTheRunesInOrder()
    {
        Start("Level1");
        Run(0.875f);
        string[] runes = { Rune(1), Rune(2), Rune(3) };
        Assert.Null(Rune(4));
        foreach (string rune in runes)
        {
            Click(rune);
        }
        // A wrong press while the win fades out changes nothing.
        Click(Other(runes[2]));
        Run(0.625f);
        Assert.Equal("Level1", Scene);
        Engine.Frame(Frame);
        Assert.Equal("Level2", Scene);
    }

    [Fact]
    public void NormalRuneShowsOnTheFirstFrameAndHidesTimeAllotedLater()
    {
        Start("Level1");
        Assert.NotNull(Rune(1));
        Assert.Null(Rune(2));
        Run(1.75f);
        Assert.NotNull(Rune(1));
        Engine.Frame(Frame);
        Assert.Null(Rune(1));
    }

    [Fact]
    public void WrongPressInANormalLevelLoadsGameLoss()
    {
        Start("Level1");
        Click(Other(Rune(1)));
        Run(0.75f);
        Assert.Equal("GameLoss", Scene);
    }

    [Fact]
    public void EndlessWrongPressLoadsGameLossAndRecordsTheRightOnes()
    {
        Click(Other(PlayEndless(5)));
        Run(0.75f);
        Assert.Equal("GameLoss", Scene);
        Assert.Equal(5, PlayerPrefs.GetInt("Score1"));
    }

    [Fact]
    public void EndlessFirstRuneWaitsOneFullDelayAndTheFifthReusesPosition1()
    {
        Start("Endless");
        Run(0.75f);
        Assert.Null(Rune(1));
        Engine.Frame(Frame);
        Assert.NotNull(Rune(1));
        Run(4);
        Assert.NotNull(Rune(1));
    }

    [Fact]
    public void EndlessHundredthRightPressLoadsNextLevel()
    {
        string last = PlayEndless(99);
        Click(last);
        // A wrong press while the win fades out neither loses nor records the score twice.
        Click(Other(last));
        Run(0.75f);
        Assert.Equal("GameWin", Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("Score2"));
    }

    [Fact]
    public void HighScoreCarriesTheLowerOnesDownAndDropsTheFifth()
    {
        Store(9, 7, 5, 3, 1);
        Click(Other(PlayEndless(6)));
        Run(0.75f);
        Assert.Equal(new[] { 9, 7, 6, 5, 3 }, Scores());
    }

    [Fact]
    public void HighScoreTieDoesNotDisplace()
    {
        Store(9, 7, 5);
        Click(Other(PlayEndless(7)));
        Run(0.75f);
        Assert.Equal(new[] { 9, 7, 7, 5, 0 }, Scores());
    }

    [Fact]
    public void HighScoreScreenListsTheTopFive()
    {
        Store(12, 5);
        Start("GameStart");
        Assert.Equal("1: 12\n2: 5\n3: 0\n4: 0\n5: 0\n", GameObject.Find("Highscores").GetComponent<Text>().text);
    }
}
