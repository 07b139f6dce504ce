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
}
