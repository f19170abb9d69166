/*
 * Checks the main menu, scene 0, and the level select, scene 1. Objects carrying Forever are
 * counted across loads, showing that one music object survives moving between the menus and none
 * remains once a level starts. Escape, the exit dialog and the store links are tested on the main
 * menu, and unlocking from the OpenLevels pref is tested on the level select.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    static int MusicCount() { return Player.objects.Count(o => o.GetComponent<Forever>() != null); }

    [Fact]
    public void PlayAndBackMoveThroughTheBuildOrderKeepingTheMusicOnceUntilALevel()
    {
        Scene(0, "click click_Play", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1, MusicCount());

        Run("key Escape");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1, MusicCount());

        // The press at 100,300 is on level 1 and loads scene 2, so a level's scene is its number
        // plus one.
        Run("click click_Play", "down 100 300", "wait 0.1");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(0, MusicCount());
    }

    [Fact]
    public void EscapeOpensTheExitDialogNoClosesItYesQuitsAndLinksOpen()
    {
        Scene(0, "key Escape");
        Assert.True(Get<Animation>("ExitDialog").IsPlaying("exitDia"));
        Assert.False(Find("Play").activeSelf);

        Run("click click_ExitNo");
        Assert.True(Get<Animation>("ExitDialog").IsPlaying("exitDiaReturn"));
        Assert.True(Find("Play").activeSelf);

        Run("click click_Feedback");
        Assert.StartsWith("market://details", Application.openedURL);
        Run("click click_More");
        Assert.StartsWith("market://search", Application.openedURL);
        Assert.False(Application.quit);
        Run("click click_ExitYes");
        Assert.True(Application.quit);
    }

    [Fact]
    public void LevelSelectOpensTheStoredLevelsAndLoadsThePressedOne()
    {
        // With OpenLevels at 3, levels 1 to 3 have their colliders enabled, and levels 4 to 10
        // have their UISprite shown instead.
        Scene(1, "pref OpenLevels 3", "wait 0.1");
        for (int level = 1; level <= 10; level++)
        {
            Assert.Equal(level <= 3, Get<BoxCollider>("Level" + level).enabled);
            Assert.Equal(level > 3, Get<UISprite>("Level" + level).enabled);
        }

        // The press at 400,300 is on level 3 and loads scene 4.
        Run("down 400 300", "up");
        Assert.Equal(4, Application.loadedLevel);
    }

    [Fact]
    public void LevelSelectIgnoresALockedLevelAndBackButOpensTheFirstWithNothingStored()
    {
        // With no OpenLevels stored, only Level1 is enabled, and the presses at 250,300 and 50,50
        // leave the scene at 1.
        Scene(1, "down 250 300", "up", "down 50 50", "up", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Get<BoxCollider>("Level1").enabled);
    }
}
