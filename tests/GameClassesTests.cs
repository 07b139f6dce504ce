using System.Linq;
using UnityEngine;
using Xunit;

public class GameClassesTests : EngineTest
{
    [Fact]
    public void ExtRandomChanceGivesOddsAAgainstBAndShuffleKeepsTheElements()
    {
        int hits = 0;
        for (int i = 0; i < 4000; i++) if (ExtRandom<int>.Chance(30, 70)) hits++;
        Assert.InRange(hits, 1000, 1400);
        int[] shuffled = ExtRandom<int>.Shuffle(Enumerable.Range(0, 20).ToArray());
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
        pm.CoinCollected += 5;
        data.CoinDubler = true;
        pm.CoinCollected += 5;
        Assert.Equal(15, pm.CoinCollected);
        pm.CoinCollected = 0;
        Assert.Equal(0, pm.CoinCollected);
    }

    [Fact]
    public void JakiDystansSetupIsAboveFiftyFromLevelZeroAndGrows()
    {
        PlayerManager pm = null;
        Scene(() => pm = new GameObject("PlayerManager").AddComponent<PlayerManager>());
        Assert.True(pm.JakiDystansSetup(0) > 50);
        Assert.True(pm.JakiDystansSetup(1) > pm.JakiDystansSetup(0));
    }

    [Fact]
    public void FontSetupShowsItsTextAndFollowsAReload()
    {
        UILabel label = null;
        ObiektyManager om = null;
        Scene(() =>
        {
            om = new GameObject("ObiektyManager").AddComponent<ObiektyManager>();
            GameObject napis = new GameObject("Napis", typeof(UILabel));
            napis.AddComponent<FontSetup>().id = 9;
        });
        label = EngineLoop.Live<UILabel>().Single();
        Assert.Equal(om.Teksty[9], label.text);
        Assert.False(string.IsNullOrEmpty(label.text));
        om.Teksty[9] = "changed";
        label.gameObject.SetActive(false);
        label.gameObject.SetActive(true);
        Assert.Equal("changed", label.text);
    }

    static int Count(string name)
    {
        int n = 0;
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
        PlayerManager.instance.Life -= 1;
        Do("wait 0.5");
        Assert.Equal(buttons, Count("ReviveBtn(Clone)") + Count("ReviveBtnForAds(Clone)"));
    }

    [Fact]
    public void PageSevenStartsARunAndPageSixStartsTheEndCount()
    {
        Boot();
        DataCR.instance.Tutorial = true;
        Do("send IntManager Podstrona 7", "wait 0.5");
        Assert.True(Master.instance.GameOn);
        Assert.NotNull(Kulka.instance);
        Assert.True(Scenes.IntManager.ButtonPauza.gameObject.activeSelf);
        int ends = DataCR.instance.IleRazyEnd;
        Do("send IntManager Podstrona 6", "wait 0.5");
        Assert.Equal(ends + 1, DataCR.instance.IleRazyEnd);
        Assert.False(Scenes.IntManager.ButtonPauza.gameObject.activeSelf);
    }

    [Fact]
    public void TabliceInfoSetsTheBannerTextsBeforeItShows()
    {
        Boot();
        Master.instance.TabliceSkr.StworzTablice("Boss", "fight", true);
        Pasek pasek = Master.instance.TabliceSkr.PasekSkr;
        Assert.True(pasek.gameObject.activeSelf);
        Assert.Equal("Boss", pasek.Text1.text);
        Assert.Equal("fight", pasek.Text2.text);
    }

    [Fact]
    public void ZbieraczMonetMakesAMagnetForTenSecondsOnly()
    {
        Boot();
        DataCR.instance.Tutorial = true;
        Do("click btnStart", "wait 1");
        CircleCollider2D kolo = ZbieraczMonet.instance.GetComponent<CircleCollider2D>();
        float radius = kolo.radius;
        ZbieraczMonet.instance.Powieksz(150, 10);
        float start = Time.time;
        while (Time.time < start + 9.9f) EngineLoop.Frame();
        Assert.True(Master.instance.MamMagnez);
        Assert.Equal(150f, kolo.radius);
        while (Time.time < start + 10.1f) EngineLoop.Frame();
        Assert.False(Master.instance.MamMagnez);
        Assert.Equal(radius, kolo.radius);
    }
}
