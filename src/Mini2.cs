/*
 * Runs one round of a "which is bigger or smaller" quiz on two buttons. Start settles the number
 * kind, asks at random for the bigger or the smaller value, and draws two values that differ.
 * Press compares the stored floats for the chosen index and calls _Win or starts the _Lose
 * coroutine. TickTock counts k down in seconds and starts _Lose on a timeout. Coins, stars and
 * hearts persist in PlayerPrefs, and the static firstRun flag controls the intro pause and whether
 * leaving shows an ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Mini2 : MonoBehaviour
{

    public enum NumberKind
    {
        Natural,
        Rational,
        Percentage,
        Mix
    }

    public NumberKind J;
    public Canvas subCanvas;
    public Canvas mainCanvas;
    public Text starText, coinText, starsText, coinsText, heartText;
    public int i = 9;
    public Text question;

    /// <summary>
    /// a[0] shows the first value and a[1] the second; Press treats index 0 and 1 the same way.
    /// </summary>
    public Text[] a = new Text[2];
    public Slider timerSlider;
    /// <summary>
    /// Measured in seconds. TickTock removes 0.01 per 0.01 s call, and the slider shows k * 100.
    /// </summary>
    public float k = 10f;
    public Text scoreText;
    public Canvas winCanvas;
    private bool canPress = true;
    public GameObject restartButton;
    public GameObject MusicBox;
    public AudioClip winClip, loseClip, clickClip, gameOverClip;
    public Text infoText;

    /// <summary>
    /// Static, so it survives reloads. While true, Start pauses time and shows subCanvas. pPlay
    /// clears it, and Shop and Back set it back to true.
    /// </summary>
    private static bool firstRun = true;
    /// <summary>
    /// n0 and n1 are naturals, r0/r1 and r2/r3 are numerator/denominator pairs, and p0 and p1 are
    /// percentages. As floats, r0 / r1 divides in floating point, so 1/3 compares as 0.333 against
    /// 2/5 as 0.4.
    /// </summary>
    private float n0, n1, r0, r1, r2, r3, p0, p1;
    /// <summary>
    /// questionKind 0 asks for the bigger value and 1 for the smaller.
    /// </summary>
    private int mixKind, questionKind;

    public void Shop()
    {
        mainMenu.shop = true;
        firstRun = true;
        SceneManager.LoadScene("Menu");
        Destroy(MusicBox);
        Destroy(GameObject.Find("MusicBox"));
    }

    public void pPlay()
    {
        subCanvas.enabled = false;
        Time.timeScale = 1;
        firstRun = false;
    }

    private IEnumerator Info(string info)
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

    void Start()
    {
        timerSlider.maxValue = k * 100;
        timerSlider.value = k * 100;
        coinText.text = string.Empty + PlayerPrefs.GetInt("coin", 0);
        starText.text = string.Empty + PlayerPrefs.GetInt("star", 0);
        heartText.text = string.Empty + PlayerPrefs.GetInt("heart", 5);
        if (firstRun)
        {
            Time.timeScale = 0;
            subCanvas.enabled = true;
        }
        else
        {
            Destroy(MusicBox);
        }

        // Range(0, 3) returns 0, 1 or 2, so Mix becomes Natural, Rational or Percentage for this
        // load.
        if (J == NumberKind.Mix)
        {
            J = (NumberKind)UnityEngine.Random.Range(0, 3);
        }

        // "which is larger? rational, natural or percentage"
        questionKind = UnityEngine.Random.Range(0, 2);
        if (questionKind == 0)
        {
            question.text = "Which is Bigger?";
        }
        else
        {
            question.text = "Which is Smaller?";
        }

        InvokeRepeating("TickTock", 0.01f, 0.01f);


        switch (J)
        {
            case NumberKind.Natural:
                // n0 is 0..i. DrawSecondNatural then draws n1 as 1..i until it differs from n0, so
                // the two buttons never tie.
                n0 = UnityEngine.Random.Range(0, i + 1);
                DrawSecondNatural();

                a[0].text = string.Empty + n0;
                a[1].text = string.Empty + n1;
                break;
            case NumberKind.Rational:
                r0 = UnityEngine.Random.Range(1, i + 1); // 0 < r0 <= i
                // The denominator is drawn as 1..i, excluding r0, so the first fraction is never
                // exactly 1.
                DrawFirstDenominator();

                // The second fraction is redrawn until its value differs from the first, so equal
                // fractions such as 2/4 and 1/2 never leave both answers wrong.
                do
                {
                    r2 = UnityEngine.Random.Range(0, i + 1);
                    r3 = UnityEngine.Random.Range(1, i + 1);
                } while (r0 * r3 == r2 * r1);
                a[0].text = (int)r0 + "/" + (int)r1;
                a[1].text = (int)r2 + "/" + (int)r3;
                break;
            case NumberKind.Percentage:
                // Range with int arguments excludes 100, so both percentages fall in 1..99 and
                // DrawSecondPercentage keeps them apart.
                p0 = UnityEngine.Random.Range(1, 100);
                DrawSecondPercentage();

                a[0].text = p0 + "%";
                a[1].text = p1 + "%";
                break;
            case NumberKind.Mix:
                mixKind = UnityEngine.Random.Range(0, 3); //choosing which two kinds of numbers are compared
                switch (mixKind)
                {
                    case 0:
                        r0 = UnityEngine.Random.Range(0, i + 1);
                        DrawFirstDenominator();
                        a[0].text = (int)r0 + "/" + (int)r1;

                        p1 = UnityEngine.Random.Range(1, 100);
                        a[1].text = p1 + "%";

                        break;
                    case 1:
                        r0 = UnityEngine.Random.Range(1, i + 1);
                        DrawFirstDenominator();
                        a[0].text = (int)r0 + "/" + (int)r1;

                        n1 = UnityEngine.Random.Range(0, i + 1);
                        a[1].text = string.Empty + n1;
                        break;
                    case 2:
                        n0 = UnityEngine.Random.Range(0, i + 1);
                        a[0].text = string.Empty + n0;

                        p1 = UnityEngine.Random.Range(1, 100);
                        a[1].text = p1 + "%";
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Calls itself again each time r1 comes out equal to r0, so r0 must be drawn first.
    /// </summary>
    private void DrawFirstDenominator()
    {
        r1 = UnityEngine.Random.Range(1, i + 1);
        if (r1 == r0)
        {
            DrawFirstDenominator();
        }
    }


    /// <summary>
    /// n1 starts at 1, so when n0 is 0 the first draw is always accepted.
    /// </summary>
    private void DrawSecondNatural()
    {
        n1 = UnityEngine.Random.Range(1, i + 1);
        if (n1 == n0)
        {
            DrawSecondNatural();
        }
    }


    private void DrawSecondPercentage()
    {
        p1 = UnityEngine.Random.Range(1, 100);
        if (p1 == p0)
        {
            DrawSecondPercentage();
        }
    }

    /// <summary>
    /// For a "bigger" round, index 0 wins when the first value is larger and index 1 when the
    /// second is. Natural, Rational and Percentage values never tie, so exactly one index wins. For
    /// 2/5 and 1/3 in a "smaller" round, 0.4 &gt; 0.333, so only index 1 wins.
    /// </summary>
    public void Press(int index)
    {
        if (canPress)
        {
            GetComponent<AudioSource>().clip = clickClip;
            GetComponent<AudioSource>().Play();
            if (questionKind == 0)
            {
                switch (J)
                {
                    case NumberKind.Natural:
                        if ((index == 0 && n0 > n1) || (index == 1 && n0 < n1))
                        {
                            _Win();
                        }
                        else
                        {
                            StartCoroutine(_Lose());
                        }
                        break;
                    case NumberKind.Rational:
                        if ((index == 0 && r0 / r1 > r2 / r3) || (index == 1 && r0 / r1 < r2 / r3))
                        {
                            _Win();
                        }
                        else
                        {
                            StartCoroutine(_Lose());
                        }
                        break;
                    case NumberKind.Percentage:
                        if ((index == 0 && p0 > p1) || (index == 1 && p0 < p1))
                        {
                            _Win();
                        }
                        else
                        {
                            StartCoroutine(_Lose());
                        }
                        break;
                    case NumberKind.Mix:
                        switch (mixKind)
                        {
                            case 0:
                                if ((index == 0 && r0 / r1 > p1 / 100f) || (index == 1 && r0 / r1 < p1 / 100f))
                                {
                                    _Win();
                                }
                                else
                                {
                                    StartCoroutine(_Lose());
                                }
                                break;
                            case 1:
                                if ((index == 0 && r0 / r1 > n1) || (index == 1 && r0 / r1 < n1))
                                {
                                    _Win();
                                }
                                else
                                {
                                    StartCoroutine(_Lose());
                                }
                                break;
                            case 2:
                                if ((index == 0 && n0 > p1 / 100f) || (index == 1 && n0 < p1 / 100f))
                                {
                                    _Win();
                                }
                                else
                                {
                                    StartCoroutine(_Lose());
                                }
                                break;
                        }
                        break;
                }
            }
            else
            {
                // Same checks with the comparisons reversed, for "Which is Smaller?".
                switch (J)
                {
                    case NumberKind.Natural:
                        if ((index == 0 && n0 < n1) || (index == 1 && n0 > n1))
                        {
                            _Win();
                        }
                        else
                        {
                            StartCoroutine(_Lose());
                        }
                        break;
                    case NumberKind.Rational:
                        if ((index == 0 && r0 / r1 < r2 / r3) || (index == 1 && r0 / r1 > r2 / r3))
                        {
                            _Win();
                        }
                        else
                        {
                            StartCoroutine(_Lose());
                        }
                        break;
                    case NumberKind.Percentage:
                        if ((index == 0 && p0 < p1) || (index == 1 && p0 > p1))
                        {
                            _Win();
                        }
                        else
                        {
                            StartCoroutine(_Lose());
                        }
                        break;
                    case NumberKind.Mix:
                        switch (mixKind)
                        {
                            case 0:
                                if ((index == 0 && r0 / r1 < p1 / 100f) || (index == 1 && r0 / r1 > p1 / 100f))
                                {
                                    _Win();
                                }
                                else
                                {
                                    StartCoroutine(_Lose());
                                }
                                break;
                            case 1:
                                if ((index == 0 && r0 / r1 < n1) || (index == 1 && r0 / r1 > n1))
                                {
                                    _Win();
                                }
                                else
                                {
                                    StartCoroutine(_Lose());
                                }
                                break;
                            case 2:
                                if ((index == 0 && n0 < p1 / 100f) || (index == 1 && n0 > p1 / 100f))
                                {
                                    _Win();
                                }
                                else
                                {
                                    StartCoroutine(_Lose());
                                }
                                break;
                        }
                        break;
                }
            }

        }
    }

    /// <summary>
    /// From the default 10, about 900 calls bring k into (0, 1], and the timeout then cancels the
    /// invoke and starts _Lose. _Win and _Lose set k to 0, after which the first branch only drives
    /// it below 0, so the timeout cannot fire again.
    /// </summary>
    private void TickTock()
    {
        if (k - 1 != 0)
        {
            k -= 0.01f;
            timerSlider.value = k * 100;
        }

        if (k <= 1 && k > 0)
        {
            timerSlider.value = 0;
            CancelInvoke("TickTock");
            StartCoroutine(_Lose());
        }
    }

    /// <summary>
    /// Adds 10 saved coins and, for Range(0, 5) == 0, one star, which happens about one time in
    /// five. Zeroing k stops the countdown, and ShowItWin opens the canvas without the heart float.
    /// </summary>
    private void _Win()
    {
        PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) + 10);
        coinsText.text = "+10";
        if (UnityEngine.Random.Range(0, 5) == 0)
        {
            PlayerPrefs.SetInt("star", PlayerPrefs.GetInt("star", 0) + 1);
            starsText.text = "+1";
        }
        GetComponent<AudioSource>().clip = winClip;
        GetComponent<AudioSource>().Play();
        k = 0;
        timerSlider.value = 0;
        canPress = false;
        scoreText.text = "You Won";
        Invoke("ShowItWin", 0);
        restartButton.GetComponentInChildren<Text>().text = "Continue";
    }

    /// <summary>
    /// Runs as a coroutine so it can animate after the outcome. With more than 1 heart it removes
    /// one and floats "-1 Heart". At exactly 1 it drops to 0, switches to game over and shows an ad
    /// 2 s later.
    /// </summary>
    private IEnumerator _Lose()
    {
        GetComponent<AudioSource>().clip = loseClip;
        GetComponent<AudioSource>().Play();
        k = 0;
        timerSlider.value = 0;
        canPress = false;
        scoreText.text = "You Lost";
        // ShowIt floats "-1 Heart" only when no float is running already, as after the last heart.
        Invoke("ShowIt", 0.75f);
        if (PlayerPrefs.GetInt("heart", 5) > 1)
        {
            PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart", 5) - 1);
            heartText.text = string.Empty + PlayerPrefs.GetInt("heart", 5);
            StartCoroutine(Info("-1 Heart"));
        }
        else if (PlayerPrefs.GetInt("heart", 5) == 1)
        {
            PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart", 5) - 1);
            scoreText.text = "Game Over\nNeed Hearts to play more";
            restartButton.GetComponentInChildren<Text>().text = "Go to Shop";
            GameObject.Find("MusicBox").GetComponent<AudioSource>().clip = gameOverClip;
            GameObject.Find("MusicBox").GetComponent<AudioSource>().Play();
            Invoke("Ad", 2f);
        }
        // Steps the CanvasScaler reference width from 570 to 4080 in 40 steps of 90, one per 0.01
        // s wait, while the height stays at 560.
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

    /// <summary>
    /// Reloads the scene while any heart remains; at 0 hearts it goes to the shop, which also
    /// resets firstRun.
    /// </summary>
    public void Reload()
    {
        if (PlayerPrefs.GetInt("heart", 5) > 0)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        else
        {
            Shop();
        }
    }

    /// <summary>
    /// Shows an ad only when the intro was already dismissed, then resets firstRun so the next
    /// entry shows it.
    /// </summary>
    public void Back()
    {
        SceneManager.LoadScene("Menu");
        Destroy(MusicBox);
        Destroy(GameObject.Find("MusicBox"));
        if (!firstRun)
        {
            Ads.ShowAd();
        }
        firstRun = true;
    }

    public void Menu()
    {
        SceneManager.LoadScene("Menu");
    }

    /// <summary>
    /// Info empties infoText when it finishes, so empty text means no float is running.
    /// </summary>
    private void ShowIt()
    {
        winCanvas.enabled = true;
        if (infoText.text == string.Empty)
            StartCoroutine(Info("-1 Heart"));
    }

    /// <summary>
    /// Invoked by name from _Win; unlike ShowIt, it starts no heart float.
    /// </summary>
    private void ShowItWin()
    {
        winCanvas.enabled = true;
    }
}
