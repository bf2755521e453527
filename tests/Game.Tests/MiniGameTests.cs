/*
 * Checks each game's own rules beyond the shared ones in GameTests, reusing its Round and Right to
 * find the buttons. Cases left to chance are sampled over many fresh rounds; others are forced
 * with a set command or Session.SetField after Play. Cards reads Mini4's pairs from the card
 * texts, and Place plays Mini6 by dragging labels in the order the local Value gives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MiniGameTests
{
    [Fact]
    public void Mini1HoldsTimeOnTheIntroAndBlanksWrongAnswers()
    {
        using var s = new Session("Menu");
        // On the intro the slider stays at 1000, and one second of play brings it to 900, which
        // makes a 10 s round.
        s.Run("click mainMenu.Load Mini1", "show", "wait 1");
        var m = s.Get<Mini1>();
        Assert.True(m.subCanvas.enabled);
        Assert.Equal(1000, m.timerSlider.value);
        s.Run("click Mini1.pPlay", "wait 1");
        Assert.Equal(900, m.timerSlider.value);
        var (_, wrong) = GameTests.Round(s, "Mini1");
        m = s.Get<Mini1>();
        string right = m.answer[GameTests.Right(s, "Mini1")].text;
        s.Run("click Mini1.Press " + wrong);
        // After a wrong press, the first three texts with blanks dropped reduce to the right
        // answer alone. The wrong buttons are cleared and a heart is gone.
        Assert.Equal(new[] { right }, m.answer.Take(3).Select(t => t.text).Where(t => t != "").Distinct());
        Assert.Equal("4", m.heartText.text);
    }

    /// <summary>Any of the three parts is hidden and its value can sit on any button; when the timer
    /// runs out, only the right answer stays, wherever it sits.</summary>
    [Fact]
    public void Mini1HidesEveryPartOnEveryButtonAndTheTimerLeavesOnlyTheAnswer()
    {
        using var s = new Session("Mini1");
        s.Run("click Mini1.pPlay");
        var hidden = new HashSet<int>();
        var buttons = new HashSet<int>();
        // 200 restarts collect which part was hidden and which button held the answer; all three
        // of each must turn up.
        for (int round = 0; round < 200; round++)
        {
            hidden.Add((int)Session.Field(s.Get<Mini1>(), "remove"));
            buttons.Add(GameTests.Right(s, "Mini1"));
            s.Run("click Mini1.Restart", "wait 0");
        }
        Assert.Equal(new[] { 0, 1, 2 }, hidden.OrderBy(i => i));
        Assert.Equal(new[] { 0, 1, 2 }, buttons.OrderBy(i => i));
        // Then a round is kept whose answer sits on the button with the hidden part's index, for
        // example the second number hidden and its value on button 1.
        while (GameTests.Right(s, "Mini1") != (int)Session.Field(s.Get<Mini1>(), "remove"))
            s.Run("click Mini1.Restart", "wait 0");
        var m = s.Get<Mini1>();
        string right = m.answer[GameTests.Right(s, "Mini1")].text;
        // 10.5 s runs past the 10 s timer, so the round is lost.
        s.Run("wait 10.5");
        Assert.Equal("You Lost", m.scoreText.text);
        Assert.Equal(new[] { right }, m.answer.Take(3).Select(t => t.text).Where(t => t != "").Distinct());
    }

    [Fact]
    public void Mini2NeverDrawsTwoEqualFractions()
    {
        using var s = new Session("Mini2");
        s.Run("set Mini2.J Rational", "click Mini2.pPlay");
        for (int round = 0; round < 300; round++)
        {
            // Right gives -1 when the two labels have equal value, and the message then names
            // both.
            Assert.True(GameTests.Right(s, "Mini2") >= 0, string.Join(" against ", s.Get<Mini2>().a.Take(2).Select(t => t.text)));
            s.Run("click Mini2.Reload", "set Mini2.J Rational", "wait 0");
        }
    }

    [Theory]
    [InlineData("Natural", "^\\d+$")]
    [InlineData("Rational", "^\\d+/\\d+$")]
    [InlineData("Percentage", "^\\d+%$")]
    public void Mini2JudgesEachKindByValue(string kind, string shown)
    {
        using var s = new Session("Mini2");
        s.Run("set Mini2.J " + kind, "click Mini2.pPlay");
        int right = GameTests.Right(s, "Mini2");
        var m = s.Get<Mini2>();
        // Labels follow the kind's format, for example 7, 3/4 or 40%, and pressing Right's pick
        // pays 10 coins.
        Assert.Matches(shown, m.a[0].text);
        Assert.Matches(shown, m.a[1].text);
        Assert.Contains(m.question.text, new[] { "Which is Bigger?", "Which is Smaller?" });
        s.Run("click Mini2.Press " + right);
        Assert.Equal(10, Session.Int("coin"));
    }

    [Theory]
    [InlineData("Addition", "+")]
    [InlineData("Subtraction", "-")]
    [InlineData("Multiplication", "x")]
    [InlineData("Division", "/")]
    public void Mini3PlaysEachSign(string sign, string shown)
    {
        using var s = new Session("Mini3");
        s.Run("set Mini3.j " + sign, "click Mini3.pPlay");
        Assert.Equal(shown, s.Get<Mini3>().signText.text);
        s.Run("click Mini3.Press " + GameTests.Right(s, "Mini3"));
        Assert.Equal(10, Session.Int("coin"));
    }

    /// <summary>4 / 8 shown as "= 4" (the Difference case, 4 / 1) is a wrong statement; shown as
    /// 4 / 8 or as 1 / 2 it is right.</summary>
    [Theory]
    [InlineData(4, 1, 1)]
    [InlineData(4, 8, 0)]
    [InlineData(1, 2, 0)]
    public void Mini3DivisionNeedsAnEqualFraction(int resultant, int resultant1, int right)
    {
        // Each button gets a fresh session. After Play, the real answer is forced to 4 / 8 and the
        // shown one to resultant / resultant1. By cross-multiplying, 4 / 8 and 1 / 2 make 0 right,
        // and 4 / 1 makes 1 right.
        foreach (int press in new[] { 0, 1 })
        {
            using var s = new Session("Mini3");
            s.Run("set Mini3.j Division", "click Mini3.pPlay");
            var m = s.Get<Mini3>();
            Session.SetField(m, "realAnswer", 4);
            Session.SetField(m, "realAnswer1", 8);
            Session.SetField(m, "resultant", resultant);
            Session.SetField(m, "resultant1", resultant1);
            s.Run("click Mini3.Press " + press);
            Assert.Equal(press == right ? "You Won" : "You Lost", m.scoreText.text);
        }
    }

    /// <summary>
    /// Maps each card text to the indices that show it, for example '7' to [2, 9]. Face down, all
    /// twelve fall under '?'.
    /// </summary>
    static Dictionary<string, List<int>> Cards(Mini4 m) =>
        Enumerable.Range(0, 12).GroupBy(i => m.number[i].GetComponentInChildren<Text>().text).ToDictionary(g => g.Key, g => g.ToList());

    [Fact]
    public void Mini4ShowsSixPairsThenMatchingThemAllWins()
    {
        using var s = new Session("Menu");
        s.Run("click mainMenu.Load Mini4", "click Mini4.pPlay");
        var m = s.Get<Mini4>();
        var pairs = Cards(m);
        Assert.Equal(6, pairs.Count);
        Assert.All(pairs.Values, p => Assert.Equal(2, p.Count));
        // The preview lasts about 3 s: a value still shows at 2.9 s, and every card reads '?' by
        // 3.1 s.
        s.Run("wait 2.9");
        Assert.NotEqual("?", m.number[0].GetComponentInChildren<Text>().text);
        s.Run("wait 0.2");
        Assert.True(Cards(m).Keys.SequenceEqual(new[] { "?" }));
        foreach (var pair in pairs.Values)
        {
            // A matched pair keeps showing its value. The 1.1 s wait outlasts the second in which
            // a match blocks presses.
            s.Run("click Mini4.Press " + pair[0], "click Mini4.Press " + pair[1]);
            Assert.Equal(pairs.First(p => p.Value == pair).Key, m.number[pair[0]].GetComponentInChildren<Text>().text);
            s.Run("wait 1.1");
        }
        Assert.Equal("You Won", m.scoreText.text);
        Assert.Equal(10, Session.Int("coin"));
    }

    [Fact]
    public void Mini4TurnsAMismatchBackAfterASecond()
    {
        using var s = new Session("Mini4");
        s.Run("click Mini4.pPlay");
        var m = s.Get<Mini4>();
        var pairs = Cards(m).Values.ToList();
        // Two cards from different pairs still show at 0.9 s. By 1.1 s both read '?' and can be
        // pressed again, and no heart was lost.
        s.Run("wait 3.1", "click Mini4.Press " + pairs[0][0], "click Mini4.Press " + pairs[1][0], "wait 0.9");
        Assert.NotEqual("?", m.number[pairs[1][0]].GetComponentInChildren<Text>().text);
        s.Run("wait 0.2");
        Assert.Equal("?", m.number[pairs[0][0]].GetComponentInChildren<Text>().text);
        Assert.Equal("?", m.number[pairs[1][0]].GetComponentInChildren<Text>().text);
        Assert.True(m.number[pairs[0][0]].GetComponent<Button>().interactable);
        Assert.Equal(5, Session.Int("heart", 5));
    }

    /// <summary>A pair matched during the preview does not count; nor does one matched after the
    /// timer ran out, though the last match blocked presses for a second just before.</summary>
    [Fact]
    public void Mini4TakesPressesOnlyBetweenThePreviewAndTheEnd()
    {
        using (var s = new Session("Mini4"))
        {
            s.Run("click Mini4.pPlay");
            var m = s.Get<Mini4>();
            var pairs = Cards(m).Values.ToList();
            // The first pair is matched during the preview. Matching the other five afterwards
            // does not win, so the early match never counted.
            s.Run("click Mini4.Press " + pairs[0][0], "click Mini4.Press " + pairs[0][1], "wait 3.1");
            foreach (var pair in pairs.Take(5))
                s.Run("click Mini4.Press " + pair[0], "click Mini4.Press " + pair[1], "wait 1.1");
            Assert.Equal("", m.scoreText.text);
        }
        using (var s = new Session("Mini4"))
        {
            s.Run("click Mini4.pPlay");
            var m = s.Get<Mini4>();
            var pairs = Cards(m).Values.ToList();
            s.Run("wait 3.1");
            foreach (var pair in pairs.Take(4))
                s.Run("click Mini4.Press " + pair[0], "click Mini4.Press " + pair[1], "wait 1.1");
            // Timing from Play: the 3.1 s preview plus four matches at 1.1 s gives 7.5 s, and 11.1
            // s more gives 18.6 s. That is inside the 18.5 to 19.5 s window where Mini4's timer
            // ends; by 19.8 s the round is lost.
            s.Run("wait 11.1", "click Mini4.Press " + pairs[4][0], "click Mini4.Press " + pairs[4][1], "wait 1.2");
            Assert.Equal("You Lost", m.scoreText.text);
            // The sixth pair, matched after the loss, changes nothing and pays nothing.
            s.Run("click Mini4.Press " + pairs[5][0], "click Mini4.Press " + pairs[5][1]);
            Assert.Equal("You Lost", m.scoreText.text);
            Assert.Equal(0, Session.Int("coin"));
        }
    }

    [Fact]
    public void Mini5MakesAllFourKindsOfSeriesWithTheNextTermOnAButton()
    {
        var kinds = new HashSet<string>();
        // Each try is a fresh Mini5, repeated until all four kinds appear or 300 tries pass.
        for (int round = 0; round < 300 && kinds.Count < 4; round++)
        {
            using var s = new Session("Mini5");
            s.Run("click Mini5.pPlay");
            var m = s.Get<Mini5>();
            int[] p = m.p.Take(3).Select(t => int.Parse(t.text)).ToArray();
            // Equal first terms neither rise nor fall, so that round is skipped.
            if (p[0] == p[1])
                continue;
            bool adding = p[1] - p[0] == p[2] - p[1];
            bool rising = p[1] > p[0];
            // Equal steps mean adding, otherwise multiplying, with integer division. So 3, 5, 7
            // gives 9; 2, 4, 8 gives 8 × 2 = 16; and 27, 9, 3 gives 3 / (9 / 3) = 1.
            int next = adding ? p[2] + (p[2] - p[1]) : rising ? p[2] * (p[1] / p[0]) : p[2] / (p[1] / p[2]);
            kinds.Add((adding ? "add" : "multiply") + (rising ? " rising" : " falling"));
            // The button Right finds from number must show the term worked out from p's first
            // three texts.
            int right = GameTests.Right(s, "Mini5");
            Assert.Equal(next.ToString(), m.a[right].text);
        }
        Assert.Equal(4, kinds.Count);
    }

    static string Shown(Text t) => t.text;

    /// <summary>A Mini6 label's value, as Mini6 compares it: fractions rounded to 2 places.</summary>
    static double Value(string t) =>
        t.EndsWith("%") ? double.Parse(t[..^1]) : t.Contains('/') ? Math.Round(double.Parse(t.Split('/')[0]) / double.Parse(t.Split('/')[1]), 2) : double.Parse(t);

    /// <summary>Drags the labels onto the slots, smallest first, or in the reverse order.</summary>
    static void Place(Session s, bool ascending)
    {
        var m = s.Get<Mini6>();
        // Index order by Value: for example 1/2, 1/3 and 1/4 round to 0.5, 0.33 and 0.25, which
        // gives 2, 1, 0. Percentages keep their whole numbers, which sort the same way.
        var order = Enumerable.Range(0, 3).OrderBy(i => Value(m.n[i].text)).ToArray();
        if (!ascending)
            order = order.Reverse().ToArray();
        // Slot k gets the k-th label, so the ascending example drags 'n2 s0' first.
        for (int slot = 0; slot < 3; slot++)
            s.Run("drag n" + order[slot] + " s" + slot);
    }

    [Theory]
    [InlineData("Simple", "^\\d+$")]
    [InlineData("Fraction", "^\\d+/\\d+$")]
    [InlineData("Percentage", "^\\d+%$")]
    public void Mini6WinsWhenTheNumbersAreDraggedInOrder(string kind, string shown)
    {
        using var s = new Session("Menu");
        // h is set before Play. Dragging smallest first wins, pays 10 coins and offers Continue.
        s.Run("click mainMenu.Load Mini6", "set Mini6.h " + kind, "click Mini6.pPlay");
        var m = s.Get<Mini6>();
        Assert.All(m.n, t => Assert.Matches(shown, t.text));
        Place(s, true);
        Assert.Equal("You Won", m.scoreText.text);
        Assert.Equal(10, Session.Int("coin"));
        Assert.True(m.restartButton.activeSelf);
        Assert.Equal("Continue", m.restartButton.GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void Mini6WrongOrderShowsTheRightOneInRed()
    {
        using var s = new Session("Mini6");
        s.Run("set Mini6.h Simple", "click Mini6.pPlay");
        var m = s.Get<Mini6>();
        // Sorts the numbers before the drags, since a dropped label is left blank.
        var sorted = m.n.Select(t => int.Parse(t.text)).OrderBy(v => v).Select(v => v.ToString()).ToArray();
        Place(s, false);
        Assert.Equal(4, Session.Int("heart"));
        // Dropping largest first costs a heart, and the slots then show the ascending order in
        // red.
        Assert.Equal(sorted, m.s.Select(Shown));
        Assert.All(m.s, t => Assert.Equal(Color.red, t.color));
        Assert.False(m.n[0].transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void Mini6FractionLossListsTheFractionsInOrder()
    {
        using var s = new Session("Mini6");
        s.Run("set Mini6.h Fraction", "click Mini6.pPlay");
        var m = s.Get<Mini6>();
        var shown = m.n.Select(Shown).ToArray();
        Place(s, false);
        Assert.Equal(4, Session.Int("heart"));
        Assert.All(m.s, t => Assert.Contains(t.text, shown));
        // After a fraction loss, the slots hold the original texts in ascending rounded value.
        Assert.True(Value(m.s[0].text) <= Value(m.s[1].text) && Value(m.s[1].text) <= Value(m.s[2].text));
    }

    [Fact]
    public void Mini6DropAwayOrOntoAFilledSlotLeavesTheNumber()
    {
        using var s = new Session("Mini6");
        s.Run("set Mini6.h Simple", "click Mini6.pPlay");
        var m = s.Get<Mini6>();
        string n0 = m.n[0].text, n1 = m.n[1].text;
        // Dropping n0 on the panel or on n1 changes nothing. On empty s2 its text moves there and
        // n[0] goes blank. n1 dropped on the now-filled s2 keeps its text and ends at (500, 100,
        // 0).
        s.Run("drag n0 panel");
        Assert.Equal(n0, m.n[0].text);
        s.Run("drag n0 n1");
        Assert.Equal(n0, m.n[0].text);
        Assert.Equal(n1, m.n[1].text);
        s.Run("drag n0 s2");
        Assert.Equal("", m.n[0].text);
        Assert.Equal(n0, m.s[2].text);
        s.Run("drag n1 s2");
        Assert.Equal(n1, m.n[1].text);
        Assert.Equal(n0, m.s[2].text);
        Assert.Equal(new Vector3(500, 100, 0), m.n[1].transform.position);
    }
}
