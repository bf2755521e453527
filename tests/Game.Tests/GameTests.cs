/*
 * Plays the games through a Session of text commands (click, wait, set). It checks results in
 * saved keys read with Session.Int, and in the games' public fields read by reflection. Right and
 * Wrong work out the buttons from the live game, and Round re-rolls until a round has one of each,
 * so every answer game can share the same test steps.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that Mini1, Mini2, Mini3 and Mini5 share: a right answer wins, a wrong one or
/// the timer loses a heart, the last heart ends the game, Back shows an ad after a played round.</summary>
public class GameTests
{
    /// <summary>
    /// Puts all labels on one scale so Mini2's three kinds compare directly: '40%' gives 0.4, '3/4'
    /// gives 0.75, '7' gives 7.
    /// </summary>
    static double Value(string shown) =>
        shown.EndsWith("%") ? double.Parse(shown[..^1]) / 100
        : shown.Contains('/') ? double.Parse(shown.Split('/')[0]) / double.Parse(shown.Split('/')[1])
        : double.Parse(shown);

    /// <summary>The button that holds the right answer, worked out as a player would, from the
    /// screen (Mini3's division and Mini1's blank need the question's own numbers).</summary>
    public static int Right(Session s, string game)
    {
        switch (game)
        {
            case "Mini1":
                var m1 = s.Get<Mini1>();
                // remove picks the hidden part: 0 is the first number, 1 the second, 2 the result.
                // FindIndex gives -1 when no button shows that part's value.
                int remove = (int)Session.Field(m1, "remove");
                string target = remove == 0 ? Session.Field(m1, "firstNumber").ToString() : remove == 1 ? Session.Field(m1, "secondNumber").ToString() : Session.Field(m1, "resultNumber").ToString();
                return Array.FindIndex(m1.answer, t => t.text == target);
            case "Mini2":
                var m2 = s.Get<Mini2>();
                double v0 = Value(m2.a[0].text), v1 = Value(m2.a[1].text);
                // Equal values have no right answer, so -1 makes Round re-roll; the tolerance
                // covers pairs like 1/2 against 50%.
                if (Math.Abs(v0 - v1) < 1e-9)
                    return -1;
                // For example, 0.5 against 0.4 gives 0 under 'Which is Bigger?' and 1 under 'Which
                // is Smaller?'.
                return (v0 > v1) == (m2.question.text == "Which is Bigger?") ? 0 : 1;
            case "Mini3":
                var m3 = s.Get<Mini3>();
                int shown = (int)Session.Field(m3, "resultant"), real = (int)Session.Field(m3, "realAnswer");
                // 0 means the shown statement holds. Division cross-multiplies: with 4 / 8 real, a
                // shown 1 / 2 gives 1 × 8 = 4 × 2, so 0. A shown 4 / 1 gives 32 against 4, so 1.
                bool right = m3.j != Mini3.Sign.Division ? shown == real
                    : shown * (int)Session.Field(m3, "realAnswer1") == real * (int)Session.Field(m3, "resultant1");
                return right ? 0 : 1;
            default:
                var m5 = s.Get<Mini5>();
                // The value sought is element 3 of number, matched against the button texts.
                return Array.FindIndex(m5.a, t => t.text == ((int[])Session.Field(m5, "number"))[3].ToString());
        }
    }

    /// <summary>A button that does not show the right answer, or -1 when all three show it.</summary>
    static int Wrong(Session s, string game, int right)
    {
        Text[] answers = game == "Mini1" ? s.Get<Mini1>().answer : game == "Mini5" ? s.Get<Mini5>().a : null;
        // Mini2 and Mini3 have two buttons, so 1 - right is the other one. Mini1 and Mini5 search
        // buttons 0 to 2 for a text unlike the right one, which skips copies of the answer.
        return answers == null ? 1 - right : Array.FindIndex(answers, 0, 3, t => t.text != answers[right].text);
    }

    /// <summary>A round in play, past the intro, with one right button and one wrong.</summary>
    public static (int right, int wrong) Round(Session s, string game)
    {
        s.Run("click " + game + ".pPlay");
        int right, wrong;
        // Mini1 re-rolls with Restart, the others with Reload. Because of ||, wrong is only worked
        // out once right is found, and the loop exits only with both set.
        while ((right = Right(s, game)) < 0 || (wrong = Wrong(s, game, right)) < 0)
            s.Run("click " + game + (game == "Mini1" ? ".Restart" : ".Reload"), "wait 0");
        return (right, wrong);
    }

    /// <summary>
    /// Turns a name into a type such as 'Mini3, Game' and hands it to Player.Find again on every
    /// Get, never keeping the result.
    /// </summary>
    static Component Game(string game) => Player.Find(Type.GetType(game + ", Game"));

    static T Get<T>(string game, string field) => (T)Game(game).GetType().GetField(field).GetValue(Game(game));

    [Theory]
    [InlineData("Mini1")]
    [InlineData("Mini2")]
    [InlineData("Mini3")]
    [InlineData("Mini5")]
    public void RightAnswerWins(string game)
    {
        using var s = new Session(game);
        var (right, _) = Round(s, game);
        s.Run("click " + game + ".Press " + right, "wait 0.1");
        // A win pays 10 coins and keeps all 5 hearts.
        Assert.Equal(10, Session.Int("coin"));
        Assert.Equal("You Won", Get<Text>(game, "scoreText").text);
        Assert.Equal("Continue", Get<GameObject>(game, "restartButton").GetComponentInChildren<Text>().text);
        Assert.True(Get<Canvas>(game, "winCanvas").enabled);
        Assert.Equal(5, Session.Int("heart", 5));
    }

    [Theory]
    [InlineData("Mini1")]
    [InlineData("Mini2")]
    [InlineData("Mini3")]
    [InlineData("Mini5")]
    public void WrongAnswerLosesAHeart(string game)
    {
        using var s = new Session(game);
        var (_, wrong) = Round(s, game);
        s.Run("click " + game + ".Press " + wrong, "wait 0.1");
        Assert.Equal(4, Session.Int("heart"));
        Assert.Equal("You Lost", Get<Text>(game, "scoreText").text);
        Assert.Equal("-1 Heart", Get<Text>(game, "infoText").text);
        Assert.Equal(0, Session.Int("coin"));
        // A second press on the ended round costs nothing more.
        s.Run("click " + game + ".Press " + wrong);
        Assert.Equal(4, Session.Int("heart"));
    }

    /// <summary>
    /// before and after bracket the timer's end, counted from Play: Mini1 between 9.5 and 10.5 s,
    /// Mini4 between 18.5 and 19.5 s, the others between 8.5 and 9.5 s.
    /// </summary>
    [Theory]
    [InlineData("Mini1", 9.5, 10.5)]
    [InlineData("Mini2", 8.5, 9.5)]
    [InlineData("Mini3", 8.5, 9.5)]
    [InlineData("Mini5", 8.5, 9.5)]
    [InlineData("Mini4", 18.5, 19.5)]
    [InlineData("Mini6", 8.5, 9.5)]
    public void TheTimerLosesAHeart(string game, double before, double after)
    {
        using var s = new Session(game);
        // Twenty seconds on the intro cost no heart, so the timer only starts at Play.
        s.Run("wait 20");
        Assert.Equal(5, Session.Int("heart", 5));
        s.Run("click " + game + ".pPlay", "wait " + before);
        Assert.Equal(5, Session.Int("heart", 5));
        Assert.True(Get<Slider>(game, "timerSlider").value > 0);
        s.Run("wait " + (after - before));
        Assert.Equal(4, Session.Int("heart"));
        Assert.Equal(0, Get<Slider>(game, "timerSlider").value);
        Assert.Equal("You Lost", Get<Text>(game, "scoreText").text);
        Assert.True(Get<GameObject>(game, "restartButton").activeSelf);
    }

    [Theory]
    [InlineData("Mini1", "Restart")]
    [InlineData("Mini2", "Reload")]
    [InlineData("Mini3", "Reload")]
    [InlineData("Mini5", "Reload")]
    public void TheLastHeartEndsTheGame(string game, string restart)
    {
        using var s = new Session("Menu", ("heart", 1));
        s.Run("click mainMenu.Load " + game);
        var (_, wrong) = Round(s, game);
        s.Run("click " + game + ".Press " + wrong);
        Assert.Equal(0, Session.Int("heart", -1));
        Assert.Equal("Game Over\nNeed Hearts to play more", Get<Text>(game, "scoreText").text);
        Assert.Equal("Go to Shop", Get<GameObject>(game, "restartButton").GetComponentInChildren<Text>().text);
        // The ad follows the loss by about 2 s: none by 1.9 s, one by 2.1 s.
        Assert.DoesNotContain("shown", s.Run("wait 1.9"));
        Assert.Contains("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown", s.Run("wait 0.2"));
        // With no hearts left, Restart or Reload goes back to Menu with canvas 6 open.
        s.Run("click " + game + "." + restart, "show");
        Assert.Equal("Menu", Engine.activeScene);
        Assert.True(s.Get<mainMenu>().canvas[6].enabled);
    }

    [Theory]
    [InlineData("Mini4", 20)]
    [InlineData("Mini6", 10)]
    public void TheTimerTakesTheLastHeartThenReloadOpensTheShop(string game, double seconds)
    {
        using var s = new Session("Menu", ("heart", 1));
        s.Run("click mainMenu.Load " + game, "click " + game + ".pPlay", "wait " + seconds);
        Assert.Equal(0, Session.Int("heart", -1));
        Assert.Equal("Go to Shop", Get<GameObject>(game, "restartButton").GetComponentInChildren<Text>().text);
        Assert.Contains("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown", s.Run("wait 2"));
        s.Run("click " + game + ".Reload", "show");
        Assert.Equal("Menu", Engine.activeScene);
        Assert.True(s.Get<mainMenu>().canvas[6].enabled);
    }

    [Theory]
    [InlineData("Mini1", "Restart")]
    [InlineData("Mini4", "Reload")]
    [InlineData("Mini6", "Reload")]
    public void RestartPlaysAgainWithoutTheIntro(string game, string restart)
    {
        using var s = new Session(game);
        // Restart reloads the same game straight into play: the intro canvas stays off and time
        // runs at normal speed.
        s.Run("click " + game + ".pPlay", "click " + game + "." + restart, "show");
        Assert.Equal(game, Engine.activeScene);
        Assert.False(Get<Canvas>(game, "subCanvas").enabled);
        Assert.Equal(1f, Time.timeScale);
    }

    [Theory]
    [InlineData("Mini1")]
    [InlineData("Mini2")]
    [InlineData("Mini3")]
    [InlineData("Mini4")]
    [InlineData("Mini5")]
    [InlineData("Mini6")]
    public void BackShowsAnAdOnlyAfterAPlayedRound(string game)
    {
        using var s = new Session("Menu");
        s.Run("click mainMenu.Load " + game);
        // Back from the intro shows no ad, but after Play it does. Either way one MusicBox is left
        // in Menu.
        Assert.DoesNotContain("shown", s.Run("click " + game + ".Back"));
        Assert.Equal("Menu", Engine.activeScene);
        s.Run("click mainMenu.Load " + game, "click " + game + ".pPlay");
        Assert.Contains("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown", s.Run("click " + game + ".Back"));
        Assert.Equal("Menu", Engine.activeScene);
        Assert.Equal(1, Engine.Objects.Count(o => o.name == "MusicBox"));
    }

    [Fact]
    public void MenuGoesBackWithoutAnAd()
    {
        using var s = new Session("Mini3");
        // Menu leaves without an ad even after Play.
        Assert.DoesNotContain("shown", s.Run("click Mini3.pPlay", "click Mini3.Menu"));
        Assert.Equal("Menu", Engine.activeScene);
    }
}
