/*
 * Tests the menu's profile panel, the FBSocial component, by driving the console player through
 * Session. Each Session starts the scene with the given saved values, fresh static state and no
 * user environment variables. Run returns only the text printed by its own commands, so assertions
 * see one step's output. User then sets the name and gender that a later login reports.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProfileTests
{
    static void User(string name, string gender)
    {
        Environment.SetEnvironmentVariable("FB_USER_NAME", name);
        Environment.SetEnvironmentVariable("FB_USER_GENDER", gender);
    }

    [Fact]
    public void StatsShowSavedProgressOrDefaults()
    {
        // The first six info texts hold, in order, level, EXP, hearts, coins, stars and moons.
        using (var s = new Session("Menu", ("level", 3), ("exp", 50), ("heart", 2), ("coin", 20), ("star", 4), ("moon", 7)))
            Assert.Equal(new[] { "Level 3", "EXP  50", "2", "20", "4", "7" }, s.Get<FBSocial>().info[..6].Select(t => t.text));
        // With nothing saved, hearts show 5 and every other stat shows 0.
        using (var s = new Session("Menu"))
            Assert.Equal(new[] { "Level 0", "EXP  0", "5", "0", "0", "0" }, s.Get<FBSocial>().info[..6].Select(t => t.text));
    }

    [Fact]
    public void FacebookIsInitializedOnceThenOnlyActivated()
    {
        using var s = new Session("Menu");
        Assert.True(Facebook.Unity.FB.IsInitialized);
        // Leaving the menu and coming back must activate the app again without initializing
        // Facebook a second time.
        string again = s.Run("click mainMenu.Canv 6", "click mainMenu.Back 0");
        Assert.Contains("Facebook: app activated", again);
        Assert.DoesNotContain("Facebook: initialized", again);
    }

    [Fact]
    public void LoginShowsTheUserAndABlankPicture()
    {
        using (var s = new Session("Menu"))
        {
            User("Ada Lovelace", "female");
            s.Run("click FBSocial.Login", "wait 1");
            var social = s.Get<FBSocial>();
            Assert.Equal("Ada Lovelace", social.uN.text);
            Assert.Equal("female", social.g.text);
            Assert.True(((Texture2D)social.pP.texture).blank);
            // The picture is cropped to the middle 66% of its width, starting at 17%, which leaves
            // 17% on each side.
            Assert.Equal(new Rect(0.17f, 0, 0.66f, 1), social.pP.uvRect);
        }
        // A second fresh session shows the profile is read again at login rather than kept from
        // the first.
        using (var s = new Session("Menu"))
        {
            User("Bob", "male");
            s.Run("click FBSocial.Login", "wait 1");
            Assert.Equal("Bob", s.Get<FBSocial>().uN.text);
            Assert.Equal("male", s.Get<FBSocial>().g.text);
        }
    }

    [Fact]
    public void CancelledLoginLeavesTheProfileEmpty()
    {
        using var s = new Session("Menu");
        // No User call here, so login finds no user and is cancelled.
        string output = s.Run("click FBSocial.Login", "wait 1");
        Assert.Contains("User cancelled login", output);
        Assert.Equal("", s.Get<FBSocial>().uN.text);
        Assert.Null(s.Get<FBSocial>().pP.texture);
    }

    [Fact]
    public void ShareFlagsMissionsAndSharesTheProgress()
    {
        using (var s = new Session("Menu", ("level", 3), ("coin", 20), ("star", 4)))
        {
            string output = s.Run("click FBSocial.Share");
            Assert.Equal(1, Session.Int("mission1Claimable"));
            Assert.Equal(1, Session.Int("daily0Met"));
            // Hearts were not saved and fall back to 5; moons fall back to 0.
            Assert.Contains("\"I'm on level 3; I have 5 Hearts, 20 Coins, 4 Stars, 0 Moons.\"", output);
        }
    }

    [Fact]
    public void InviteLogsInFirstThenSendsTheRequest()
    {
        using var s = new Session("Menu");
        User("Ada", "female");
        string first = s.Run("click FBSocial.Invite", "wait 1");
        Assert.Equal(1, Session.Int("mission2Claimable"));
        Assert.Equal(1, Session.Int("daily1Met"));
        Assert.Contains("Ada logged in", first);
        Assert.DoesNotContain("app request", first);
        // The player is now logged in, so this click sends the request.
        string second = s.Run("click FBSocial.Invite");
        Assert.Contains("app request \"Come play this great game!\" sent", second);
        Assert.Contains("\"request\"", second);
    }
}
