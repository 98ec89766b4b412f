/*
 * Checks the level selection screen: a first run stores UnlockedLevel 1, buttons above the
 * unlocked level show their lock child, and LoadLevel stores the level number and requests its
 * scene only when that level is unlocked.
 */
using UnityEngine;
using Xunit;

public class LevelSelectionTests : GameTest
{
    /// <summary>
    /// A level's button counts as locked when its first child object is active; levels are numbered
    /// from 1, while buttons are indexed from 0.
    /// </summary>
    static bool Locked(int level) => Game.levelSelection.levelButton[level - 1].transform.GetChild(0).gameObject.activeSelf;

    [Fact]
    public void FirstRunUnlocksLevelOneWhichLoads()
    {
        Game.Open("LevelSelection");
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.False(Locked(1));
        Assert.True(Locked(2));
        Game.levelSelection.BackButton();
        Assert.Equal("MainMenu", Engine.requested);
        Game.levelSelection.LoadLevel("Level1");
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal("Level1", Engine.requested);
    }

    [Fact]
    public void TwoDigitLevelLoadsWhenUnlockedAndALockedOneIsIgnored()
    {
        PlayerPrefs.SetInt("UnlockedLevel", 12);
        Game.Open("LevelSelection");
        Assert.False(Locked(12));
        Assert.True(Locked(13));
        Game.levelSelection.LoadLevel("Level13");
        Assert.Null(Engine.requested);
        Game.levelSelection.LoadLevel("Level12");
        Assert.Equal(12, PlayerPrefs.GetInt("Level"));
        Assert.Equal("Level12", Engine.requested);
    }
}
