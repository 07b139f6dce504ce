/*
 * Tests the start flow: boot, starting a run, steering, distance, chunk loading, death and the end
 * screen. Each test boots through Launcher, starts a run with StartRun where needed, and drives it
 * with touch, key and wait commands, reading state from Master, Kulka and DataCR singletons.
 * Calling Boot again checks that values were saved.
 */
using UnityEngine;
using Xunit;

/// <summary>The start's jobs: boot, start a run, steer, distance, chunks, death and the end screen.</summary>
public class StartTests : EngineTest
{
    static void StartRun()
    {
        // Setting Tutorial skips the tutorial; 1.5 s gives the run time to spawn the player.
        DataCR.instance.Tutorial = true;
        Do("click btnStart", "wait 1.5");
    }

    [Fact]
    public void BootShowsTheSavedCoinsAndLevel()
    {
        // The first Boot creates the data to edit and save; the second shows the saved values on
        // the labels.
        Boot();
        DataCR.instance.TotalCoin = 321;
        DataCR.instance.LevelExp = 4;
        DataCR.instance.SaveZmienne();
        Boot();
        Assert.Equal("321", PlayerManager.instance.TotalCoinLabel.text);
        Assert.Equal("4", PlayerManager.instance.LewelExpLabel.text);
    }

    [Fact]
    public void StartButtonSpawnsThePlayerAtTheWindowFollowedByTheCameraUnderTheLevelBanner()
    {
        Boot();
        // The window position is read before the run so the player's spawn can be compared against
        // it.
        Vector3 okno = Scenes.IntManager.Okno.position;
        StartRun();
        Assert.Equal(7, Scenes.IntManager.Podstrona);
        Assert.NotNull(Kulka.instance);
        Assert.Same(Kulka.instance.transform, Camera_T.instance.target);
        Assert.True(Kulka.instance.transform.position.x > okno.x);
        // The banner reads the level text from slot 5 followed by the starting level 1.
        Assert.Equal(ObiektyManager.instance.Teksty[5] + " 1", Master.instance.TabliceSkr.Napis1);
        Assert.True(Master.instance.TabliceSkr.PasekSkr.gameObject.activeInHierarchy);
    }

    [Fact]
    public void TouchDigsUnderTheGroundDrainingOxygenAndReleaseRises()
    {
        Boot();
        StartRun();
        // Holding the touch for 1.5 s takes the dragon underground, where oxygen falls.
        Do("touch", "wait 1.5");
        Kulka k = Kulka.instance;
        Assert.True(k.underGround);
        float tlen = k.Tlen;
        Do("wait 0.5");
        Assert.True(k.Tlen < tlen);
        Do("release");
        bool surfaced = false;
        // Up to 300 frames are allowed for the dragon to surface after release.
        for (int f = 0; f < 300 && !surfaced; f++) { EngineLoop.Frame(); surfaced = !k.underGround; }
        Assert.True(surfaced);
    }

    [Fact]
    public void DistanceCountsUpOnTheLabelWhileRunning()
    {
        Boot();
        StartRun();
        float d = Master.instance.Dystans;
        Do("wait 2");
        Assert.True(Master.instance.Dystans > d);
        Assert.Equal(((int)Master.instance.Dystans).ToString(), Master.instance.VelLabel.text);
    }

    [Fact]
    public void ChunksLoadAheadOfThePlayerAndTheOldestUnload()
    {
        Boot();
        StartRun();
        GameObject first = Master.instance.Tereny[0];
        int loaded = 0;
        // Up to 25 one-second waits until the first chunk is gone, recording the most chunks
        // loaded at once.
        for (int s = 0; s < 25 && first != null; s++) { Do("wait 1"); loaded = Mathf.Max(loaded, Master.instance.Tereny.Count); }
        // Compared with == so that UnityEngine.Object's equality reports the destroyed chunk as
        // null.
        Assert.True(first == null);
        Assert.True(loaded >= 3);
        Assert.True(Master.instance.PozKoniec.x > Kulka.instance.transform.position.x);
    }

    [Fact]
    public void DeathEndsTheRunAndTheEndScreenSavesTheCoinsForTheNextStart()
    {
        Boot();
        StartRun();
        PlayerManager.instance.CoinCollected = 40;
        Do("send PlayerManager Life 0");
        Assert.True(Kulka.instance.Zabity);
        // The end screen is page 6; up to 10 s are allowed to reach it.
        for (int s = 0; s < 10 && Scenes.IntManager.Podstrona != 6; s++) Do("wait 1");
        Assert.Equal(6, Scenes.IntManager.Podstrona);
        // The extra 3 s let the end screen add the 40 coins and save them.
        Do("wait 3");
        Assert.Equal(40, DataCR.instance.TotalCoin);
        Boot();
        Assert.Equal("40", PlayerManager.instance.TotalCoinLabel.text);
    }

    [Fact]
    public void TheBackKeyOnTheEndScreenReloadsTheMenuAndTheNextRunCountsDistance()
    {
        Boot();
        StartRun();
        Do("send PlayerManager Life 0");
        for (int s = 0; s < 10 && Scenes.IntManager.Podstrona != 6; s++) Do("wait 1");
        Assert.NotNull(Launcher.Find("CoinLabel"));
        Do("key Escape", "wait 0.5");
        Assert.Equal(0, Scenes.IntManager.Podstrona);
        // CoinLabel belongs to the end screen, so its absence shows the menu was reloaded.
        Assert.Null(Launcher.Find("CoinLabel"));
        StartRun();
        Do("wait 2");
        // Distance above 2 after 2 s shows the new run counts again instead of keeping a stopped
        // counter.
        Assert.True(Master.instance.Dystans > 2);
        Assert.Equal(((int)Master.instance.Dystans).ToString(), Master.instance.VelLabel.text);
    }
}
