/*
 * Drives the in-level HUD through Game.Open, Game.Run and direct field writes, then checks the
 * PlayerPrefs keys it writes (GameOver, Earning, Time), the scene it moves to, and how its
 * countdown behaves under pause, resume and restart.
 */
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
    [Fact]
    public void CountsDownAndCompletesTheLevelWithItsEarning()
    {
        PlayerPrefs.SetInt("Settings", 2);
        PlayerPrefs.SetInt("Level", 1);
        Game.Open("Level1");
        var hud = Game.hud;
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.True(hud.skipbtn.activeSelf);
        Game.Run(10);
        Assert.Equal("01:90", hud.timeText.text);

        // With 150 seconds left, one frame sets earning to 150.
        hud.mytime = 150;
        Game.Run(Game.frame);
        Assert.Equal(150, hud.earning);
        // Reaching the end position stores LevelComplete, the earning and a Time of 149, then
        // moves to Game Over.
        hud.endPosition = true;
        Game.Run(Game.frame);
        Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
        Assert.Equal(150, PlayerPrefs.GetInt("Earning"));
        Assert.Equal(149, PlayerPrefs.GetInt("Time"));
        Assert.Equal("Game Over", Engine.scene);
    }

    [Fact]
    public void LastLevelHasNoSkipButtonAndItsOwnTime()
    {
        PlayerPrefs.SetInt("Level", 20);
        Game.Open("Level20");
        Assert.False(Game.hud.skipbtn.activeSelf);
        Assert.Equal(340, Game.hud.totalTime);
    }

    [Fact]
    public void EarningBandsMeetAtTheirEdges()
    {
        PlayerPrefs.SetInt("Level", 1);
        Game.Open("Level1");
        // Zero deltaTime holds the countdown still, so each pair checks a band edge exactly: 190
        // seconds left earns 0, 180 earns 150, 100 earns 120 and 60 earns 90.
        Time.deltaTime = 0;
        foreach (var (left, earning) in new[] { (190f, 0), (180f, 150), (100f, 120), (60f, 90) })
        {
            Game.hud.mytime = left;
            Game.hud.gameCalculation();
            Assert.Equal(earning, Game.hud.earning);
        }
    }

    [Fact]
    public void TimeUpIsReportedBeforeCrash()
    {
        // Setting gameOver while time is still left is reported as Crash.
        Game.Open("Level1");
        Game.hud.gameOver = true;
        Game.Run(Game.frame);
        Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));

        Game.Open("Level1");
        // A nearly spent countdown runs out within one frame and is reported as TimeUp, with no
        // earning.
        Game.hud.mytime = 0.01f;
        Game.Run(Game.frame);
        Assert.Equal("TimeUp", PlayerPrefs.GetString("GameOver"));
        Assert.True(Game.hud.gameOver);
        Assert.Equal(0, PlayerPrefs.GetInt("Earning"));
        Assert.Equal("Game Over", Engine.scene);
    }

    [Fact]
    public void ResumeLetsThePausedCountdownGoOn()
    {
        Game.Open("Level1");
        var hud = Game.hud;
        hud.pauseFunction();
        Assert.True(hud.pauseMenu.activeSelf);
        // While paused, one second of running leaves mytime unchanged; after resume, the same
        // second takes about one second off it.
        var left = hud.mytime;
        Game.Run(1);
        Assert.Equal(left, hud.mytime);

        hud.ResumeFun();
        Assert.False(hud.pauseMenu.activeSelf);
        Game.Run(1);
        Assert.InRange(hud.mytime, left - 1.01f, left - 0.99f);
    }

    [Fact]
    public void RestartWaitsForAnAdUnlessPurchased()
    {
        PlayerPrefs.SetInt("Level", 3);
        Game.Open("Level3");
        var hud = Game.hud;
        hud.RestartFun();
        Assert.True(hud.loading.activeSelf);
        // The reload waits about two seconds: at 1.9 s the HUD is unchanged, and by 2.1 s a fresh
        // Level3 HUD exists and an ad load was logged.
        Game.Run(1.9f);
        Assert.Same(hud, Game.hud);
        Game.Run(0.2f);
        Assert.NotSame(hud, Game.hud);
        Assert.Equal("Level3", Engine.scene);
        Assert.Contains("AdsHandler.LoadAd", log.ToString());

        // With Purchasing set to 1, the reload is requested at once and no ad is loaded.
        PlayerPrefs.SetInt("Purchasing", 1);
        log.GetStringBuilder().Clear();
        Game.hud.RestartFun();
        Assert.Equal("Level3", Engine.requested);
        Game.Run(Game.frame);
        Assert.DoesNotContain("LoadAd", log.ToString());
    }

    [Fact]
    public void MenuLoadsMainMenuAndSkipSendsLevelSkipped()
    {
        Game.Open("Level1");
        Game.hud.MenuFun();
        Assert.Equal("MainMenu", Engine.requested);
        PlayerPrefs.SetInt("Earning", 150);
        PlayerPrefs.SetInt("Time", 149);
        Game.hud.LevelSkip();
        Assert.Contains("AdsHandler.ShowRewardedAd", log.ToString());
        Assert.Equal("LevelSkipped", PlayerPrefs.GetString("GameOver"));
        Assert.Equal(0, PlayerPrefs.GetInt("Earning"));
        Assert.Equal(0, PlayerPrefs.GetInt("Time"));
        Assert.Equal("Game Over", Engine.requested);
    }
}
