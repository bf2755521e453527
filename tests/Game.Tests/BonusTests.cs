/*
 * Plays the Bonus scene's memory game through Session text commands and checks it by ear: Heard
 * reads the clip indexes the game prints while it plays its sequence, and PressBack clicks
 * Bonus.Validate with each index in turn. The tests cover when the clips play, winning and losing,
 * a press made during playback, and the level rising after five wins, up to 9.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BonusTests
{
    /// <summary>The computer's sequence, as heard: the clips it plays.</summary>
    static string[] Heard(string output) => Regex.Matches(output, @"sound: Bonus\.buttonAudio\[(\d)\]").Select(m => m.Groups[1].Value).ToArray();

    static void PressBack(Session s, string[] sequence)
    {
        foreach (string step in sequence)
            s.Run("click Bonus.Validate " + step);
    }

    [Fact]
    public void NewRoundIsHeardThenPressedBackToWin()
    {
        using var s = new Session("Menu");
        s.Run("click mainMenu.Load Bonus", "click Bonus.New");
        // In the first round, one clip plays between 0.99 and 1.01 s and a second between 1.46 and
        // 1.51 s, then none for a full second.
        Assert.Empty(Heard(s.Run("wait 0.99")));
        string[] first = Heard(s.Run("wait 0.02"));
        Assert.Single(first);
        Assert.Empty(Heard(s.Run("wait 0.45")));
        string[] second = Heard(s.Run("wait 0.05"));
        Assert.Single(second);
        Assert.Empty(Heard(s.Run("wait 1")));
        PressBack(s, first.Concat(second).ToArray());
        var bonus = s.Get<Bonus>();
        Assert.Equal(5, Session.Int("coin"));
        Assert.True(bonus.winCanvas.enabled);
        Assert.False(bonus.loseCanvas.enabled);
        string next = s.Run("click Bonus.Win", "wait 2");
        Assert.Equal(2, Heard(next).Length);
        s.Run("click Bonus.Back");
        Assert.Equal("Menu", Engine.activeScene);
    }

    [Fact]
    public void OneWrongPressLosesAtTheLastPress()
    {
        using var s = new Session("Bonus");
        string[] heard = Heard(s.Run("click Bonus.New", "wait 2"));
        // Any digit other than the first one heard makes the first press wrong.
        string wrong = heard[0] == "0" ? "1" : "0";
        s.Run("click Bonus.Validate " + wrong);
        // With a two-step sequence, the loss shows only once the second press is in.
        Assert.False(s.Get<Bonus>().loseCanvas.enabled);
        s.Run("click Bonus.Validate " + heard[1]);
        Assert.True(s.Get<Bonus>().loseCanvas.enabled);
        Assert.Equal(0, Session.Int("coin"));
        s.Run("wait 1");
        Assert.False(s.Get<Bonus>().mainCanvas.enabled);
    }

    [Fact]
    public void APressWhileTheSequencePlaysIsNotTaken()
    {
        using var s = new Session("Bonus");
        string heard = s.Run("click Bonus.New", "wait 1.2");
        // The press of 4 falls between the two clips, yet pressing back only the heard clips still
        // wins, so that press was not counted.
        heard += s.Run("click Bonus.Validate 4", "wait 1");
        PressBack(s, Heard(heard));
        Assert.True(s.Get<Bonus>().winCanvas.enabled);
        Assert.False(s.Get<Bonus>().loseCanvas.enabled);
    }

    [Fact]
    public void FiveWinsRaiseTheLevelAndContinueStartsThere()
    {
        using var s = new Session("Menu");
        string heard = s.Run("click mainMenu.Load Bonus", "click Bonus.New", "wait 2");
        for (int win = 1; win <= 5; win++)
        {
            PressBack(s, Heard(heard));
            Assert.Equal(win == 5 ? "You Just Leveled Up!" : "", s.Get<Bonus>().levelUp.text);
            heard = s.Run("click Bonus.Win", "wait 3");
        }
        Assert.Equal(2, Session.Int("bonusLevel"));
        // Level 2 plays three clips, one more than level 1.
        Assert.Equal(3, Heard(heard).Length);
        s.Run("click Bonus.Back", "click mainMenu.Load Bonus");
        // Continue starts at the saved level, so three clips play again.
        Assert.Equal(3, Heard(s.Run("click Bonus.Continue", "wait 3")).Length);
    }

    [Fact]
    public void TheLevelStopsAtNine()
    {
        using var s = new Session("Bonus", ("bonusLevel", 9));
        string heard = s.Run("click Bonus.Continue", "wait 6");
        // Level 9 plays ten clips.
        Assert.Equal(10, Heard(heard).Length);
        // Setting points to 4 makes the next win the fifth, the one that raised the level in the
        // previous test.
        typeof(Bonus).GetField("points", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, 4);
        PressBack(s, Heard(heard));
        Assert.Equal("", s.Get<Bonus>().levelUp.text);
        s.Run("click Bonus.Win");
        Assert.Equal(9, Bonus.level);
        Assert.Equal(9, Session.Int("bonusLevel"));
    }
}
