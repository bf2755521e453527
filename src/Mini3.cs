/*
 * Runs one true-or-false arithmetic round. Start pauses behind an intro canvas on the first entry,
 * starts a repeating timer, builds a problem, and shows a result that may or may not be right.
 * Press compares the shown result with the stored answer and ends the round through _Win or _Lose;
 * both zero the timer and block further presses. A timeout in TickTock also ends in _Lose. Coins,
 * stars and hearts live in PlayerPrefs, and the static firstRun flag survives scene reloads, so
 * Reload skips the intro while Shop and Back reset it.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Mini3 : MonoBehaviour
{
    /// <summary>
    /// Every mini-game shares the same intro, timer, win and lose flow; only the question
    /// differs.
    /// </summary>
    public Canvas subCanvas, mainCanvas;
    public Text starText, coinText, starsText, coinsText, heartText;
    public GameObject musicBox;
    public enum Sign { Addition, Subtraction, Multiplication, Division, Mix };
    /// <summary>
    /// Start replaces Mix with one of the four concrete signs, so Press never sees Mix.
    /// </summary>
    public Sign j = Sign.Mix;
    /// <summary>
    /// For Division, realAnswer and realAnswer1 hold the true fraction's numerator and denominator,
    /// and resultant and resultant1 hold the shown one. resultant1 is only set for Division.
    /// </summary>
    private int firstNumber, secondNumber, resultant, resultant1, realAnswer, realAnswer1;
    /// <summary>
    /// Static, so it survives scene loads. pPlay clears it and Shop and Back set it again, which
    /// decides whether Start shows the intro.
    /// </summary>
    private static bool firstRun = true;
    private enum Possibility { Real0, Real1, Real2, Random, Plus, Difference, Multiplication };
    private Possibility possibility;
    /// <summary>
    /// Operands are drawn from 1 to i, so with 9 they run from 1 to 9.
    /// </summary>
    public int i = 9;
    /// <summary>
    /// Time left as counted down by TickTock. The slider shows it times 100, so 10 gives a full bar
    /// of 1000.
    /// </summary>
    public float k = 10;
    public Slider timerSlider;
    public Text firstText, secondText, resultText, signText;
    public Text infoText;
    public Text scoreText;
    public Canvas winCanvas;
    public GameObject restartButton;
    public AudioClip winClip, loseClip, clickClip, gameOverClip;
    /// <summary>
    /// Cleared by _Win and _Lose so only the first answer counts.
    /// </summary>
    private bool canPress = true;

    public void Shop()
    {
        // Sets mainMenu.shop before loading Menu. It destroys both this scene's musicBox and any
        // object found by the name MusicBox, and resets firstRun so the next entry shows the
        // intro.
        mainMenu.shop = true;
        SceneManager.LoadScene("Menu");
        Destroy(musicBox);
        Destroy(GameObject.Find("MusicBox"));
        firstRun = true;
    }

    public void pPlay()
    {
        // Closes the intro and resumes the time Start froze. Clearing firstRun makes later reloads
        // skip the intro.
        subCanvas.enabled = false;
        Time.timeScale = 1;
        firstRun = false;
    }

    private IEnumerator Info(string info)
    {
        infoText.text = info;
        infoText.fontSize = 32;
        // Moves the message up 0.5 units per step for 240 steps, 120 units in all, waiting at
        // least 0.01 s per step. It then puts the text back at local (0, -100, 0) and empties it;
        // ShowIt reads that empty text as no message running.
        for (int i = 0; i < 240; i++)
        {
            infoText.transform.Translate(0, 0.5f, 0);
            yield return new WaitForSeconds(0.01f);
        }
        infoText.transform.localPosition = new Vector3(0, -100, 0);
        infoText.text = string.Empty;
    }
    public void Back()
    {
        SceneManager.LoadScene("Menu");
        Destroy(musicBox);
        Destroy(GameObject.Find("MusicBox"));
        // An ad is shown only when leaving after pPlay has run since firstRun was last set.
        if (!firstRun)
            Ads.ShowAd();
        firstRun = true;
    }

    public void Menu()
    {
        SceneManager.LoadScene("Menu");
    }

    private void Start()
    {
        timerSlider.maxValue = k * 100;
        timerSlider.value = k * 100;
        coinText.text = "" + PlayerPrefs.GetInt("coin", 0);
        starText.text = "" + PlayerPrefs.GetInt("star", 0);
        heartText.text = "" + PlayerPrefs.GetInt("heart", 5);
        // After a reload that followed pPlay, firstRun is false, so time keeps running and this
        // scene's musicBox is destroyed instead of the intro being shown.
        if (firstRun)
        {
            Time.timeScale = 0;
            subCanvas.enabled = true;
        }
        else { Destroy(musicBox); }

        // TickTock keeps running after a win or loss. Only its k > 0 test stops it from calling
        // _Lose again.
        InvokeRepeating("TickTock", 0.01f, 0.01f);

        // The int overload of Range excludes the upper bound, so this gives 0 to 3, Addition to
        // Division, never Mix.
        if (j == Sign.Mix) { j = (Sign)UnityEngine.Random.Range(0, 4); }
        // Covers all seven Possibility values. For Addition, Real0, Real1, Real2 and Plus all show
        // the sum, so at least four of seven outcomes are correct.
        possibility = (Possibility)UnityEngine.Random.Range(0, 7);
        switch (j)
        {
            case Sign.Addition:
                signText.text = "+";
                firstNumber = UnityEngine.Random.Range(1, i + 1);
                secondNumber = UnityEngine.Random.Range(1, i + 1);
                realAnswer = firstNumber + secondNumber;
                realAnswer1 = firstNumber + secondNumber;
                switch (possibility)
                {
                    case Possibility.Real0:
                    case Possibility.Real1:
                    case Possibility.Real2:
                        resultant = firstNumber + secondNumber;
                        break;
                    case Possibility.Random:
                        // The random value can equal the true answer. Press compares numbers, so
                        // that case counts as a correct result.
                        resultant = UnityEngine.Random.Range(0, i + 1);
                        break;
                    case Possibility.Plus:
                        resultant = firstNumber + secondNumber;
                        break;
                    case Possibility.Multiplication:
                        resultant = firstNumber * secondNumber;
                        break;
                    case Possibility.Difference:
                        resultant = Mathf.Abs(firstNumber - secondNumber);
                        break;
                }
                firstText.text = "" + firstNumber;
                secondText.text = "" + secondNumber;
                resultText.text = "" + resultant;
                break;
            case Sign.Subtraction:
                signText.text = "-";
                firstNumber = UnityEngine.Random.Range(1, i + 1);
                // The upper bound is exclusive, so when firstNumber is above 1 the second operand
                // is smaller and the answer positive. For example, 7 gives a second operand of 1
                // to 6.
                secondNumber = UnityEngine.Random.Range(1, firstNumber);
                realAnswer = firstNumber - secondNumber;
                realAnswer1 = firstNumber - secondNumber;
                switch (possibility)
                {
                    case Possibility.Real0:
                    case Possibility.Real1:
                    case Possibility.Real2:
                        resultant = firstNumber - secondNumber;
                        break;
                    case Possibility.Random:
                        resultant = UnityEngine.Random.Range(0, i + 1);
                        break;
                    case Possibility.Plus:
                        resultant = firstNumber + secondNumber;
                        break;
                    case Possibility.Multiplication:
                        resultant = firstNumber * secondNumber;
                        break;
                    // For Subtraction with a smaller second operand, Difference equals the true
                    // answer: 7 - 3 shows 4.
                    case Possibility.Difference:
                        resultant = Mathf.Abs(firstNumber - secondNumber);
                        break;
                }
                firstText.text = "" + firstNumber;
                secondText.text = "" + secondNumber;
                resultText.text = "" + resultant;
                break;
            case Sign.Multiplication:
                signText.text = "x";
                firstNumber = UnityEngine.Random.Range(1, i + 1);
                // Multiplication's second operand starts at 2.
                secondNumber = UnityEngine.Random.Range(2, i + 1);
                realAnswer = firstNumber * secondNumber;
                realAnswer1 = firstNumber * secondNumber;
                switch (possibility)
                {
                    case Possibility.Real0:
                    case Possibility.Real1:
                    case Possibility.Real2:
                        resultant = firstNumber * secondNumber;
                        break;
                    case Possibility.Random:
                        resultant = UnityEngine.Random.Range(0, i + 1);
                        break;
                    case Possibility.Plus:
                        resultant = firstNumber + secondNumber;
                        break;
                    case Possibility.Multiplication:
                        resultant = firstNumber * secondNumber;
                        break;
                    case Possibility.Difference:
                        resultant = Mathf.Abs(firstNumber - secondNumber);
                        break;
                }
                firstText.text = "" + firstNumber;
                secondText.text = "" + secondNumber;
                resultText.text = "" + resultant;
                break;
            case Sign.Division:
                signText.text = "/";
                firstNumber = UnityEngine.Random.Range(1, i + 1);
                secondNumber = UnityEngine.Random.Range(1, i + 1);
                // No quotient is computed. The true answer is kept as the fraction firstNumber
                // over secondNumber, which Press compares by cross-multiplying.
                realAnswer = firstNumber;
                realAnswer1 = secondNumber;
                switch (possibility)
                {
                    case Possibility.Real0:
                    case Possibility.Real1:
                    case Possibility.Real2:
                        resultant = firstNumber;
                        resultant1 = secondNumber;
                        break;
                    case Possibility.Random:
                        resultant = UnityEngine.Random.Range(0, i + 1);
                        // The shown denominator starts at 1 so the displayed division never
                        // divides by zero.
                        resultant1 = UnityEngine.Random.Range(1, i + 1);
                        break;
                    case Possibility.Plus:
                        resultant = firstNumber + secondNumber;
                        // Plus, Multiplication and Difference use a denominator of 1, so they show
                        // whole numbers.
                        resultant1 = 1;
                        break;
                    case Possibility.Multiplication:
                        resultant = firstNumber * secondNumber;
                        resultant1 = 1;
                        break;
                    case Possibility.Difference:
                        resultant = Mathf.Abs(firstNumber - secondNumber);
                        resultant1 = 1;
                        break;
                }
                firstText.text = "" + firstNumber;
                secondText.text = "" + secondNumber;
                // Shows the quotient rounded to two places, so 7 over 3 shows 2.33. Press checks
                // exact fractions, never this text.
                resultText.text = "" + Math.Round((float)resultant / resultant1, 2);
                break;
        }
    }

    public void Press(int index)
    {
        if (canPress)
        {
            // The click clip plays on each accepted press; _Win or _Lose then swaps the clip on
            // the same AudioSource.
            GetComponent<AudioSource>().clip = clickClip;
            GetComponent<AudioSource>().Play();
            switch (index)
            {
                case 0:
                    // Button 0 claims the shown result is correct. The comparison uses the stored
                    // numbers, not the rounded text; for Division the shown fraction must equal
                    // the true one, in whatever numbers it is written.
                    if ((j != Sign.Division && resultant == realAnswer) || (j == Sign.Division && resultant * realAnswer1 == realAnswer * resultant1))
                        _Win();
                    else StartCoroutine(_Lose());
                    break;
                // Button 1 claims the result is wrong and wins exactly when button 0 would lose.
                // Take Division 6 / 3 with a shown 4 over 2: 4 * 3 = 12 and 6 * 2 = 12, so button
                // 0 wins and button 1 loses.
                case 1:
                    if ((j != Sign.Division && resultant != realAnswer) || (j == Sign.Division && resultant * realAnswer1 != realAnswer * resultant1))
                        _Win();
                    else StartCoroutine(_Lose());
                    break;
            }
        }
    }

    private void TickTock()
    {
        // Each tick takes 0.01 from k and redraws the bar.
        if (k - 1 != 0)
        {
            k -= 0.01f;
            timerSlider.value = k * 100;
        }
        // The round is lost when k falls to 1, so starting at 10 gives about 900 ticks. After _Win
        // or _Lose set k to 0 it only goes lower, so this check never passes again.
        if (k <= 1 && k > 0)
        {
            timerSlider.value = 0;
            CancelInvoke("TickTock");
            StartCoroutine(_Lose());
        }
    }

    private void _Win()
    {
        // Each win adds 10 coins. Range(0, 5) returns 0 to 4, giving a one in five chance of a
        // star.
        PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) + 10);
        coinsText.text = "+10";
        if (UnityEngine.Random.Range(0, 5) == 0)
        {
            PlayerPrefs.SetInt("star", PlayerPrefs.GetInt("star", 0) + 1);
            starsText.text = "+1";
        }

        GetComponent<AudioSource>().clip = winClip;
        GetComponent<AudioSource>().Play();
        // Zeroing k keeps TickTock from losing the round afterwards, since its lose check needs k
        // above 0.
        k = 0;
        timerSlider.value = 0;
        canPress = false;
        scoreText.text = "You Won";
        Invoke("ShowItWin", 0);
        restartButton.GetComponentInChildren<Text>().text = "Continue";
    }

    private IEnumerator _Lose()
    {
        GetComponent<AudioSource>().clip = loseClip;
        GetComponent<AudioSource>().Play();
        k = 0;
        timerSlider.value = 0;
        canPress = false;
        scoreText.text = "You Lost";
        // The result canvas appears 0.75 s later through ShowIt.
        Invoke("ShowIt", 0.75f);
        // With more than one heart, one is taken and shown at once. With exactly one, the last is
        // taken and the round becomes game over with a shop button, game-over music and an ad
        // after 2 s. With none, hearts are left unchanged.
        if (PlayerPrefs.GetInt("heart", 5) > 1)
        {
            PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart", 5) - 1);
            heartText.text = "" + PlayerPrefs.GetInt("heart", 5);
            StartCoroutine(Info("-1 Heart"));
        }
        else if (PlayerPrefs.GetInt("heart", 5) == 1)
        {
            // Info is not started in this branch, so infoText stays empty and ShowIt adds "-1
            // Heart" later. In the branch above, Info is still running at 0.75 s, so ShowIt starts
            // no second message.
            PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart", 5) - 1);
            scoreText.text = "Game Over\nNeed Hearts to play more";
            restartButton.GetComponentInChildren<Text>().text = "Go to Shop";
            GameObject.Find("MusicBox").GetComponent<AudioSource>().clip = gameOverClip;
            GameObject.Find("MusicBox").GetComponent<AudioSource>().Play();
            Invoke("Ad", 2);
        }
        // Widens the scaler's reference width from 570 to 4080 in 40 steps of 90, keeping the
        // height at 560.
        for (int i = 570; i <= 4096; i += 90)
        {
            mainCanvas.gameObject.GetComponent<CanvasScaler>().referenceResolution = new Vector2(i, 560);
            yield return new WaitForSeconds(0.01f);
        }
    }

    private void Ad()
    {
        Ads.ShowAd();
    }

    public void Reload()
    {
        // Replays the scene while hearts remain; firstRun is still cleared, so the intro is
        // skipped. With 0 hearts left after game over, it goes to Shop instead.
        if (PlayerPrefs.GetInt("heart", 5) > 0)
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        else Shop();
    }

    private void ShowIt()
    {
        winCanvas.enabled = true;
        if (infoText.text == string.Empty)
            StartCoroutine(Info("-1 Heart"));
    }

    private void ShowItWin()
    {
        winCanvas.enabled = true;
    }
}
