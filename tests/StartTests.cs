/*
 * Plays Level1 to completion with Game.Play, then checks that level 2 is unlocked, the earning is
 * added to TotalEarning and Level2 is loaded.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartPlaysLevelOneToTheResultScreenAndTheNextLevel()
    {
        Game.Play("Level1");
        Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(150, PlayerPrefs.GetInt("Earning"));
        Assert.Equal(150, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal("Level2", Engine.scene);
    }
}
