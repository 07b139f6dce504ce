/*
 * Checks the menu's services: cloud save through PlayGameServices snapshots, reset, language,
 * sound, sky colours, the cross-promo banner, the back key and the intro. Tests drive the menu as
 * a player would, through clicks, keys and SendMessage-style commands, then read DataCR, the open
 * window in Master.OknoSkr and the scene's objects. Several tests boot twice to check that
 * DataCR.SaveZmienne wrote what the next start reads back. The cloud tests store a snapshot named
 * snappy2 and sign in again, because the game compares it with the local save at sign-in.
 */
using System.IO;
using System.Text;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>Cloud save, reset, language, sound, colours, cross-promo, back key and intro.</summary>
public class ServicesTests : EngineTest
{
    /// <summary>Boots and lets the Play Games sign-in (asked by Android.Awake) complete.</summary>
    static void BootSignedIn()
    {
        Boot();
        Do("wait 0.1");
        // Fails at once if the sign-in asked at start has not completed.
        Assert.True(PlayGameServices.isSignedIn());
    }

    /// <summary>Saves coins and level locally, as a run's end does.</summary>
    static void SaveLocal(int coins, int level)
    {
        DataCR.instance.TotalCoin = coins;
        // Both coin fields get the same value, so the save is consistent whichever one the game
        // reads.
        DataCR.instance.ExtToalCoin = coins;
        DataCR.instance.LevelExp = level;
        DataCR.instance.SaveZmienne();
    }

    /// <summary>Another device's copy in the cloud, then a sign-in answered again (Android checks the cloud on each).</summary>
    static void CloudCopyAtSignIn(int coins, int level)
    {
        DataCR.PlayerData other = new DataCR.PlayerData { TotalCoin = coins, ExtToalCoin = coins, LevelExp = level };
        // Encoded as JSON in UTF-8, the same way Cloud reads it back.
        PlayGameServices.saveSnapshot("snappy2", true, Encoding.UTF8.GetBytes(Json.encode(other)), "other device", GPGSnapshotConflictPolicy.MostRecentlyModified);
        PlayGameServices.authenticate();
        Do("wait 0.1");
    }

    static DataCR.PlayerData Cloud()
    {
        return Json.decode<DataCR.PlayerData>(Encoding.UTF8.GetString(PlayGameServices.Snapshots["snappy2"]));
    }

    /// <summary>
    /// The window now open, or null when none is.
    /// </summary>
    static GameObject Okno { get { return Master.instance.OknoSkr.OknoTemp; } }

    // ---- cloud save ----

    [Fact]
    public void CloudCopyWithMoreCoinsOpensTheWindowAndOverwritesTheLocalSave()
    {
        BootSignedIn();
        SaveLocal(100, 2);
        CloudCopyAtSignIn(5000, 4);

        Assert.NotNull(Okno);
        OpisCloud opis = Okno.GetComponent<OpisCloud>();
        // The description is Teksty[149], and both the cloud's 5000 and the local 100 are shown
        // for comparison.
        Assert.Equal(ObiektyManager.instance.Teksty[149], opis.OpisLabelL.text);
        Assert.Contains("5000", opis.OpisCloudL.text);
        Assert.Contains("100", opis.OpisLocalL.text);

        Do("send DataCR NadpiszLocalDate", "wait 0.1");
        Assert.Equal(5000, DataCR.instance.TotalCoin);
        Assert.Equal(4, DataCR.instance.LevelExp);
        // The menu's coin label is refreshed too, not only DataCR.
        Assert.Equal("5000", PlayerManager.instance.TotalCoinLabel.text);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void CloudCopyWithFewerCoinsOpensNoWindow()
    {
        BootSignedIn();
        SaveLocal(100, 2);
        CloudCopyAtSignIn(50, 1);
        // Tested with == so a destroyed window also counts as none.
        Assert.True(Okno == null);
        Assert.Equal(100, DataCR.instance.TotalCoin);
    }

    [Fact]
    public void CloudWindowsDeleteButtonDeletesTheCloudCopy()
    {
        BootSignedIn();
        CloudCopyAtSignIn(5000, 4);
        Assert.NotNull(Okno);
        Do("send DataCR SkasujCloudDate");
        Assert.False(PlayGameServices.Snapshots.ContainsKey("snappy2"));
        // No local save was made, so a total still at 0 shows the cloud's 5000 was not taken.
        Assert.Equal(0, DataCR.instance.TotalCoin);
    }

    [Fact]
    public void SendButtonUploadsTheDataLoadedAtStart()
    {
        BootSignedIn();
        SaveLocal(700, 3);
        // Booting again makes the 700 and level 3 the data loaded at start, which the button must
        // send.
        BootSignedIn();
        Do("click btnSendD");
        Assert.Equal(700, Cloud().TotalCoin);
        Assert.Equal(3, Cloud().LevelExp);
    }

    [Fact]
    public void SendButtonBeforeSignInUploadsNothing()
    {
        Boot();
        Do("click btnSendD");
        // Not signed in, so no snapshot is stored.
        Assert.Empty(PlayGameServices.Snapshots);
    }

    // ---- reset ----

    [Fact]
    public void ResetZeroesTheProgressKeepsPurchasesAndLanguageDeletesTheCloudCopyAndReloads()
    {
        BootSignedIn();
        DataCR.instance.RemoveAdds = true;
        DataCR.instance.JakiJezyk = 2;
        SaveLocal(500, 3);
        Do("click btnSendD");
        Assert.True(PlayGameServices.Snapshots.ContainsKey("snappy2"));

        Do("click btnResetD");
        Assert.NotNull(Okno);
        DataCR before = DataCR.instance;
        // Delete reloads the game, so DataCR is a new instance afterwards.
        Do("send DataCR Delete", "wait 0.2");

        Assert.NotSame(before, DataCR.instance);
        Assert.Equal(0, DataCR.instance.TotalCoin);
        Assert.Equal(1, DataCR.instance.LevelExp);
        // Purchases and the language survive the reset, while coins go to 0 and the level back to
        // 1.
        Assert.True(DataCR.instance.RemoveAdds);
        Assert.Equal(2, DataCR.instance.JakiJezyk);
        Assert.False(PlayGameServices.Snapshots.ContainsKey("snappy2"));
    }

    // ---- language ----

    [Fact]
    public void ALanguageChosenInTheWindowIsSavedAndItsLogoFollowsNowAndAfterARestart()
    {
        Boot();
        // Escape closes the window, and the choice must be saved when it closes.
        Do("send Okna OknoLanguafe", "wait 1", "click Jezyk5", "key Escape", "wait 0.5");
        Assert.True(Okno == null);
        Assert.Equal(5, DataCR.instance.JakiJezyk);
        LogoChin logo = Launcher.Find("Logo").GetComponent<LogoChin>();
        Assert.Equal("LogoT_P(Clone)", logo.ZespaLogo.name);
        // A language with its own logo hides the plain logo's renderer and shows LogoT_P in its
        // place.
        Assert.False(logo.GetComponent<Renderer>().enabled);

        Boot();
        Assert.Equal(5, DataCR.instance.JakiJezyk);
        logo = Launcher.Find("Logo").GetComponent<LogoChin>();
        Assert.Equal("LogoT_P(Clone)", logo.ZespaLogo.name);
        // After a restart the level text comes from Teksty[5], matching the saved language.
        Assert.Equal(ObiektyManager.instance.Teksty[5], Launcher.Find("LevelNapis").GetComponent<UILabel>().text);
        Do("send Okna OknoLanguafe", "wait 1");
        UIToggle[] toggles = Okno.GetComponent<OknoLang>().Btny;
        // Only the saved language's toggle is on when the window opens.
        for (int i = 0; i < toggles.Length; i++) Assert.Equal(i == 5, toggles[i].value);

        // One language at a time: the plain logo comes back with language 0.
        Do("click Jezyk0");
        Assert.False(toggles[5].value);
        Do("key Escape", "wait 0.5");
        Assert.Equal(0, DataCR.instance.JakiJezyk);
        Assert.True(logo.GetComponent<Renderer>().enabled);
        // Going back to language 0 removes the special logo and shows the plain one again.
        Assert.True(logo.ZespaLogo == null);
    }

    // ---- sound ----

    [Fact]
    public void SoundAndMusicOffAreSavedAndRestoredAtTheNextStart()
    {
        Boot();
        Do("send DataCR AudioOff true", "send DataCR MusicOff true");
        // Sound off mutes the whole listener; music off disables the music source.
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(AudioManager.instance.MusicSource.enabled);
        DataCR.instance.SaveZmienne();
        // The save goes to D_Game.XML in the test's data folder, which the next boot reads.
        Assert.True(File.Exists(Path.Combine(DataDir, "D_Game.XML")));

        Boot();
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(AudioManager.instance.MusicSource.enabled);
        Assert.True(DataCR.instance.AudioOff);
    }

    // ---- colours ----

    [Fact]
    public void SkyChangesItsColourSetAfterSixSecondsAndTheBackgroundFollows()
    {
        Boot();
        GradientBackground sky = GradientBackground.instance;
        BuilColor budynek = Launcher.Find("Budynek").GetComponent<BuilColor>();
        Assert.Equal(sky.KolBuilds[0], budynek.ColorFill);

        // 8.5 s covers the six seconds of the title, after which the sky is on colour set 2.
        Do("wait 8.5");
        Assert.Equal(2, sky.WybraneTloId);
        Assert.Equal(sky.KolBuilds[2], budynek.ColorFill);
        Assert.Equal(sky.KolChmury[2], Launcher.Find("Chmura").GetComponent<ChmKolor>().ColorFill);
        ColorTest pagorek = Launcher.Find("Pagorek").GetComponent<ColorTest>();
        Assert.Equal(sky.Plan1_Edge[2], pagorek.ColorEdge);
        // The hill's edge colour is set both on the component and on its edge material.
        Assert.Equal(sky.Plan1_Edge[2], pagorek.MatEdger.color);
        Color cien = Launcher.Find("Cien").GetComponent<tk2dSprite>().color;
        Assert.Equal(sky.Plan1_Fill[2].r, cien.r, 3);
        // The shadow takes the red of the sky's fill colour but keeps its own alpha of 0.7.
        Assert.Equal(0.7f, cien.a, 3);
    }

    // ---- cross-promo ----

    [Fact]
    public void BannerClickIsRecordedSavedAndRemovesTheBanner()
    {
        Boot();
        Do("click ReklamaDh2");
        Assert.True(DataCR.instance.BylaReklamaDh2);
        // The banner is removed from the scene once clicked.
        Assert.Null(Launcher.Find("ReklamaDh2"));

        // Saved, so the next start still knows it.
        DataCR.instance.SaveZmienne();
        Boot();
        Assert.True(DataCR.instance.BylaReklamaDh2);
    }

    // ---- back key ----

    [Fact]
    public void EscapeClosesAnOpenWindowAndOnTheMenuOpensTheExitWindow()
    {
        Boot();
        Do("click btnResetD");
        GameObject reset = Okno;
        Do("key Escape", "wait 0.3");
        // Escape closes the open reset window; it is destroyed after the wait.
        Assert.True(reset == null);

        Do("key Escape");
        // With no window open, Escape in the menu opens the exit window.
        Assert.Equal("WindowExit(Clone)", Okno.name);
    }

    // ---- intro ----

    [Fact]
    public void IntroPlaysThroughAndEndsInTheMenuBehindTheCover()
    {
        Boot();
        DataCR.instance.LevelExp = 2;
        // At four times speed, the 240 frames below cover the intro's waits.
        Time.timeScale = 4f; // about 12 s of waits, played fast
        Do("send RunKonThief enabled true");
        bool covered = false;
        // Runs frame by frame and stops as soon as the cover appears, so the state under it can be
        // read.
        for (int f = 0; f < 60 * 4 && !covered; f++) { EngineLoop.Frame(); covered = Scenes.IntManager.ZaslonaObj.activeSelf; }
        Assert.True(covered);
        // By then the thief has been moved under KontRyc.
        Assert.Equal("KontRyc", Launcher.Find("Zlodziej").transform.parent.name);
        // The menu buttons are still scaled below 1 when the cover shows.
        Assert.True(Scenes.IntManager.MenuBtny.transform.localScale.x < 1f);
        Do("wait 0.2");
        Assert.False(Scenes.IntManager.ZaslonaObj.activeSelf);
        // After the cover goes, the menu is on its first page.
        Assert.Equal(0, Scenes.IntManager.Podstrona);
        Assert.Empty(EngineLoop.Errors);
    }
}
