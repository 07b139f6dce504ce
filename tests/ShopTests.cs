/*
 * Exercises the store, in-app purchases, ads, achievements and end-screen extras end to end. Each
 * test calls Start, then drives the game with Launcher text commands such as send, click, swipe
 * and wait, and asserts on labels, saved fields on DataCR and which objects Launcher.Find can
 * locate. Persistence is checked by calling Boot again and re-reading Data afterwards. Payments
 * are simulated with GoogleIAB.SetPaidForTest, and Printed captures console output so that toasts,
 * consume events and the review prompt can be matched.
 */
using System;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>The store, in-app purchases, ads, achievements and the end screen's extras.</summary>
public class ShopTests : EngineTest
{
    /// <summary>
    /// A property rather than a cached field, so every read resolves DataCR.instance again; after a
    /// second Boot the assertions see whichever instance is current.
    /// </summary>
    static DataCR Data { get { return DataCR.instance; } }

    /// <summary>Boots, lets the save load and billing start, and skips the tutorial.</summary>
    static void Start()
    {
        Boot();
        Do("wait 1");
        // Set after the wait so the loaded save cannot overwrite it.
        Data.Tutorial = true;
    }

    static string Printed(Action action)
    {
        // The previous writer is kept so it can be restored in the finally block even if the
        // action throws; otherwise later tests would keep writing into a discarded StringWriter.
        TextWriter was = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(was); }
        return output.ToString();
    }

    /// <summary>
    /// An object counts as active when Launcher.Find returns it; the tests rely on hidden buttons
    /// not being found.
    /// </summary>
    static bool Active(string name) { return Launcher.Find(name) != null; }

    // ---- 1. the store ----

    [Fact]
    public void BuyingAnUpgradeTakesItsPriceRaisesItsLevelSavesAndOffersTheNextLevel()
    {
        Start();
        Data.TotalCoin = 1000;
        // Page 1 is the store; Kategoria0 opens the upgrades category on its first card, the
        // armour.
        Do("send IntManager Podstrona 1", "click Kategoria0");
        Store store = Store.instance;
        Assert.Equal("Armour", store.Title.text);
        Assert.Equal("200", store.PriceLabel.text);

        Do("click btnBuy");
        // 1000 minus the 200 price leaves 800.
        Assert.Equal(800, Data.TotalCoin);
        Assert.Equal(1, Data.UgradeItems[0]);
        // The card is set up again: the next level's price and the after-upgrade description.
        Assert.Equal("500", store.PriceLabel.text);
        Assert.Equal("Thicker armour on your dragon's tail.", store.Opis.text);
        Do("click btnBuy");
        // The second level costs 500, so 800 - 500 = 300.
        Assert.Equal(300, Data.TotalCoin);
        Assert.Equal(2, Data.UgradeItems[0]);
        // 300 coins still buy the sword (250); the armour (1200) and the locked cards are out.
        Assert.Equal("1", store.DostepneWKat[0].text);

        Do("send IntManager Podstrona 0", "wait 0.3");
        // Leaving for page 0 and waiting 0.3 s lets the right-hand button slide to x = 400,
        // compared to one decimal place.
        Assert.Equal(400f, store.BtnR.localPosition.x, 1);

        // Booting again reloads the save, so these values prove the purchases were written out,
        // not merely held in memory.
        Boot();
        Do("wait 0.1");
        Assert.Equal(300, Data.TotalCoin);
        Assert.Equal(2, Data.UgradeItems[0]);
    }

    [Fact]
    public void ArrowsPageThroughTheCardsAndALockedCardShowsItsLevel()
    {
        Start();
        // BtnBack on the first card leaves the index at 0 rather than wrapping.
        Do("send IntManager Podstrona 1", "click Kategoria0", "click BtnBack");
        Strona page = Store.instance.StonySkr[0];
        Assert.Equal(0, page.idStr);
        Do("click BtnNext");
        Assert.Equal(1, page.idStr);
        Assert.Equal("Sword", Store.instance.Title.text);
        Assert.True(Active("btnBuy"));
        // The wait lets the card switch finish before the lock and its level label are checked.
        Do("click BtnNext", "wait 0.3");
        Assert.Equal("Coin magnet", Store.instance.Title.text);
        Assert.True(Active("Klodka"));
        Assert.False(Active("btnBuy"));
        Assert.Equal("Level 2", Store.instance.JakiLewelExpWymag.text);
        // The armour display belongs to the run, so it is absent in the store.
        Assert.False(Active("Pancerz"));
    }

    [Fact]
    public void ASwipeTurnsOnePageAndASecondSwipeWithoutTheFingerGoingUpTurnsNone()
    {
        Start();
        Do("send IntManager Podstrona 1", "click Kategoria0");
        Strona page = Store.instance.StonySkr[0];
        Do("swipe Left");
        Assert.Equal(1, page.idStr);
        Do("swipe Right");
        Assert.Equal(0, page.idStr);
        EasyTouch.RaiseSwipe(EasyTouch.SwipeType.Left);
        // Two raised swipes with no lift in between move only one card, so the index goes from 0
        // to 1 and stays there.
        EasyTouch.RaiseSwipe(EasyTouch.SwipeType.Left);
        Assert.Equal(1, page.idStr);
    }

    [Fact]
    public void TooFewCoinsOpenTheOutOfMoneyWindowAndBuyNothing()
    {
        Start();
        Data.TotalCoin = 150;
        // 150 coins is below the armour's 200, so nothing is deducted and the window opens
        // instead; the 0.2 s wait lets it be instantiated.
        Do("send IntManager Podstrona 1", "click Kategoria0", "click btnBuy", "wait 0.2");
        Assert.Equal(150, Data.TotalCoin);
        Assert.Equal(0, Data.UgradeItems[0]);
        Assert.Equal("WindowBrakKasy(Clone)", Master.instance.OknoSkr.OknoTemp.name);
        Assert.Equal("Not enough coins!", Master.instance.OknoSkr.OknoTemp.GetComponentsInChildren<UILabel>()[0].text);
    }

    [Fact]
    public void EquipWearsAnOwnedItemAndTakesTheOtherOff()
    {
        Start();
        // Items 0 and 1 are both owned and item 1 is worn, so equipping item 0 must swap them.
        Data.EquipItems[0] = true;
        Data.EquipItems[1] = true;
        Data.EquipItemsBool[1] = true;
        Do("send IntManager Podstrona 1", "click Kategoria1");
        Assert.Equal("Golden crown", Store.instance.Title.text);
        Assert.False(Active("btnBuy"));

        Do("click btn_Equip");
        Assert.True(Data.EquipItemsBool[0]);
        Assert.False(Data.EquipItemsBool[1]);
        // The equip button hides once the shown item is worn.
        Assert.False(Active("btn_Equip"));
        Assert.True(Active("Fistaszek1"));
    }

    [Fact]
    public void OutsideAndroidTheBankPageDropsItsFirstCardOnceHoweverOftenItIsOpened()
    {
        Start();
        Master.instance.Androidd = false;
        // Three BtnNext clicks reach index 3, the last of the four remaining cards.
        Do("send IntManager Podstrona 1", "click Kategoria2", "click BtnNext", "click BtnNext", "click BtnNext");
        Strona bank = Store.instance.StonySkr[2];
        Assert.Equal(4, bank.ItemsSkr.Count);
        Assert.Equal(3, bank.idStr);

        // Switching away and back reopens the bank page; the count staying at 4 and no engine
        // errors show the first card is not removed a second time.
        Do("click Kategoria0", "click Kategoria2", "wait 0.3");
        Assert.Equal(4, bank.ItemsSkr.Count);
        Assert.Equal("PaczkaMala", bank.ItemsSkr[0].name);
        Assert.True(Active("UsunReklamy"));
        Assert.Empty(EngineLoop.Errors);
    }

    // ---- 2. the upgrades in a run ----

    [Fact]
    public void UpgradesPutArmourOnTheTailSetTheSwordAndStartTheSpawners()
    {
        Start();
        // Armour level 3, sword level 2 and slot 5 at 6 are saved before the run so it starts with
        // them.
        Data.UgradeItems[0] = 3;
        Data.UgradeItems[1] = 2;
        Data.UgradeItems[5] = 6;
        Data.SaveZmienne();
        Do("click btnStart", "wait 0.5");

        // Level 3 armour gives five tail pieces, each built from the level 3 prefab.
        Assert.Equal(5, Pancerz.instance.ToCoMam.Count);
        Assert.All(Pancerz.instance.ToCoMam, t => Assert.Equal("PancerzS_3(Clone)", t.name));
        Assert.Equal(2, PlayerManager.instance.KtoryMiecz);
        Assert.Equal(8f, Kulka.instance.MocMiecza);

        // Pushing the run clock to 100 lets exactly one power-up appear during the next 0.6 s.
        Master.instance.TimeinGame = 100;
        Do("wait 0.6");
        // Slot 5 is the ice-bomb spawner (kind 1).
        Assert.Equal(1, Master.instance.PowerUpy.Single().Rodzaj);
    }

    [Fact]
    public void ABoughtTransformationCardBringsItsPowerUpWhichTurnsTheDragonInARun()
    {
        Start();
        Data.TotalCoin = 1000;
        // Level 6 unlocks the transformation card, which would otherwise show a lock instead of
        // btnBuy.
        Data.LevelExp = 6;
        Do("send IntManager Podstrona 1", "click Kategoria0");
        // Six clicks from card 0 reach card 6.
        for (int i = 0; i < 6; i++) Do("click BtnNext");
        Assert.Equal("Great dragon", Store.instance.Title.text);
        Do("click btnBuy");
        Assert.Equal(1, Data.UgradeItems[7]);
        // The card cost 800: 1000 - 800 = 200.
        Assert.Equal(200, Data.TotalCoin);

        // Slot 7's spawner sends kind 2 from the view's leading edge; the dragon catches it up.
        Do("send IntManager Podstrona 0", "click btnStart");
        // Up to 2400 frames, stopping as soon as the dragon has turned into kind 2.
        for (int f = 0; f < 60 * 40 && Kulka.instance.RodzajSmoka != 2; f++) EngineLoop.Frame();
        Assert.Equal(2, Kulka.instance.RodzajSmoka);
        // After the change Master still tracks the same instance as its player.
        Assert.Same(Kulka.instance, Master.instance.PlayerSkr);
        Assert.Empty(EngineLoop.Errors);
    }

    // ---- 3. in-app purchases ----

    [Fact]
    public void AnUnpaidPurchaseGrantsNothingAndAPaidCoinPackIsGrantedSavedAndConsumed()
    {
        Start();
        Do("send Android BtnInApp 2");
        // With no payment marked, the purchase adds no coins.
        Assert.Equal(0, Data.TotalCoin);

        GoogleIAB.SetPaidForTest("large_coin_pack");
        string printed = Printed(() => Do("send Android BtnInApp 2"));
        // One large pack adds 15000 coins.
        Assert.Equal(15000, Data.TotalCoin);
        Assert.Contains("Toast: Coins added!", printed);
        Assert.Contains("consumePurchaseSucceededEvent", printed);
        // Consumed, so a second paid purchase goes through again.
        GoogleIAB.SetPaidForTest("large_coin_pack");
        Do("send Android BtnInApp 2");
        // A second pack doubles the total to 30000, which the reboot below shows was saved.
        Assert.Equal(30000, Data.TotalCoin);

        Boot();
        Do("wait 1");
        Assert.Equal(30000, Data.TotalCoin);
    }

    [Fact]
    public void PaidRemoveAdsAndDoublerAreGrantedAndHideTheirBankButtons()
    {
        Start();
        // Four clicks reach the bank card that holds the remove-ads button.
        Do("send IntManager Podstrona 1", "click Kategoria2", "click BtnNext", "click BtnNext", "click BtnNext", "click BtnNext");
        Assert.True(Active("btnRemovAdds"));
        GoogleIAB.SetPaidForTest("remove_ads");
        Do("send Android BtnInApp 4");
        Assert.True(Data.RemoveAdds);
        Assert.False(Active("btnRemovAdds"));

        // Four BtnBack clicks return to the first bank card, which holds the doubler button.
        Do("click BtnBack", "click BtnBack", "click BtnBack", "click BtnBack");
        // The first click is unpaid, so the doubler stays off and its button stays visible.
        Do("click btnCoinDubbler");
        Assert.False(Data.CoinDubler);
        Assert.True(Active("btnCoinDubbler"));
        GoogleIAB.SetPaidForTest("coin_dubler");
        Do("click btnCoinDubbler");
        Assert.True(Data.CoinDubler);
        Assert.False(Active("btnCoinDubbler"));
    }

    // ---- 4. ads ----

    [Fact]
    public void TheEndOfRunInterstitialFollowsItsCounter()
    {
        Start();
        int shown = 0;
        AdMobAndroidManager.interstitialPresentingScreenEvent += () => shown++;
        // With the counter at 1, the interstitial is shown at the end of the run, not at its
        // start, and the counter then moves on to 2.
        Data.IleRazyEnd = 1;
        Do("click btnStart", "wait 0.3");
        Assert.Equal(0, shown);
        Do("send Master WyjscieZGry", "wait 0.1");
        Assert.Equal(1, shown);
        Assert.Equal(2, Data.IleRazyEnd);
    }

    [Fact]
    public void RemovingAdsStopsTheStartAndEndInterstitials()
    {
        Start();
        int shown = 0;
        AdMobAndroidManager.interstitialPresentingScreenEvent += () => shown++;
        GoogleIAB.SetPaidForTest("remove_ads");
        Do("send Android BtnInApp 4");
        // ReklamaGotowa is checked here and again after the run ends.
        Assert.True(Android.instance.ReklamaGotowa);

        Do("click btnStart", "wait 0.3");
        // The counter is set to the same value that shows an ad in the previous test, so the zero
        // count is due to the removed ads alone.
        Data.IleRazyEnd = 1;
        Do("send Master WyjscieZGry", "wait 0.1");
        Assert.Equal(0, shown);
        Assert.True(Android.instance.ReklamaGotowa);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void ARewardedAdRevivesThePlayer(int ileRazyEnd)
    {
        Start();
        Data.IleRazyEnd = ileRazyEnd;
        // Setting the player's life to 0 kills the dragon; 0.4 s lets the revive offer appear.
        Do("click btnStart", "wait 0.5", "send PlayerManager Life 0", "wait 0.4");
        Kulka dead = Kulka.instance;
        // The rewarded-ad flag is on only when the counter is 1, yet both cases can revive.
        Assert.Equal(ileRazyEnd == 1, Master.instance.AdmobRewards);

        Do("click ReviveBtnForAds(Clone)", "wait 1.5");
        // Reviving replaces the dragon with a new instance and returns to page 7, the in-run page.
        Assert.NotSame(dead, Kulka.instance);
        Assert.Equal(7, Master.instance.intManagerSkr.Podstrona);
        Assert.True(Master.instance.GameOn);
    }

    // ---- 5. the end screen's extras ----

    [Fact]
    public void DoublingAddsTheRunsCoinsOnceAndTheRecordAndReviewAreSaved()
    {
        Start();
        // A counter of 2 keeps the end-of-run interstitial from firing here.
        Data.IleRazyEnd = 2;
        Data.LevelExp = 4;
        Do("click btnStart", "wait 0.3");
        // 100 coins collected in the run become the total and the coin record, since both start at
        // 0.
        PlayerManager.instance.CoinCollected = 100;
        string printed = Printed(() => Do("send Master WyjscieZGry", "wait 1"));
        Assert.Equal(100, Data.TotalCoin);
        Assert.Equal(100, Data.CoinsRecord);
        Assert.Equal("100", End.instance.CoinRecLabel.text);
        Assert.True(End.instance.Btn2Duble.gameObject.activeSelf);

        Do("send UnityAds_Kontroler ShowAdsPodwajacz", "wait 0.3");
        // Doubling adds the run's 100 coins once more, giving 200.
        Assert.Equal(200, Data.TotalCoin);
        Assert.Equal("200", End.instance.CoinLabel.text);

        // Appending keeps both captures, so the check below covers the whole end screen and the
        // review prompt must appear exactly once.
        printed += Printed(() => Do("wait 2.5"));
        Assert.Single(printed.Split('\n').Where(l => l.StartsWith("Review: Enjoying the game?")));
        Assert.True(Data.AskReview);

        Boot();
        Do("wait 0.1");
        Assert.Equal(200, Data.TotalCoin);
        // After the reboot the total is 200 but the record is still 100: doubling raises the
        // coins, not the record.
        Assert.Equal(100, Data.CoinsRecord);
        Assert.True(Data.AskReview);
    }

    // ---- 6. achievements and leaderboards ----

    [Fact]
    public void AnAchievementIsMarkedSavedAndUnlockedOnceItsConditionHoldsAndScoresAreSubmitted()
    {
        Start();
        // 1500 coins meet achievement 10's condition but not 11's.
        Data.TotalCoin = 1500;
        Do("click btnStart", "wait 0.3", "send Master WyjscieZGry", "wait 0.3");

        Assert.True(Data.AchivBool[10]);
        Assert.False(Data.AchivBool[11]);
        // The exact array shows that one achievement, and no other, was unlocked.
        Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_10" }, PlayGameServices.UnlockedAchievements);
        // Each leaderboard receives the matching saved value as a long.
        Assert.Contains(("YOUR_LEADERBOARD_ID_COINS", (long)Data.CoinsRecord), PlayGameServices.SubmittedScores);
        Assert.Contains(("YOUR_LEADERBOARD_ID_DISTANCE", (long)Data.DistanceRecord), PlayGameServices.SubmittedScores);
        Assert.Contains(("YOUR_LEADERBOARD_ID_LEVEL", (long)Data.LevelExp), PlayGameServices.SubmittedScores);

        Boot();
        Do("wait 0.1");
        Assert.True(Data.AchivBool[10]);
    }
}
