/*
 * Checks the Menu scene under chosen saved values: which game buttons unlock, which panel a static
 * request opens, hint texts, store and leaderboard calls, cheat codes, reset and ads. Results are
 * read from saved keys, mainMenu's fields, Engine's scene, quit flag and object list, and the
 * output each Run returns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// After any scene load, exactly one MusicBox must exist.
    /// </summary>
    static int MusicBoxes() => Engine.Objects.Count(o => o.name == "MusicBox");

    [Fact]
    public void MenuStartUnlocksEachButtonAtItsThreshold()
    {
        // These values sit exactly on each threshold: 1500 coins, level 3, 30 stars, 100 moons.
        using (var s = new Session("Menu", ("coin", 1500), ("level", 3), ("star", 30), ("moon", 100)))
        {
            s.Run("show");
            var m = s.Get<mainMenu>();
            Assert.All(new[] { m.miniButton, m.secretButton, m.mini2Button, m.mini3Button, m.mini4Button, m.mini5Button, m.mini6Button, m.secret0Button },
                b => Assert.True(b.interactable));
        }
        // One below each value, mini3, mini4, mini5 and secret0 lock while the other buttons stay
        // open.
        using (var s = new Session("Menu", ("coin", 1499), ("level", 2), ("star", 29), ("moon", 99)))
        {
            s.Run("show");
            var m = s.Get<mainMenu>();
            Assert.True(m.miniButton.interactable && m.secretButton.interactable && m.mini2Button.interactable && m.mini6Button.interactable);
            Assert.All(new[] { m.mini3Button, m.mini4Button, m.mini5Button, m.secret0Button }, b => Assert.False(b.interactable));
        }
        // Below 20 coins and moons, mini2 and mini6 lock too.
        using (var s = new Session("Menu", ("coin", 19), ("moon", 19)))
        {
            s.Run("show");
            Assert.False(s.Get<mainMenu>().mini2Button.interactable);
            Assert.False(s.Get<mainMenu>().mini6Button.interactable);
        }
    }

    [Fact]
    public void NoHeartsUnlockNothing()
    {
        // With no hearts, the first buttons stay locked whatever the coins.
        using var s = new Session("Menu", ("heart", 0), ("coin", 5000));
        s.Run("show");
        Assert.False(s.Get<mainMenu>().miniButton.interactable);
        Assert.False(s.Get<mainMenu>().mini2Button.interactable);
    }

    [Fact]
    public void ShopOrMissionRequestOpensItsCanvasOnce()
    {
        using var s = new Session("Menu");
        // shop and mission are static requests read when the menu shows. shop opens canvas 6
        // rather than 0, then mission opens 7 rather than 6. The last show landing on canvas 0
        // means neither request outlives its use.
        mainMenu.shop = true;
        s.Run("show");
        Assert.True(s.Get<mainMenu>().canvas[6].enabled);
        Assert.False(s.Get<mainMenu>().canvas[0].enabled);
        mainMenu.mission = true;
        s.Run("click mainMenu.Back 0", "show");
        Assert.True(s.Get<mainMenu>().canvas[7].enabled);
        Assert.False(s.Get<mainMenu>().canvas[6].enabled);
        s.Run("click mainMenu.Back 0", "show");
        Assert.True(s.Get<mainMenu>().canvas[0].enabled);
    }

    [Fact]
    public void LockedButtonHintFloatsThenClears()
    {
        using var s = new Session("Menu", ("moon", 100));
        // A hint appears within 0.5 s and is gone by 3.5 s. Button 3 needs level 3 and button 4
        // needs 1500 coins; with 100 moons, buttons 1 and 7 give no hint.
        s.Run("click mainMenu.OnTryPress 3", "wait 0.5");
        Assert.Equal("Need Level 3", s.Get<mainMenu>().infoText1.text);
        s.Run("wait 3");
        Assert.Equal("", s.Get<mainMenu>().infoText1.text);
        s.Run("click mainMenu.OnTryPress 1", "click mainMenu.OnTryPress 7", "wait 0.5");
        Assert.Equal("", s.Get<mainMenu>().infoText.text);
        Assert.Equal("", s.Get<mainMenu>().infoText2.text);
        s.Run("click mainMenu.OnTryPress 4", "wait 0.5");
        Assert.Equal("Need 1500 Coins", s.Get<mainMenu>().infoText1.text);
    }

    [Fact]
    public void BackReloadsFromAPanelAndQuitsFromTheMain()
    {
        using var s = new Session("Menu");
        s.Run("click mainMenu.Canv 6");
        Assert.True(s.Get<mainMenu>().canvas[6].enabled);
        Assert.False(s.Get<mainMenu>().canvas[0].enabled);
        // On a panel, Back 0 reloads Menu onto canvas 0. On canvas 0 itself, it calls
        // Application.Quit.
        Assert.Contains("-- scene Menu --", s.Run("click mainMenu.Back 0"));
        Assert.True(s.Get<mainMenu>().canvas[0].enabled);
        Assert.False(Engine.quit);
        Assert.Contains("Application.Quit", s.Run("click mainMenu.Back 0"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LoadKeepsOneMusicBoxAndReloadsAdsOnlyAfterAGame()
    {
        using var s = new Session("Menu");
        s.Run("show");
        Assert.Equal(1, MusicBoxes());
        // J is fixed to Natural and button 0 is pressed whatever it shows, since a win and a loss
        // both end the round.
        s.Run("click mainMenu.Load Mini2", "set Mini2.J Natural", "click Mini2.pPlay", "click Mini2.Press 0", "wait 1");
        Assert.Equal("Mini2", Engine.activeScene);
        Assert.Equal(1, MusicBoxes());
        s.Run("click Mini2.Reload", "show");
        Assert.Equal(1, MusicBoxes());
        string menu = s.Run("click Mini2.Back", "show");
        Assert.Equal("Menu", Engine.activeScene);
        Assert.Equal(1, MusicBoxes());
        // Coming back from a game loads a new interstitial, while reloading Menu from a panel does
        // not.
        Assert.Contains("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID loaded", menu);
        string reload = s.Run("click mainMenu.Canv 6", "click mainMenu.Back 0", "show");
        Assert.Equal(1, MusicBoxes());
        Assert.DoesNotContain("loaded", reload);
        s.Run("click mainMenu.Load Bonus", "show");
        Assert.Equal("Bonus", Engine.activeScene);
        Assert.Equal(1, MusicBoxes());
    }

    [Fact]
    public void StoreLinks()
    {
        using var s = new Session("Menu");
        s.Run("set mainMenu.appPlayStoreURL app-url", "set mainMenu.grade3PlayStoreURL grade3-url");
        // Open 0 opens the app's page and makes mission 0 claimable, Open 3 opens the grade3 page,
        // and 9 opens nothing.
        Assert.Contains("OpenURL: app-url", s.Run("click mainMenu.Open 0"));
        Assert.Equal(1, Session.Int("mission0Claimable"));
        Assert.Contains("OpenURL: grade3-url", s.Run("click mainMenu.Open 3"));
        Assert.DoesNotContain("OpenURL", s.Run("click mainMenu.Open 9"));
    }

    [Fact]
    public void LeaderboardReportsLevelTimes200PlusExp()
    {
        using var s = new Session("Menu", ("level", 3), ("exp", 50));
        string board = s.Run("click mainMenu.Leaderboard");
        Assert.Equal(1, Session.Int("mission3Claimable"));
        Assert.Equal(1, Session.Int("daily2Met"));
        // The score is level × 200 + exp: 3 × 200 + 50 = 650. One more level and 50 less exp give
        // 4 × 200 + 0 = 800. Opening the board also makes mission 3 claimable and marks daily 2
        // met.
        Assert.Contains("local player  650", board);
        s.Run("set mainMenu.cheatText yuyulevel1", "click mainMenu.Cheat", "set mainMenu.cheatText yuyuexp-50", "click mainMenu.Cheat");
        Assert.Contains("local player  800", s.Run("click mainMenu.Leaderboard"));
    }

    [Fact]
    public void CheatCodesAddToTheirOwnKey()
    {
        using var s = new Session("Menu");
        // A code is yuyu, a key and a signed number added to that key. So heart goes 5 + 3 = 8,
        // and coin goes 20 - 5 = 15.
        foreach (string code in new[] { "yuyuexp15", "yuyulevel2", "yuyuheart3", "yuyucoin20", "yuyustar4", "yuyumoon30", "yuyuwheel1", "yuyucoin-5" })
            s.Run("set mainMenu.cheatText " + code, "click mainMenu.Cheat");
        Assert.Equal(15, Session.Int("exp"));
        Assert.Equal(2, Session.Int("level"));
        Assert.Equal(8, Session.Int("heart"));
        Assert.Equal(15, Session.Int("coin"));
        Assert.Equal(4, Session.Int("star"));
        Assert.Equal(30, Session.Int("moon"));
        Assert.Equal(1, Session.Int("wheel"));
        // A number that does not parse puts FormatException in the output and leaves coin
        // unchanged.
        string bad = s.Run("set mainMenu.cheatText yuyucoinabc", "click mainMenu.Cheat", "show");
        Assert.Contains("FormatException", bad);
        Assert.Equal(15, Session.Int("coin"));
    }

    [Fact]
    public void ResetRestoresDefaultsShowsAnAdAndFloats()
    {
        using var s = new Session("Menu", ("coin", 300), ("heart", 1), ("mission4Claimable", 0), ("daily3", "x"));
        // Reset brings hearts to 5 and coins to 0, makes mission 4 claimable again and empties
        // daily3. It also shows an ad and floats 'Reset'.
        string output = s.Run("click mainMenu.Reset", "wait 0.5");
        Assert.Equal(5, Session.Int("heart"));
        Assert.Equal(1, Session.Int("mission4Claimable"));
        Assert.Equal(0, Session.Int("coin", -1));
        Assert.Equal("", PlayerPrefs.GetString("daily3", "?"));
        Assert.Contains("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown", output);
        Assert.Equal("Reset", s.Get<mainMenu>().infoText3.text);
    }

    [Fact]
    public void ShowAdShowsALoadedAdOrRebuildsThem()
    {
        using var s = new Session("Menu");
        s.Run("show");
        string shown = s.Run("click Ads.ShowAd");
        Assert.Contains("shown", shown);
        Assert.Contains("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID loaded", shown);
        // Once the static interstitial, read by reflection, is destroyed, ShowAd has nothing to
        // show. It then destroys the ads and loads them again, the 320x50 banner included.
        var interstitial = (GoogleMobileAds.Api.InterstitialAd)typeof(Ads).GetField("interstitial", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
        interstitial.Destroy();
        string rebuilt = s.Run("click Ads.ShowAd");
        Assert.DoesNotContain("shown", rebuilt);
        Assert.Contains("destroyed", rebuilt);
        Assert.Contains("banner YOUR_BANNER_AD_UNIT_ID destroyed", rebuilt);
        Assert.Contains("banner YOUR_BANNER_AD_UNIT_ID (320x50) loaded", rebuilt);
    }

    [Fact]
    public void LeavingAGameFromItsIntroLeavesTheMenuRunning()
    {
        using var s = new Session("Menu");
        // Back from Mini1's intro leaves the menu running: its hint still clears within 3 s.
        s.Run("click mainMenu.Load Mini1", "click Mini1.Back", "click mainMenu.OnTryPress 3", "wait 3");
        Assert.Equal("", s.Get<mainMenu>().infoText1.text);
    }
}
