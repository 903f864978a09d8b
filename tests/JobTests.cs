/*
 * Drives the game scripts through Host with the same text commands the console takes, then checks
 * scene objects, PlayerPrefs, sound-manager volumes and printed lines. xUnit builds a new JobTests
 * for each test, so the constructor clears PlayerPrefs, resets timeScale, captures console output
 * and loads the main menu every time. PlayerPrefs, Engine and SoundManager are static and shared,
 * which is why the assembly attribute turns off parallel runs. Count covers everything printed
 * since the constructor, including the first menu load.
 */
using System;
using System.IO;
using System.Linq;
using DigitalRuby.SoundManagerNamespace;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the host and types its commands.
public class JobTests
{
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // Cleared before Host.Start so the menu's Start reads no saved values from an earlier
        // test.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        // Redirected before Start so lines printed by the first load are counted too.
        Console.SetOut(output);
        Host.Start();
    }

    static void Run(params string[] lines)
    {
        Array.ForEach(lines, Host.Run);
    }

    static T Find<T>(string name) where T : UnityEngine.Object
    {
        // Load clears Engine.Objects, so only the current scene is searched, and First throws when
        // no object of that type has the name.
        return Engine.Objects.OfType<T>().First(o => o.name == name);
    }

    static bool Shown(string name)
    {
        return Find<GameObject>(name).activeSelf;
    }

    static (string, float, float, float) Sound()
    {
        // Gives the sound button's sprite name, both sound-manager volumes and the Menu music
        // source's volume.
        return (Find<Image>("BTN_SOUND").sprite.name, SoundManager.SoundVolume, SoundManager.MusicVolume, Find<AudioSource>("Menu").volume);
    }

    int Count(string printed)
    {
        // Split leaves one more piece than there are matches: "a x a" split on "a" gives three
        // pieces, so 2.
        return output.ToString().Split(printed).Length - 1;
    }

    [Fact]
    public void MainMenuOpens()
    {
        Assert.Equal("1000", Find<Text>("TotalCoins").text);
        Assert.Equal((true, false, false), (Find<AudioSource>("Menu").isPlaying, Find<AudioSource>("Ingame").isPlaying, Find<AudioSource>("Reverse").isPlaying));
        Assert.Equal(("SoundOn", 1f, 1f, 1f), Sound());
        PlayerPrefs.SetInt("TotalCoins", 7);
        PlayerPrefs.SetInt("MusicOnCount", 3);
        // A reload makes the menu read the saved values, and the asserts below show MusicOnCount 3
        // becoming 1 with sound off.
        Run("load MainMenu");
        Assert.Equal("7", Find<Text>("TotalCoins").text);
        Assert.Equal(1, PlayerPrefs.GetInt("MusicOnCount"));
        Assert.Equal(("SoundOff", 0f, 0f, 0f), Sound());
    }

    [Fact]
    public void SoundOnOff()
    {
        Run("click SoundOnOff");
        Assert.Equal(1, PlayerPrefs.GetInt("MusicOnCount"));
        Assert.Equal(("SoundOff", 0f, 0f, 0f), Sound());
        Run("click SoundOnOff");
        Assert.Equal(0, PlayerPrefs.GetInt("MusicOnCount"));
        Assert.Equal(("SoundOn", 1f, 1f, 1f), Sound());
    }

    [Fact]
    public void Settings()
    {
        Run("click OnSettingClick");
        Assert.Equal((false, true), (MainMenuHandler.Instance.Menu.activeSelf, MainMenuHandler.Instance.Setting.activeSelf));
        Run("click OnSettingClose");
        Assert.Equal((true, false), (MainMenuHandler.Instance.Menu.activeSelf, MainMenuHandler.Instance.Setting.activeSelf));
    }

    [Fact]
    public void MenuButtons()
    {
        // StartGame and Store leave for scenes that Build does not make, so the menu is loaded
        // again before the next click.
        Run("click MoreGames", "click RateUs", "click StartGame", "load MainMenu", "click Store", "load MainMenu");
        Assert.Equal(1, Count("Open https://play.google.com/store/apps/dev?id="));
        Assert.Equal(1, Count("Open https://play.google.com/store/apps/details?id="));
        Assert.Equal(1, Count("Load scene CarSelection"));
        Assert.Equal(1, Count("Load scene Store"));
        PlayerPrefs.SetInt("TotalCoins", 42);
        Run("click UpdateCoins");
        Assert.Equal("42", Find<Text>("TotalCoins").text);
    }

    [Fact]
    public void RatingPromptShowsAtOneTwoAndFive()
    {
        Assert.False(Shown("RateUsPanel"));
        foreach (int count in new[] { 1, 2, 3, 5, 50 })
        {
            PlayerPrefs.SetInt("RateUs", count);
            Run("load MainMenu");
            // Counts 3 and 50 leave the panel hidden, and the stars start hidden whenever it does
            // open.
            Assert.Equal(count != 3 && count != 50, Shown("RateUsPanel"));
            Assert.False(Shown("Star1") || Shown("Star5"));
        }
    }

    [Fact]
    public void Ratings()
    {
        string[] ratings = { "RateOneStar", "RateTwoStars", "RateThreeStars", "RateFourStars" };
        for (int stars = 1; stars <= 4; stars++)
        {
            PlayerPrefs.SetInt("RateUs", 1);
            Run("load MainMenu", "click " + ratings[stars - 1]);
            Assert.Equal(stars, Enumerable.Range(1, 5).Count(star => Shown("Star" + star)));
            Assert.True(Shown("ThanksText") && !Shown("Star" + (stars + 1)));
            Assert.Equal(50, PlayerPrefs.GetInt("RateUs"));
            // After 19 frames the panel is still up, and one more frame, making 2 seconds, closes
            // it.
            Run("wait 1.9");
            Assert.True(Shown("RateUsPanel"));
            Run("wait 0.1");
            Assert.False(Shown("RateUsPanel"));
        }
        PlayerPrefs.SetInt("RateUs", 2);
        // Five stars closes the panel at 1.5 seconds, and the store page opens only at that point.
        Run("load MainMenu", "click RateFiveStars", "wait 1.4");
        Assert.True(Shown("Star5") && Shown("RateUsPanel") && Count("details?id=") == 0);
        Run("wait 0.1");
        Assert.False(Shown("RateUsPanel"));
        Assert.Equal(1, Count("details?id="));
        PlayerPrefs.SetInt("RateUs", 2);
        Run("load MainMenu", "click BackButton");
        Assert.False(Shown("RateUsPanel"));
        Assert.Equal(2, PlayerPrefs.GetInt("RateUs"));
    }

    [Fact]
    public void LevelOpensOnMission()
    {
        Run("load Level");
        Assert.Equal(1, Count("Banner ad shown"));
        // One digit per panel in this order, so "10000" means only the mission panel is shown.
        Assert.Equal("10000", string.Concat(new[] { "MissionPanel", "LevelCompletedPanel", "LevelFailPanel", "InGameUI", "ControlPanel" }.Select(panel => Shown(panel) ? 1 : 0)));
        PlayerPrefs.SetInt("RemoveAds", 1);
        // With RemoveAds set, this load shows no banner and the count stays at the 1 from the
        // first load.
        Run("load Level");
        Assert.Equal(1, Count("Banner ad shown"));
    }

    [Fact]
    public void StartTimer()
    {
        Run("load Level", "click StartTimer", "wait 2.5");
        Assert.True(!Shown("MissionPanel") && Shown("InGameUI") && Shown("ControlPanel"));
        Assert.Equal("0:17", Find<Text>("TimerText").text);
    }

    [Fact]
    public void TimeRunningOutFailsOnce()
    {
        Run("load Level", "click StartTimer", "wait 19.9");
        Assert.False(Shown("LevelFailPanel"));
        Run("wait 2");
        // With timeScale 0 each frame adds nothing to the clock, so the panel stays up and the
        // banner-hidden and video lines appear once.
        Assert.True(Time.timeScale == 0 && Shown("LevelFailPanel"));
        Assert.Equal((1, 1), (Count("Banner ad hidden"), Count("Ad video shown")));
    }

    [Fact]
    public void LevelCompleted()
    {
        Run("load Level", "click LevelCompleted");
        Assert.True(Shown("LevelCompletedPanel"));
        // Completing a level raises RateUs from 0 to 1, and the second click shows that 50 is left
        // as it is.
        Assert.Equal((1, 1, 1), (Count("Banner ad hidden"), Count("Ad video shown"), PlayerPrefs.GetInt("RateUs")));
        PlayerPrefs.SetInt("RateUs", 50);
        Run("click LevelCompleted");
        Assert.Equal(50, PlayerPrefs.GetInt("RateUs"));
    }

    [Fact]
    public void CompletedLevelDoesNotFailLater()
    {
        Run("load Level", "click StartTimer", "click LevelCompleted", "wait 21");
        Assert.False(Shown("LevelFailPanel"));
    }

    [Fact]
    public void Restarts()
    {
        Run("load Level", "click LevelFailed", "click RestartGamewithTimeScale");
        Assert.Equal(1, Time.timeScale);
        Run("click LevelFailed", "click WatchVideoRestart");
        Assert.True(Time.timeScale == 1 && Shown("InGameUI") && !Shown("LevelFailPanel"));
    }

    [Fact]
    public void SkipLevel()
    {
        Run("load Level", "click SkipLevel");
        // Advertisement.Show reports every video as finished here, so the WatchToSkip reward
        // completes the level.
        Assert.True(Count("Ad rewardedVideo shown") == 1 && Shown("LevelCompletedPanel"));
    }

    [Fact]
    public void LeavingTheLevel()
    {
        Run("load Level", "click MoreGames", "click LevelSelection", "load Level", "click MainMenu");
        Assert.Equal((1, 4), (Count("Open https://play.google.com/store/apps/dev?id="), Count("Banner ad shown")));
        // The MainMenu count of 2 is the constructor's load plus the MainMenu click.
        Assert.Equal((1, 2), (Count("Load scene CarSelection"), Count("Load scene MainMenu")));
    }

    [Fact]
    public void LeavingAFailedLevelSetsTimeGoing()
    {
        Run("load Level", "click LevelFailed", "click LevelSelection");
        Assert.Equal(1, Time.timeScale);
        PlayerPrefs.SetInt("RateUs", 1);
        Run("load Level", "click LevelFailed", "click MainMenu", "click RateFiveStars", "wait 1.5");
        // The panel can close only if the clock moves, so this passes only when leaving the failed
        // level set timeScale back above 0.
        Assert.False(Shown("RateUsPanel"));
    }
}
