/*
 * Runs a timed ordering round. Generate draws three distinct whole numbers, fractions or
 * percentages, picking the kind at random for Mix, and lists them in the n texts. Once all three n
 * texts are empty, DoCheck runs Check, which compares the s texts with the values in ascending
 * order and ends in _Win or _Lose; TickTock also calls _Lose when time runs out. _Lose writes the
 * correct order into s in red. Hearts, coins and stars are kept in PlayerPrefs, and the static
 * firstRun flag governs the intro pause and the ad on leaving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class Mini6 : MonoBehaviour
{
    /// <summary>
    /// Static so it keeps its value across reloads; Shop and Back set it back to true, and pPlay
    /// clears it.
    /// </summary>
    private static bool firstRun = true;
    public Type h;
    public int I = 9;
    public int j = 99;
    public Canvas subCanvas;
    public Text starText;
    public Text coinText, heartText;
    public GameObject musicBox;
    public Slider timerSlider;
    public float k = 10f;
    public Text scoreText;
    public GameObject restartButton;
    public Text[] n;
    public Text[] s;
    /// <summary>
    /// Holds the plain values or numerators in the order Generate drew them; Check and _Lose sort
    /// it in place for Simple and Percentage rounds.
    /// </summary>
    private List<int> number = new List<int>();
    /// <summary>
    /// Filled only in Fraction rounds, with one denominator per entry of number at the same index.
    /// </summary>
    private List<int> denominators = new List<int>();
    public AudioClip winClip, loseClip, clickClip, gameOverClip;

    public Text infoText;

    /// <summary>
    /// Mix is only a request: Generate replaces it with one of the other three kinds, so Check and
    /// _Lose never see it.
    /// </summary>
    public enum Type { Simple, Fraction, Percentage, Mix }

    public void Shop()
    {
        mainMenu.shop = true;
        SceneManager.LoadScene("Menu");
        Destroy(musicBox);
        Destroy(GameObject.Find("MusicBox"));
        firstRun = true;
    }

    public void pPlay()
    {
        subCanvas.enabled = false;
        Time.timeScale = 1;
        firstRun = false;
    }

    IEnumerator Info(string info)
    {
        infoText.text = info;
        infoText.fontSize = 32;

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
        if (!firstRun)
            Ads.ShowAd();
        firstRun = true;
    }

    /// <summary>
    /// Each 0.01 s tick takes 0.01 off k until k falls in (0, 1]; then ticking stops and the round
    /// is lost. _Win and _Lose set k to 0 so that test cannot fire again.
    /// </summary>
    void TickTock()
    {
        if (k - 1 != 0)
        {
            k -= .01f;
            timerSlider.value = k * 100;
        }

        if (k <= 1 && k > 0)
        {
            timerSlider.value = 0;
            CancelInvoke("TickTock");
            _Lose();
        }
    }

    /// <summary>
    /// Adds 10 coins and, when Random.Range(0, 5) returns 0 (one draw in five), a star, refreshing
    /// both labels from PlayerPrefs.
    /// </summary>
    void _Win()
    {
        PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) + 10); coinText.text = "" + PlayerPrefs.GetInt("coin", 0);
        if (UnityEngine.Random.Range(0, 5) == 0) { PlayerPrefs.SetInt("star", PlayerPrefs.GetInt("star", 0) + 1); starText.text = "" + PlayerPrefs.GetInt("star", 0); }
        GetComponent<AudioSource>().clip = winClip; GetComponent<AudioSource>().Play();
        k = 0; timerSlider.value = 0;
        scoreText.text = "You Won";
        n[1].transform.parent.gameObject.SetActive(false);
        restartButton.SetActive(true);
        restartButton.GetComponentInChildren<Text>().text = "Continue";
    }

    /// <summary>
    /// Above one heart it takes a heart and starts the floating "-1 Heart" message. At exactly one
    /// it drops hearts to zero, shows game over, relabels the restart button for the shop, plays
    /// the game-over clip and calls Ad after two seconds. In both cases it then reveals the answer.
    /// </summary>
    void _Lose()
    {
        GetComponent<AudioSource>().clip = loseClip;
        GetComponent<AudioSource>().Play();
        k = 0;
        timerSlider.value = 0;
        n[1].transform.parent.gameObject.SetActive(false);
        restartButton.SetActive(true);
        if (PlayerPrefs.GetInt("heart", 5) > 1)
        {
            scoreText.text = "You Lost";
            PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart", 5) - 1);
            heartText.text = "" + PlayerPrefs.GetInt("heart", 5);
            StartCoroutine(Info("-1 Heart"));
        }
        else if (PlayerPrefs.GetInt("heart", 5) == 1)
        {
            scoreText.text = "Game Over\nNeed Hearts to play more";
            PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart", 5) - 1);
            heartText.text = "" + PlayerPrefs.GetInt("heart", 5);
            restartButton.GetComponentInChildren<Text>().text = "Go to Shop";
            GameObject.Find("MusicBox").GetComponent<AudioSource>().clip = gameOverClip;
            GameObject.Find("MusicBox").GetComponent<AudioSource>().Play();
            Invoke("Ad", 2);
        }
        // The s texts are overwritten with the correct ascending order, and each n text is set to
        // a single space rather than emptied, so DoCheck cannot call Check again.
        s[0].color = Color.red;
        s[1].color = Color.red;
        s[2].color = Color.red;
        switch (h)
        {
            case Type.Simple:
                number.Sort();
                s[0].text = number[0].ToString();
                s[1].text = number[1].ToString();
                s[2].text = number[2].ToString();
                n[0].text = " ";
                n[1].text = " ";
                n[2].text = " ";
                break;
            case Type.Percentage:
                number.Sort();
                s[0].text = number[0] + "%";
                s[1].text = number[1] + "%";
                s[2].text = number[2] + "%";
                n[0].text = " ";
                n[1].text = " ";
                n[2].text = " ";
                break;
            // Fractions are ranked by value rounded to two decimals and matched back by comparing
            // those rounded values as strings. For example, 3/4, 0/7 and 5/2 round to 0.75, 0 and
            // 2.5 and are shown as 0/7, 3/4, 5/2.
            case Type.Fraction:
                List<double> sorted = new List<double>();
                sorted.Add(Math.Round((double)number[0] / denominators[0], 2));
                sorted.Add(Math.Round((double)number[1] / denominators[1], 2));
                sorted.Add(Math.Round((double)number[2] / denominators[2], 2));
                sorted.Sort();
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Round((double)number[i] / denominators[i], 2).ToString() == sorted[0].ToString())
                        s[0].text = number[i] + "/" + denominators[i];
                }
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Round((double)number[i] / denominators[i], 2).ToString() == sorted[1].ToString())
                        s[1].text = number[i] + "/" + denominators[i];
                }
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Round((double)number[i] / denominators[i], 2).ToString() == sorted[2].ToString())
                        s[2].text = number[i] + "/" + denominators[i];
                }
                n[0].text = " ";
                n[1].text = " ";
                n[2].text = " ";
                break;
        }
    }

    private void Ad()
    {
        Ads.ShowAd();
    }

    public void Reload()
    {
        // With hearts left it reloads this scene; at zero it sends the player to the shop,
        // matching the "Go to Shop" label set by _Lose.
        if (PlayerPrefs.GetInt("heart", 5) > 0)
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        else
            Shop();
    }

    /// <summary>
    /// Runs Check only when all three n texts are empty; after a loss they each hold a space, so
    /// later calls do nothing.
    /// </summary>
    public void DoCheck()
    {
        if (n[0].text == string.Empty && n[1].text == string.Empty && n[2].text == string.Empty)
            Check();
    }

    /// <summary>
    /// Sets up the timer and labels, pauses behind the intro canvas on a first run, starts the 0.01
    /// s countdown and draws this round's values for the kind set in h.
    /// </summary>
    void Start()
    {
        timerSlider.maxValue = k * 100;
        timerSlider.value = k * 100;
        coinText.text = "" + PlayerPrefs.GetInt("coin", 0);
        starText.text = "" + PlayerPrefs.GetInt("star", 0);
        heartText.text = "" + PlayerPrefs.GetInt("heart", 5);
        if (firstRun)
        {
            Time.timeScale = 0;
            subCanvas.enabled = true;
        }
        else
        {
            Destroy(musicBox);
        }
        InvokeRepeating("TickTock", 0.01f, 0.01f);

        Generate(h);
    }

    public void Check()
    {
        // Each kind checks slots in order 0, 1, 2, and the first mismatch calls _Lose. Simple and
        // Percentage compare exact text against the sorted list, with a "%" suffix for
        // percentages.
        switch (h)
        {
            case Type.Simple:
                number.Sort();
                if (s[0].text == number[0].ToString())
                    if (s[1].text == number[1].ToString())
                        if (s[2].text == number[2].ToString())
                            _Win();
                        else _Lose();
                    else _Lose();
                else _Lose();
                break;
            case Type.Fraction:
                // Both sides are rounded to two decimals as floats, so fractions with equal
                // rounded values, such as 1/3 and 2/6 (both 0.33), count as interchangeable.
                List<float> sorted = new List<float>();
                sorted.Add((float)Math.Round((float)number[0] / denominators[0], 2));
                sorted.Add((float)Math.Round((float)number[1] / denominators[1], 2));
                sorted.Add((float)Math.Round((float)number[2] / denominators[2], 2));
                sorted.Sort();

                if (GetFloat(s[0].text) == sorted[0])
                    if (GetFloat(s[1].text) == sorted[1])
                        if (GetFloat(s[2].text) == sorted[2])
                            _Win();
                        else _Lose();
                    else { _Lose(); }
                else { _Lose(); }
                break;
            case Type.Percentage:
                number.Sort();
                if (s[0].text == number[0].ToString() + "%")
                    if (s[1].text == number[1].ToString() + "%")
                        if (s[2].text == number[2].ToString() + "%")
                            _Win();
                        else _Lose();
                    else _Lose();
                else _Lose();
                break;
        }
    }

    /// <summary>
    /// Splits at the first "/": "3/4" gives slash 1, numerator 3 and denominator 4, and returns
    /// 0.75. The text must hold a slash with integers on both sides, or Substring or int.Parse
    /// throws.
    /// </summary>
    float GetFloat(string frac)
    {
        int slash = frac.IndexOf("/");

        int numerator = int.Parse(frac.Substring(0, slash));
        int denominator = int.Parse(frac.Substring(slash + 1, frac.Length - slash - 1));

        return (float)Math.Round((float)numerator / denominator, 2);
    }

    /// <summary>
    /// Each kind removes picked entries from its pool, so the three values are distinct: Simple
    /// draws from 0..I, Fraction draws numerators from 0..I and denominators from 1..I, and
    /// Percentage draws from 0..j. Values are appended to lists that are never cleared, so Generate
    /// runs once per scene. Three distinct draws need at least three pool entries, that is I ≥ 2,
    /// or I ≥ 3 for denominators.
    /// </summary>
    void Generate(Type t)
    {
        List<int> pool = new List<int>();
        List<int> denominatorPool = new List<int>();

        switch (t)
        {
            case Type.Simple:
                for (int i = 0; i <= I; i++)
                {
                    pool.Add(i);
                }

                for (int j = 0; j < 3; j++)
                {
                    int rand = UnityEngine.Random.Range(0, pool.Count);
                    number.Add(pool[rand]);
                    pool.RemoveAt(rand);
                }

                for (int i = 0; i < 3; i++)
                {
                    n[i].text = "" + number[i];
                }
                break;

            case Type.Fraction:
                for (int i = 0; i <= I; i++)
                {
                    pool.Add(i);
                }

                for (int j = 0; j < 3; j++)
                {
                    int rand = UnityEngine.Random.Range(0, pool.Count);
                    number.Add(pool[rand]);

                    pool.RemoveAt(rand);
                }

                // Denominators start at 1, so no generated fraction divides by zero.
                for (int i = 1; i <= I; i++)
                {
                    denominatorPool.Add(i);
                }

                for (int j = 0; j < 3; j++)
                {
                    int rand = UnityEngine.Random.Range(0, denominatorPool.Count);
                    denominators.Add(denominatorPool[rand]);

                    denominatorPool.RemoveAt(rand);
                }

                for (int i = 0; i < 3; i++)
                {
                    n[i].text = "" + number[i] + "/" + denominators[i];
                }

                break;

            case Type.Percentage:
                for (int i = 0; i < j + 1; i++)
                {
                    pool.Add(i);
                }

                for (int j = 0; j < 3; j++)
                {
                    int rand = UnityEngine.Random.Range(0, pool.Count);
                    number.Add(pool[rand]);

                    pool.RemoveAt(rand);
                }

                for (int i = 0; i < 3; i++)
                {
                    n[i].text = "" + number[i] + "%";
                }
                break;
            case Type.Mix:
                // Random.Range(0, 3) yields 0, 1 or 2, which is Simple, Fraction or Percentage by
                // enum order; storing the result in h lets Check and _Lose use the concrete kind.
                h = (Type)UnityEngine.Random.Range(0, 3);
                Generate(h);

                break;
        }
    }
}
