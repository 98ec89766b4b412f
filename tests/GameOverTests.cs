/*
 * Opens the Game Over scene with the results that a level leaves in PlayerPrefs, then checks what
 * the GameOver script shows, stores and loads. It covers one panel for each result, unlocking and
 * payout, no Next button on level 20, when the rate prompt appears and how its answers work, and
 * the ad wait before a load. Result writes the three keys the scene reads and then opens the
 * scene, so any other key a test needs (Earning, Time, TotalEarning, Rate, Purchasing) must be set
 * before calling it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameOverTests : GameTest
{
    static void Result(string result, int level, int unlocked)
    {
        PlayerPrefs.SetString("GameOver", result);
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("UnlockedLevel", unlocked);
        // Game.Open runs one frame, so the script's Awake and Start have already acted by the time
        // Result returns.
        Game.Open("Game Over");
    }

    [Fact]
    public void CompletingTheHighestLevelUnlocksTheNextAndPaysOut()
    {
        PlayerPrefs.SetInt("Earning", 150);
        PlayerPrefs.SetInt("Time", 155);
        PlayerPrefs.SetInt("TotalEarning", 300);
        // Level 1 is also the highest unlocked level, so completing it unlocks level 2 and adds
        // the earning: 300 + 150 = 450. The texts are expected to begin with a space.
        Result("LevelComplete", 1, 1);
        var gameOver = Game.gameOver;
        Assert.True(gameOver.levelComplete.activeSelf);
        Assert.True(gameOver.nextButton.activeSelf);
        Assert.False(gameOver.rateNowPanel.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(450, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal(" 155 Sec", gameOver.timeTxt.text);
        Assert.Equal(" $ 150", gameOver.totalEarningTxt.text);
        Assert.Contains("LevelComplete = 1", log.ToString());
    }

    [Theory]
    [InlineData("TimeUp")]
    [InlineData("Crash")]
    [InlineData("LevelSkipped")]
    public void EachResultShowsItsOwnPanelAndLogsIt(string result)
    {
        Result(result, 4, 4);
        var g = Game.gameOver;
        var shown = new[] { g.levelComplete, g.timeUp, g.crash, g.levelSkippedpanel }.Where(p => p.activeSelf);
        Assert.Equal(result, Assert.Single(shown).name);
        Assert.Contains(result + " = 4", log.ToString());
    }

    [Fact]
    public void ReplayingAnOldLevelUnlocksNothingWhileASkipAlwaysUnlocksOne()
    {
        // Level 1 is below the unlocked 3, so a completion leaves 3, while a skip of the same
        // level still raises it to 4.
        Result("LevelComplete", 1, 3);
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));
        Result("LevelSkipped", 1, 3);
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal("You have skiped level# 1", Game.gameOver.levelskiptext.text);
    }

    [Fact]
    public void LastLevelHasNoNextButton()
    {
        Result("LevelComplete", 20, 20);
        Assert.True(Game.gameOver.levelComplete.activeSelf);
        Assert.False(Game.gameOver.nextButton.activeSelf);
    }

    [Fact]
    public void RatePromptFollowsEveryThirdLevelAndTheLastUntilRated()
    {
        // Where is lazy, so each Result call runs only while Assert.Equal walks the sequence, once
        // per level. The prompt is expected after levels divisible by 3 and after level 20.
        var prompted = Enumerable.Range(1, 20).Where(level =>
        {
            Result("LevelComplete", level, 20);
            return Game.gameOver.rateNowPanel.activeSelf;
        });
        Assert.Equal(new[] { 3, 6, 9, 12, 15, 18, 20 }, prompted);
        PlayerPrefs.SetInt("Rate", 1);
        Result("LevelComplete", 3, 20);
        Assert.False(Game.gameOver.rateNowPanel.activeSelf);
    }

    [Fact]
    public void NextAndRestartWaitForAnAdThenLoad()
    {
        Result("LevelComplete", 4, 5);
        Game.gameOver.RestartBtnFun();
        Assert.True(Game.gameOver.loading.activeSelf);
        // Restart shows the loading panel and loads about 2 s later, so 2.1 s is enough for the
        // load.
        Game.Run(2.1f);
        Assert.Equal("Level4", Engine.scene);

        Game.Open("Game Over");
        Game.gameOver.NextBtnFun();
        // At 1.9 s the scene and the stored level are still the old ones. After 0.2 s more, level
        // 5 is loaded and stored, and each of the two buttons is expected to have asked for one
        // ad.
        Game.Run(1.9f);
        Assert.Equal("Game Over", Engine.scene);
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));
        Game.Run(0.2f);
        Assert.Equal("Level5", Engine.scene);
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));
        Assert.Equal(2, log.ToString().Split("AdsHandler.LoadAd").Length - 1);
    }

    [Fact]
    public void PurchasedLoadsAtOnceWithNoAdAndHomeLoadsMainMenu()
    {
        // With Purchasing set to 1 each button requests its scene at once. No frame is run, so
        // Engine.requested is read before any load happens.
        PlayerPrefs.SetInt("Purchasing", 1);
        Result("LevelComplete", 4, 5);
        Game.gameOver.RestartBtnFun();
        Assert.Equal("Level4", Engine.requested);
        Game.gameOver.NextBtnFun();
        Assert.Equal("Level5", Engine.requested);
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));
        Game.gameOver.HomeBtnFun();
        Assert.Equal("MainMenu", Engine.requested);
        Assert.DoesNotContain("LoadAd", log.ToString());
    }

    [Fact]
    public void RatePromptAnswers()
    {
        Result("LevelComplete", 3, 3);
        var gameOver = Game.gameOver;
        gameOver.AreYouEnjoying_Yes();
        Assert.True(gameOver.rateNow.activeSelf);
        Assert.False(gameOver.areYouEnjoying.activeSelf);
        gameOver.RateNow_No();
        Assert.False(gameOver.rateNowPanel.activeSelf);
        // Declining leaves Rate at 0, so the prompt can return. RateNow_Yes sets it to 1 and opens
        // the store page.
        Assert.Equal(0, PlayerPrefs.GetInt("Rate"));

        gameOver.rateNowPanel.SetActive(true);
        gameOver.AreYouEnjoying_No();
        Assert.False(gameOver.rateNowPanel.activeSelf);

        gameOver.rateNowPanel.SetActive(true);
        gameOver.RateNow_Yes();
        Assert.False(gameOver.rateNowPanel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Rate"));
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", log.ToString());
    }
}
