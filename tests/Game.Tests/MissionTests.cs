/*
 * Tests one-time missions, daily missions judged against values saved at the first menu start of
 * the day, and the rewarded ads that pay some of them. Windows picks the time-bound claim open at
 * this hour, and Today is the text the Awake key is compared with. Seeding Awake with Today skips
 * the daily snapshot, so seeded Awake values hold. Private handlers are driven through
 * Session.SetField and Session.CallPrivate with state set first.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MissionTests
{
    /// <summary>
    /// The date at midnight, formatted by the current culture, as the first awake of the day stores
    /// it.
    /// </summary>
    static readonly string Today = DateTime.Now.Date.ToString();

    /// <summary>The daily claim whose hour window holds now, and one whose window does not.</summary>
    static (int now, int other) Windows()
    {
        int hour = DateTime.Now.Hour;
        // The open claim by hour: 3 before 12, 4 before 18, 5 before 21, then 6. At 14:00 now is 4
        // and other is 3.
        int now = hour < 12 ? 3 : hour < 18 ? 4 : hour < 21 ? 5 : 6;
        return (now, now == 3 ? 4 : 3);
    }

    [Fact]
    public void FirstAwakeOfTheDayTakesSnapshotsOnce()
    {
        // With no Awake key, this start is the day's first. It stores Today, snapshots coin, star,
        // exp and level, makes daily 7 claimable and clears daily0Met and daily10Met1.
        using var s = new Session("Menu", ("coin", 150), ("star", 3), ("exp", 40), ("level", 2), ("daily7Claimable", 0), ("daily0Met", 1), ("daily10Met1", 1));
        Assert.Equal(Today, PlayerPrefs.GetString("Awake"));
        Assert.Equal((150, 3, 40, 2), (Session.Int("AwakeCoin"), Session.Int("AwakeStar"), Session.Int("AwakeEXP"), Session.Int("AwakeLevel")));
        Assert.Equal(1, Session.Int("daily7Claimable"));
        Assert.Equal(0, Session.Int("daily0Met", -1));
        Assert.Equal(0, Session.Int("daily10Met1", -1));
        // Later changes that day leave the snapshot alone: AwakeCoin stays 150, while sharing
        // marks daily 0 met.
        s.Run("set mainMenu.cheatText yuyucoin100", "click mainMenu.Cheat", "click FBSocial.Share", "click mainMenu.Canv 7", "click mainMenu.Back 0");
        Assert.Equal(150, Session.Int("AwakeCoin"));
        Assert.Equal(1, Session.Int("daily0Met"));
    }

    [Fact]
    public void ClaimedMissionsShowClaimed()
    {
        using var s = new Session("Menu", ("mission0Claimed", 1), ("mission4Claimed", 1));
        s.Run("show");
        var m = s.Get<Mission>();
        // A claimed mission shows Claimed and disables buttons i and i + 6 (0 and 6, 4 and 10). An
        // unclaimed one keeps an empty text and both buttons.
        Assert.Equal("Claimed", m.missionText[0].text);
        Assert.Equal("Claimed", m.missionText[4].text);
        Assert.False(m.missionButton[0].interactable || m.missionButton[6].interactable || m.missionButton[4].interactable || m.missionButton[10].interactable);
        Assert.Equal("", m.missionText[1].text);
        Assert.True(m.missionButton[1].interactable && m.missionButton[7].interactable);
    }

    [Fact]
    public void DailyClaimButtonsFollowTheirRulesAtTheEdge()
    {
        var (now, other) = Windows();
        using (var s = new Session("Menu", ("Awake", Today), ("daily0Met", 1), ("daily1Met", 1), ("daily1", Today),
            ("coin", 100), ("star", 2), ("level", 1), ("exp", 0), ("AwakeEXP", 130), ("daily10Met1", 1), ("daily11Met", 1)))
        {
            s.Run("show");
            var b = s.Get<Mission>().dailyMissionButton;
            // This session sits just on each rule: 100 coins gained, and exp at 200 per level
            // gives 1 × 200 + 0 - 130 = 70 gained. Daily 1, claimed Today, and daily 2, never met,
            // stay off, as does the closed window.
            Assert.True(b[0].interactable && b[now].interactable && b[7].interactable && b[8].interactable && b[9].interactable && b[10].interactable && b[11].interactable);
            Assert.False(b[1].interactable || b[2].interactable || b[other].interactable);
            Assert.False(s.Get<Mission>().dailyDo[0].interactable);
        }
        // One step below each rule: 99 coins and 69 exp gained. The open window is off because it
        // was claimed Today.
        using (var s = new Session("Menu", ("Awake", Today), ("coin", 99), ("star", 1), ("level", 1), ("AwakeEXP", 131), ("daily" + now, Today)))
        {
            s.Run("show");
            var b = s.Get<Mission>().dailyMissionButton;
            Assert.False(b[now].interactable || b[7].interactable || b[8].interactable || b[9].interactable || b[10].interactable || b[11].interactable);
        }
        // With daily7Claimable at 0, claim 7 stays shut whatever the coins.
        using (var s = new Session("Menu", ("Awake", Today), ("coin", 500), ("daily7Claimable", 0)))
        {
            s.Run("show");
            Assert.False(s.Get<Mission>().dailyMissionButton[7].interactable);
        }
    }

    [Fact]
    public void OneTimeMissionClaimsOrOpensItsGuide()
    {
        using var s = new Session("Menu", ("mission0Claimable", 1), ("mission5Claimable", 0));
        // Mission 0 pays 10 exp once, floats '+10 Exp.' and clears mainMenu.mission. Pressing it
        // again opens el[0] instead, hides Missions and sets mainMenu.mission. Mission 5, which is
        // not claimable, opens el[4].
        s.Run("click Mission.Press 0", "wait 0.5");
        var m = s.Get<Mission>();
        Assert.Equal(10, Session.Int("exp"));
        Assert.Equal("+10 Exp.", m.infoText.text);
        Assert.Equal("Claimed", m.missionText[0].text);
        Assert.Equal(1, Session.Int("mission0Claimed"));
        Assert.False(mainMenu.mission);
        s.Run("click Mission.Press 0");
        Assert.Equal(10, Session.Int("exp"));
        Assert.True(m.el[0].enabled);
        Assert.False(m.Missions.enabled);
        Assert.True(mainMenu.mission);
        s.Run("click Mission.Press 5");
        Assert.True(m.el[4].enabled);
    }

    [Fact]
    public void ExperienceRollsOverIntoALevelKeepingTheRemainder()
    {
        using (var s = new Session("Menu", ("exp", 190), ("level", 2), ("mission1Claimable", 1)))
        {
            // Each level takes 200 exp and the remainder is kept: 190 + 10 at level 2 gives level
            // 3 with 0, and 195 + 10 gives level 1 with 5.
            s.Run("click Mission.Press 1");
            Assert.Equal((3, 0), (Session.Int("level"), Session.Int("exp", -1)));
        }
        using (var s = new Session("Menu", ("exp", 195), ("mission3Claimable", 1)))
        {
            s.Run("click Mission.Press 3");
            Assert.Equal((1, 5), (Session.Int("level"), Session.Int("exp")));
        }
    }

    [Fact]
    public void AdMissionIsClaimedThroughEachAdNetwork()
    {
        using (var s = new Session("Menu"))
        {
            // Mission 4 plays Unity Ads by default, AdColony once useUnity is false, and Vungle
            // once both are false. Each pays 10 exp and marks it claimed, and a second press plays
            // nothing.
            Assert.Contains("Unity Ads: rewardedVideo shown", s.Run("click Mission.Press 4"));
            Assert.Equal((1, 0, 10), (Session.Int("mission4Claimed"), Session.Int("mission4Claimable", -1), Session.Int("exp")));
            Assert.Equal("Claimed", s.Get<Mission>().missionText[4].text);
            Assert.DoesNotContain("shown", s.Run("click Mission.Press 4"));
        }
        using (var s = new Session("Menu"))
        {
            Assert.Contains("AdColony: rewarded video", s.Run("set Ads.useUnity false", "click Mission.Press 4"));
            Assert.Equal((1, 10), (Session.Int("mission4Claimed"), Session.Int("exp")));
        }
        using (var s = new Session("Menu"))
        {
            Assert.Contains("Vungle: ad played", s.Run("set Ads.useUnity false", "set Ads.useAdColony false", "click Mission.Press 4"));
            Assert.Equal((1, 10), (Session.Int("mission4Claimed"), Session.Int("exp")));
        }
    }

    [Fact]
    public void FailedUnityAdSaysSorryAndSkippedPaysNothing()
    {
        using var s = new Session("Menu");
        s.Run("show");
        var m = s.Get<Mission>();
        // With state 'main', a skipped result says nothing and a failed one apologises; neither
        // pays exp or claims mission 4.
        Session.SetField(m, "state", "main");
        Session.CallPrivate(m, "HandleShowResult", ShowResult.Skipped);
        s.Run("wait 0.1");
        Assert.Equal("", m.infoText.text);
        Session.CallPrivate(m, "HandleShowResult", ShowResult.Failed);
        s.Run("wait 0.1");
        Assert.StartsWith("Sorry, the ads failed", m.infoText.text);
        Assert.Equal(0, Session.Int("exp"));
        Assert.Equal(0, Session.Int("mission4Claimed"));
    }

    [Fact]
    public void FailedAdColonyResultFallsBackToVungle()
    {
        using var s = new Session("Menu");
        s.Run("show");
        var m = s.Get<Mission>();
        // With state 'daily', an unsuccessful AdColony result still ends with daily10Met set to 1.
        Session.SetField(m, "state", "daily");
        m.OnV4VCResult(false, Ads.AdColony_ZoneId, 0);
        Assert.Equal(1, Session.Int("daily10Met"));
    }

    [Fact]
    public void PanelsSwitchAndADailyGuideBringsTheDailyPanelBack()
    {
        using var s = new Session("Menu");
        // Press 6 and 7 switch between the daily and one-time panels. After DoIt 0 opens el1[0],
        // Back 0 returns to canvas 7 on the daily panel.
        s.Run("click mainMenu.Canv 7", "click Mission.Press 6");
        Assert.True(s.Get<Mission>().dailyMissions.enabled);
        Assert.False(s.Get<Mission>().Missions.enabled);
        s.Run("click Mission.Press 7");
        Assert.True(s.Get<Mission>().Missions.enabled);
        s.Run("click Mission.Press 6", "click Mission.DoIt 0");
        Assert.True(s.Get<Mission>().el1[0].enabled);
        Assert.False(s.Get<Mission>().dailyMissions.enabled);
        s.Run("click mainMenu.Back 0", "wait 0.1");
        Assert.True(s.Get<mainMenu>().canvas[7].enabled);
        Assert.True(s.Get<Mission>().dailyMissions.enabled);
        Assert.False(s.Get<Mission>().Missions.enabled);
    }

    [Fact]
    public void DailyAdPaysOnceADay()
    {
        using var s = new Session("Menu");
        // The ad sets daily10Met and daily10Met1, which opens claim 10 and disables dailyDo[3].
        // Claiming pays once and clears daily10Met1, and the ad won't play again that day.
        Assert.Contains("shown", s.Run("click Mission.DoIt 10"));
        var m = s.Get<Mission>();
        Assert.Equal((1, 1), (Session.Int("daily10Met"), Session.Int("daily10Met1")));
        Assert.True(m.dailyMissionButton[10].interactable);
        Assert.False(m.dailyDo[3].interactable);
        s.Run("click Mission.ClaimIt 10");
        Assert.Equal(10, Session.Int("exp"));
        Assert.Equal(0, Session.Int("daily10Met1", -1));
        Assert.False(m.dailyMissionButton[10].interactable);
        Assert.DoesNotContain("shown", s.Run("click Mission.DoIt 10"));
    }

    [Fact]
    public void DailyClaimsPayWhenTheirConditionHolds()
    {
        var (now, other) = Windows();
        using var s = new Session("Menu", ("Awake", Today), ("AwakeCoin", 20), ("coin", 120));
        // 120 coins over an AwakeCoin of 20 is 100 gained, so claim 7 pays once and a repeat
        // floats the message. Claim 0 needs a share first. The open window pays once and the
        // closed one never does.
        s.Run("click Mission.ClaimIt 7");
        Assert.Equal(10, Session.Int("exp"));
        s.Run("click Mission.ClaimIt 7", "wait 0.1");
        Assert.Equal(10, Session.Int("exp"));
        Assert.Equal("Condiotions Not Met", s.Get<Mission>().infoText1.text);
        s.Run("click Mission.ClaimIt 0");
        Assert.Equal(10, Session.Int("exp"));
        s.Run("click Mission.ClaimIt " + now);
        Assert.Equal(20, Session.Int("exp"));
        s.Run("click Mission.ClaimIt " + now, "click Mission.ClaimIt " + other);
        Assert.Equal(20, Session.Int("exp"));
        s.Run("click FBSocial.Share", "click Mission.ClaimIt 0");
        Assert.Equal(30, Session.Int("exp"));
    }

    [Fact]
    public void DailyExperienceClaimPaysOnSeventyGained()
    {
        // 60 exp gained at level 0 is 10 short of 70. Mission 0's 10 exp opens claim 9, which pays
        // once and then sets daily9Claimable to 0.
        using var s = new Session("Menu", ("Awake", Today), ("AwakeEXP", 0), ("exp", 60), ("mission0Claimable", 1));
        s.Run("show");
        Assert.False(s.Get<Mission>().dailyMissionButton[9].interactable);
        s.Run("click Mission.Press 0");
        Assert.True(s.Get<Mission>().dailyMissionButton[9].interactable);
        s.Run("click Mission.ClaimIt 9", "click Mission.ClaimIt 9");
        Assert.Equal(80, Session.Int("exp"));
        Assert.Equal(0, Session.Int("daily9Claimable", -1));
    }

    [Fact]
    public void ToggleShowsOneElementAndHidesThePrevious()
    {
        using var s = new Session("Menu");
        // Each toggle shows its element and hides the one shown before, so after 2 then 4 only
        // appea[4] is on; appea1 works the same way.
        s.Run("click Mission.toggleAppea 2", "click Mission.toggleAppea 4", "click Mission.toggleAppea1 1");
        var m = s.Get<Mission>();
        Assert.False(m.appea[2].activeSelf);
        Assert.True(m.appea[4].activeSelf);
        Assert.False(m.appea1[0].activeSelf);
        Assert.True(m.appea1[1].activeSelf);
        Assert.Single(m.appea, e => e.activeSelf);
        Assert.Single(m.appea1, e => e.activeSelf);
    }

    [Fact]
    public void VungleAdWithNoMissionWaitingGivesShopsHeart()
    {
        using var s = new Session("Menu");
        // With only Vungle left, PlayV4VCAd after reopening canvas 6 adds a heart, taking 5 to 6.
        s.Run("set Ads.useUnity false", "set Ads.useAdColony false", "click mainMenu.Canv 6", "click mainMenu.Back 0", "click mainMenu.Canv 6", "click Mission.PlayV4VCAd");
        Assert.Equal(6, Session.Int("heart"));
    }
}
