/*
 * Runs one round of an arithmetic quiz. Start draws two operands and an operator allowed by j,
 * then hides one of the three terms of the equation. It fills the three answer buttons with the
 * hidden value, a distractor built from the other terms and a random digit. A repeating TickTock
 * counts down, and Press compares the chosen button's text with the hidden value. Either path ends
 * in Win or Lose, which lock input, zero the timer and reveal winCanvas. Coins, stars and hearts
 * persist in PlayerPrefs, and the static first flag controls the intro pause and whether leaving
 * shows an ad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Mini1 : MonoBehaviour {

    /// <summary>
    /// GenSign casts random ints straight to this enum, so the order Addition, Subtraction,
    /// Multiplication (0, 1, 2) must stay fixed for each signChoice to pick the right subset.
    /// </summary>
    private enum Sign //where signs are used
    {
        Addition,
        Subtraction,
        Multiplication
    }

    /// <summary>
    /// Each later choice widens the range GenSign draws from by one operator: Add allows only
    /// Addition, Add_Sub adds Subtraction, and Add_Sub_Mult adds Multiplication.
    /// </summary>
    public enum signChoice
    {
        Add,
        Add_Sub,
        Add_Sub_Mult
    }

    public signChoice j;
    public Canvas subCanvas;
    public Text starText, coinText, starsText, coinsText, heartText;//star and coin text tells how many star and coin player have

    /// <summary>
    /// The bound is inclusive, because every draw uses Range(.., i + 1); with the default 9,
    /// operands reach 9.
    /// </summary>
    public int i = 9;//random numbers go from 0 to i

    public GameObject musicBox;
    /// <summary>
    /// Static, so it survives scene reloads. While true, Start pauses time and shows subCanvas.
    /// pPlay clears it, and Shop and Back set it back to true.
    /// </summary>
    private static Boolean first = true;

    public Slider timerSlider;//slider shows time left.
    /// <summary>
    /// Start multiplies this by 100 to turn it into a tick count, and TickTock removes one tick per
    /// 0.01 s call, so the default 10 becomes 1000 ticks.
    /// </summary>
    public float k = 10f; //timer 10 seconds.

    private int firstNumber;
    private int secondNumber;// two number(random)
    /// <summary>
    /// Held as a float but only ever given integer results; Press and Lose compare its ToString
    /// with button text, and 12f prints as "12".
    /// </summary>
    private float resultNumber;//result number(random)


    public Text firstText, secondText, resultText;//where "qustion" shows
    public Text[] answer;//all answers[3]
    private Sign sign;//for switch to print qustion
    /// <summary>
    /// 0 hides firstNumber, 1 hides secondNumber, 2 hides the result. Start, Press, TickTock and
    /// Lose all switch on it, so these meanings must match everywhere.
    /// </summary>
    private int remove; //where the qustion is

    public Text signText;//a "sign" text on canvas (GameObject -> Text)
    public Text scoreText;//where the srore text is
    public Canvas winCanvas;
    /// <summary>
    /// Win and Lose clear it, so later clicks do nothing until the scene is loaded again, which
    /// resets it to true.
    /// </summary>
    private bool canPress = true;
    public Text infoText; //shows info such as lost hearts

    /// <summary>
    /// Win relabels its text "Continue", and Lose relabels it "Go to Shop" when the last heart is
    /// spent; Restart then decides between reloading and the shop.
    /// </summary>
    public GameObject restartButton;//changes to contirue after player solve the qustion

    public AudioClip winClip, loseClip, clickClip, gameOverClip;

    /// <summary>
    /// Sets the static mainMenu.shop flag before loading Menu and resets first so the next game
    /// opens with the intro. It destroys both the referenced musicBox and any object named
    /// "MusicBox".
    /// </summary>
    public void Shop()
    {
        mainMenu.shop = true;
        first = true;
        SceneManager.LoadScene("Menu");
        Destroy(musicBox);
        Destroy(GameObject.Find("MusicBox"));
    }

    /// <summary>
    /// Undoes the pause Start applies on a first run. Clearing first means later reloads skip the
    /// intro and destroy their own musicBox.
    /// </summary>
    public void pPlay()
    {
        subCanvas.enabled = false;
        Time.timeScale = 1;
        first = false;
    }

    /// <summary>
    /// Moves the text up 0.5 units on each of 240 steps with a 0.01 s wait, so it rises 120 units
    /// over at least 2.4 s. It then snaps back to local y -100 and empties. The loop variable i
    /// hides the field i here.
    /// </summary>
    private IEnumerator Info(string info) //shows info text floating up
    {
        infoText.text = info;
        infoText.fontSize = 32;
        for (int i = 0; i < 240; i++)
        {
            infoText.transform.Translate(0, 0.5f, 0f);
            yield return new WaitForSeconds(0.01f);
        }
        infoText.transform.localPosition = new Vector3(0, -100, 0);
        infoText.text = string.Empty;
    }

    /// <summary>
    /// Shows an ad only when the intro had already been dismissed (first is false), then resets
    /// first so the next entry shows the intro again.
    /// </summary>
    public void Back()
    {
        SceneManager.LoadScene("Menu");
        Destroy(musicBox);
        Destroy(GameObject.Find("MusicBox")); //findint and destroying external clip
        if (!first)
        {
            Ads.ShowAd();
        }
        first = true;
    }

    public void Menu()
    {
        SceneManager.LoadScene("Menu");
    }
    /// <summary>
    /// The draw is stored in the field as well as returned; Start ignores the return and reads
    /// secondNumber. endingValue is exclusive.
    /// </summary>
    private int SecondNumber(int startingValue, int endingValue) //making random second number
    {
        secondNumber = UnityEngine.Random.Range(startingValue, endingValue);
        return secondNumber;
    }

    /// <summary>
    /// Called every 0.01 s through InvokeRepeating. Each call lowers k by one until k reaches 1,
    /// which counts as a timeout. From 1000, 999 calls bring k to 1, and the next call runs
    /// Lose(-1), which sets k to 0. At 0 neither branch matches, so the countdown stops without
    /// cancelling the invoke.
    /// </summary>
    private void TickTock() //timer
    {
        if (k > 1)
        {
            k--;
            timerSlider.value = k;
        }
        else if (k <= 1 && k > 0)
        {
            // Each remove value leads to Lose. The index -1 tells Lose that no button was
            // pressed, so it blanks every button but the correct one.
            switch (remove)
            {
                case 0:
                    Lose(-1);
                    break;
                case 1:
                    Lose(-1);
                    break;
                case 2:
                    Lose(-1);
                    break;
            }
        }
    }

    /// <summary>
    /// Range with int arguments excludes the maximum. Range(0, 1) therefore returns only 0
    /// (Addition), Range(0, 2) returns 0 or 1, and Range(0, 3) returns 0, 1 or 2.
    /// </summary>
    private void GenSign()
    {
        switch (j)
        {
            case signChoice.Add:
                sign = (Sign)UnityEngine.Random.Range(0, 1);
                break;
            case signChoice.Add_Sub:
                sign = (Sign)UnityEngine.Random.Range(0, 2);
                break;
            case signChoice.Add_Sub_Mult:
                sign = (Sign)UnityEngine.Random.Range(0, 3);
                break;
        }
    }


    /// <summary>
    /// k must be scaled before the slider is set, so that maxValue and value start at the full tick
    /// count. Hearts default to 5, and coins and stars default to 0.
    /// </summary>
    void Start()
    {
        k *= 100;
        timerSlider.maxValue = k;
        timerSlider.value = k;
        coinText.text = string.Empty + PlayerPrefs.GetInt("coin", 0);
        starText.text = string.Empty + PlayerPrefs.GetInt("star", 0);
        heartText.text = string.Empty + PlayerPrefs.GetInt("heart", 5);
        InvokeRepeating("TickTock", 0.01f, 0.01f);
        // A first run freezes time until pPlay. Later loads destroy this scene's musicBox, and
        // Lose and Back still look up an object named "MusicBox" by name.
        if (first)
        {
            Time.timeScale = 0;
            subCanvas.enabled = true;
        }
        else
        {
            Destroy(musicBox);
        }

        GenSign();

        // Range with ints excludes the upper bound, so remove is 0, 1 or 2: the first number,
        // the second or the result is hidden.
        remove = UnityEngine.Random.Range(0, 3);

        // firstNumber falls in 0..i. Subtraction and Multiplication redraw it as 1..i.
        firstNumber = UnityEngine.Random.Range(0, i + 1);

        switch (sign)
        {
            case Sign.Addition:
                // The second operand is 1..i, so with i = 9 the sum is at most 18; for example, 4
                // + 7 = 11.
                SecondNumber(1, i + 1);
                signText.text = "+";
                resultNumber = firstNumber + secondNumber;
                switch (remove)
                {
                    case 0:
                        // The correct value goes on button 0, 1 or 2. The checks below find which
                        // button was filled and fill the other two, relying on the buttons starting
                        // with empty text.
                        answer[UnityEngine.Random.Range(0, 3)].text = string.Empty + firstNumber;
                        if (answer[0].text != string.Empty)
                        {
                            // With 4 + 7 = 11 and 4 hidden, this distractor is 7 + 11 = 18.
                            // Range(0, 9) on the next line yields 0 to 8.
                            answer[1].text = string.Empty + (secondNumber + resultNumber);
                            answer[2].text = string.Empty + UnityEngine.Random.Range(0, 9);//any integer number
                        }
                        else if (answer[1].text != string.Empty)
                        {
                            answer[2].text = string.Empty + (secondNumber + resultNumber);
                            answer[0].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        else
                        {
                            answer[0].text = string.Empty + (secondNumber + resultNumber);
                            answer[1].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        secondText.text = string.Empty + secondNumber;
                        resultText.text = string.Empty + resultNumber;
                        break;

                    case 1:
                        // The hidden second operand takes a random button, and the same
                        // fill-the-other-two check as case 0 follows.
                        answer[UnityEngine.Random.Range(0, 3)].text = string.Empty + secondNumber;
                        if (answer[0].text != string.Empty)
                        {
                            // With 4 + 7 = 11 and 7 hidden, this distractor is 4 + 11 = 15.
                            answer[1].text = string.Empty + (firstNumber + resultNumber);
                            answer[2].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        else if (answer[1].text != string.Empty)
                        {
                            answer[2].text = string.Empty + (firstNumber + resultNumber);
                            answer[0].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        else
                        {
                            answer[0].text = string.Empty + (firstNumber + resultNumber);
                            answer[1].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        firstText.text = string.Empty + firstNumber;
                        resultText.text = string.Empty + resultNumber;
                        break;

                    case 2:
                        answer[UnityEngine.Random.Range(0, 3)].text = string.Empty + resultNumber;
                        if (answer[0].text != string.Empty)
                        {
                            answer[1].text = string.Empty + (firstNumber + secondNumber);
                            answer[2].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        else if (answer[1].text != string.Empty)
                        {
                            answer[2].text = string.Empty + (firstNumber + secondNumber);
                            answer[0].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        else
                        {
                            answer[0].text = string.Empty + (firstNumber + secondNumber);
                            answer[1].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        firstText.text = string.Empty + firstNumber;
                        secondText.text = string.Empty + secondNumber;
                        break;
                }
                break;

            case Sign.Subtraction:
                // Range(1, firstNumber) keeps secondNumber below firstNumber so the result is
                // never negative. firstNumber is at least 1; when it is 1, Unity returns the
                // minimum instead, and the result is 0.
                firstNumber = UnityEngine.Random.Range(1, i + 1);
                SecondNumber(1, firstNumber);
                signText.text = "-";
                resultNumber = firstNumber - secondNumber;
                switch (remove)
                {
                    case 0:
                        // With 7 - 3 = 4 and 7 hidden, the distractor on the matching line is |3 -
                        // 4| = 1.
                        answer[UnityEngine.Random.Range(0, 3)].text = string.Empty + firstNumber;
                        if (answer[0].text != string.Empty)
                        {
                            answer[1].text = string.Empty + Mathf.Abs(secondNumber - resultNumber);
                            answer[2].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        else if (answer[1].text != string.Empty)
                        {
                            answer[2].text = string.Empty + Mathf.Abs(secondNumber - resultNumber);
                            answer[0].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        else
                        {
                            answer[0].text = string.Empty + Mathf.Abs(secondNumber - resultNumber);
                            answer[1].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        secondText.text = string.Empty + secondNumber;
                        resultText.text = string.Empty + resultNumber;
                        break;

                    case 1:
                        // With 7 - 3 = 4 and 3 hidden, the distractor is 7 + 4 = 11. Mathf.Abs
                        // changes nothing here, since both terms are non-negative.
                        answer[UnityEngine.Random.Range(0, 3)].text = string.Empty + secondNumber;
                        if (answer[0].text != string.Empty)
                        {
                            answer[1].text = string.Empty + Mathf.Abs(firstNumber + resultNumber);
                            answer[2].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        else if (answer[1].text != string.Empty)
                        {
                            answer[2].text = string.Empty + Mathf.Abs(firstNumber + resultNumber);
                            answer[0].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        else
                        {
                            answer[0].text = string.Empty + Mathf.Abs(firstNumber + resultNumber);
                            answer[1].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        firstText.text = string.Empty + firstNumber;
                        resultText.text = string.Empty + resultNumber;
                        break;

                    case 2:
                        // With 7 - 3 = 4 and 4 hidden, the distractor is 7 + 3 = 10.
                        answer[UnityEngine.Random.Range(0, 3)].text = string.Empty + resultNumber;
                        if (answer[0].text != string.Empty)
                        {
                            answer[1].text = string.Empty + Mathf.Abs(firstNumber + secondNumber);
                            answer[2].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        else if (answer[1].text != string.Empty)
                        {
                            answer[2].text = string.Empty + Mathf.Abs(firstNumber + secondNumber);
                            answer[0].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        else
                        {
                            answer[0].text = string.Empty + Mathf.Abs(firstNumber + secondNumber);
                            answer[1].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        firstText.text = string.Empty + firstNumber;
                        secondText.text = string.Empty + secondNumber;
                        break;
                }
                break;

            case Sign.Multiplication:
                // The first operand is redrawn as 1..i and the second as 2..i, so the product runs
                // from 2 up to i * i (81 for i = 9).
                firstNumber = UnityEngine.Random.Range(1, i + 1);
                SecondNumber(2, i + 1);
                signText.text = "x";
                resultNumber = firstNumber * secondNumber;
                switch (remove)
                {
                    case 0:
                        answer[UnityEngine.Random.Range(0, 3)].text = string.Empty + firstNumber;
                        if (answer[0].text != string.Empty)
                        {
                            // With 3 x 4 = 12 and 3 hidden, this distractor is 4 * 12 = 48.
                            answer[1].text = string.Empty + (secondNumber * resultNumber);
                            answer[2].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        else if (answer[1].text != string.Empty)
                        {
                            // Without parentheses, * still binds tighter than +, so the number is
                            // multiplied before it is turned into text, as on the parenthesised
                            // line above.
                            answer[2].text = string.Empty + secondNumber * resultNumber;
                            answer[0].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        else
                        {
                            answer[0].text = string.Empty + secondNumber * resultNumber;
                            answer[1].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        secondText.text = string.Empty + secondNumber;
                        resultText.text = string.Empty + resultNumber;
                        break;

                    case 1:
                        answer[UnityEngine.Random.Range(0, 3)].text = string.Empty + secondNumber;
                        if (answer[0].text != string.Empty)
                        {
                            // With 3 x 4 = 12 and 4 hidden, the distractor is 3 * 12 = 36.
                            answer[1].text = string.Empty + firstNumber * resultNumber;
                            answer[2].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        else if (answer[1].text != string.Empty)
                        {
                            answer[2].text = string.Empty + firstNumber * resultNumber;
                            answer[0].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        else
                        {
                            answer[0].text = string.Empty + firstNumber * resultNumber;
                            answer[1].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        firstText.text = string.Empty + firstNumber;
                        resultText.text = string.Empty + resultNumber;
                        break;

                    case 2:
                        answer[UnityEngine.Random.Range(0, 3)].text = string.Empty + resultNumber;
                        if (answer[0].text != string.Empty)
                        {
                            answer[1].text = string.Empty + firstNumber * secondNumber;
                            answer[2].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        else if (answer[1].text != string.Empty)
                        {
                            answer[2].text = string.Empty + firstNumber * secondNumber;
                            answer[0].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        else
                        {
                            answer[0].text = string.Empty + firstNumber * secondNumber;
                            answer[1].text = string.Empty + UnityEngine.Random.Range(0, 9);
                        }
                        firstText.text = string.Empty + firstNumber;
                        secondText.text = string.Empty + secondNumber;
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// index is the button position, 0 to 2. The match is textual: the button text written in Start
    /// by string.Empty + value must equal the hidden value's ToString. Both use default formatting,
    /// so a correct pick always matches.
    /// </summary>
    public void Press(int index)//oncklick
    {
        if (canPress)
        {
            GetComponent<AudioSource>().clip = clickClip;
            GetComponent<AudioSource>().Play();
            switch (remove)//comparing
            {
                case 0:
                    if (answer[index].text == firstNumber.ToString())
                    {
                        Win();
                    }
                    else
                    {
                        Lose(index);
                    }
                    break;

                case 1:
                    if (answer[index].text == secondNumber.ToString())
                    {
                        Win();
                    }
                    else
                    {
                        Lose(index);
                    }
                    break;

                case 2:
                    if (answer[index].text == resultNumber.ToString())
                    {
                        Win();
                    }
                    else
                    {
                        Lose(index);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Coins are saved at once, but only coinsText and starsText show the gain here; coinText and
    /// starText keep the counts read in Start. Range(0, 5) returns 0 to 4, so a star drops about
    /// one time in five.
    /// </summary>
    private void Win()
    {
        PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) + 10);//applying to all games, not only this one
        coinsText.text = "+10";
        if (UnityEngine.Random.Range(0, 5) == 0)//1/5 star drop
        {
            PlayerPrefs.SetInt("star", PlayerPrefs.GetInt("star", 0) + 1);
            starsText.text = "+1";
        }
        GetComponent<AudioSource>().clip = winClip;
        GetComponent<AudioSource>().Play();
        canPress = false;
        // Zeroing k stops TickTock, since k then matches neither of its branches.
        k = 0;
        timerSlider.value = 0;
        scoreText.text = "You Won";
        Invoke("ShowIt", 0);
        restartButton.GetComponentInChildren<Text>().text = "Continue";
    }

    /// <summary>
    /// index is -1 when TickTock times out. The win canvas appears after 2 s, so the revealed
    /// answer shows first.
    /// </summary>
    private void Lose(int index)//player chose wrong button
    {
        GetComponent<AudioSource>().clip = loseClip;
        GetComponent<AudioSource>().Play();
        canPress = false;
        k = 0;
        timerSlider.value = 0;
        scoreText.text = "You Lost";
        Invoke("ShowIt", 2f);
        // With 3 hearts, the count drops to 2 and "-1 Heart" floats up. With exactly 1, it drops
        // to 0 and the round becomes game over with an ad 2 s later. At 0 neither branch runs.
        if (PlayerPrefs.GetInt("heart", 5) > 1)
        {
            PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart", 5) - 1);
            heartText.text = string.Empty + PlayerPrefs.GetInt("heart", 5);
            StartCoroutine(Info("-1 Heart"));
        }
        else if (PlayerPrefs.GetInt("heart", 5) == 1) //last heart => game over
        {
            PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart", 5) - 1);
            restartButton.GetComponentInChildren<Text>().text = "Go to Shop";
            scoreText.text = "Game Over\nNeed Hearts to play more";
            GameObject.Find("MusicBox").GetComponent<AudioSource>().clip = gameOverClip;
            GameObject.Find("MusicBox").GetComponent<AudioSource>().Play();
            Invoke("Ad", 2f); //ad
        }
        // After a wrong pick or a timeout (index -1), every button except the correct one is
        // blanked. When the pick was right, nothing is cleared.
        switch (remove) // only showing right answer, not others
        {
            case 0:
                // The index >= 0 test keeps answer[-1] from being read after a timeout.
                if (index >= 0 && answer[index].text == firstNumber.ToString())
                {

                }
                else
                {
                    // The loop variable i hides the field i. Any button whose text equals the
                    // correct value stays visible.
                    for (int i = 0; i < 3; i++)
                    {
                        if (answer[i].text != firstNumber.ToString())
                        {
                            answer[i].text = string.Empty;
                        }
                    }
                }
                break;

            case 1:
                if (index >= 0 && answer[index].text == secondNumber.ToString())
                {

                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (answer[i].text != secondNumber.ToString())
                        {
                            answer[i].text = string.Empty;
                        }
                    }
                }
                break;

            case 2:
                if (index >= 0 && answer[index].text == resultNumber.ToString())
                {

                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (answer[i].text != resultNumber.ToString())
                        {
                            answer[i].text = string.Empty;
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Wrapper so that Invoke can run the ad by name after a delay.
    /// </summary>
    private void Ad()
    {
        Ads.ShowAd();
    }

    /// <summary>
    /// While any heart remains, the same scene reloads, and the static first flag then decides
    /// whether the intro shows. At 0 hearts the player is sent to the shop, which also resets
    /// first.
    /// </summary>
    public void Restart()
    {
        if (PlayerPrefs.GetInt("heart", 5) > 0)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name );
        }
        else
        {
            Shop();
        }
    }

    /// <summary>
    /// Invoked by name: from Win with no delay and from Lose after 2 s.
    /// </summary>
    private void ShowIt()
    {
        winCanvas.enabled = true;
    }

}
