/*
 * Checks three game classes without a full menu run: ExtRandom's odds and shuffle, PlayerManager's
 * coin counter under DataCR's doubler, and how PlayerManager.Life reaching zero ends a run once.
 * The first two build only the objects they need through Scene, while the life test boots the game
 * and starts a real run through the start button.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameClassesTests : EngineTest
{
    [Fact]
    public void ExtRandomChanceGivesOddsAAgainstBAndShuffleKeepsTheElements()
    {
        int hits = 0;
        // Chance(30, 70) should hit 30/100 of the time: 4000 tries give about 1200 hits, and the
        // range allows 200 either way.
        for (int i = 0; i < 4000; i++) if (ExtRandom<int>.Chance(30, 70)) hits++;
        Assert.InRange(hits, 1000, 1400);
        int[] shuffled = ExtRandom<int>.Shuffle(Enumerable.Range(0, 20).ToArray());
        // Sorting the shuffled array must give back 0..19, so no element was lost or duplicated.
        Assert.Equal(Enumerable.Range(0, 20), shuffled.OrderBy(x => x));
        Assert.NotEqual(Enumerable.Range(0, 20), shuffled);
    }

    [Fact]
    public void CoinCollectedCountsDoubleWhileTheDoublerIsOwnedAndStillResets()
    {
        PlayerManager pm = null;
        DataCR data = null;
        Scene(() =>
        {
            data = new GameObject("DataCR").AddComponent<DataCR>();
            pm = new GameObject("PlayerManager").AddComponent<PlayerManager>();
        });
        // Trace: 0 becomes 5 plainly; once the doubler is on, adding 5 to 5 stores 15, because
        // only the increase is doubled.
        pm.CoinCollected += 5;
        data.CoinDubler = true;
        pm.CoinCollected += 5;
        Assert.Equal(15, pm.CoinCollected);
        // Setting 0 is a drop, not an increase, so the doubler must not touch it.
        pm.CoinCollected = 0;
        Assert.Equal(0, pm.CoinCollected);
    }

    static int Count(string name)
    {
        int n = 0;
        // Counts only live transforms with exactly this name, so pooled or destroyed copies are
        // left out.
        foreach (Transform t in EngineLoop.Live<Transform>()) if (t.name == name) n++;
        return n;
    }

    [Fact]
    public void LifeDropHurtsAboveZeroAndEndsTheRunOnceAtZero()
    {
        Boot();
        DataCR.instance.Tutorial = true;
        Do("click btnStart", "wait 1.5");
        PlayerManager.instance.Life -= 1;
        Do("wait 0.1");
        Assert.False(Kulka.instance.Zabity);
        Assert.Contains(AudioManager.instance.Audio1, a => a.GetComponent<AudioSource>().clip?.name == "HurtArgh");
        PlayerManager.instance.Life = 0;
        Do("wait 0.5");
        Assert.True(Kulka.instance.Zabity);
        int buttons = Count("ReviveBtn(Clone)") + Count("ReviveBtnForAds(Clone)");
        Assert.True(buttons > 0);
        // Life going below zero must not end the run a second time, so the count of revive buttons
        // has to stay the same.
        PlayerManager.instance.Life -= 1;
        Do("wait 0.5");
        Assert.Equal(buttons, Count("ReviveBtn(Clone)") + Count("ReviveBtnForAds(Clone)"));
    }
}
