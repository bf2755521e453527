/*
 * Runs a timed "next number in the sequence" round. Start builds four numbers that rise or fall by
 * a fixed step or factor. It shows the first three and hides the fourth among three answer texts,
 * next to a random number and an off-by-one decoy. Press checks the chosen text against the fourth
 * number and ends the round through _Win or the _Lose coroutine, while TickTock, repeating every
 * 0.01 s, drains the timer and calls _Lose on timeout. Coins, stars and hearts live in
 * PlayerPrefs, and the static firstRun flag outlives scene reloads to decide whether the intro
 * canvas pauses the game and whether leaving shows an ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Mini5 : MonoBehaviour
{
    public int g, h, i, j;
    /// <summary>
    /// Static so it keeps its value across the scene reloads done by Reload; Shop and Back set it
    /// back to true, and pPlay clears it.
    /// </summary>
    private static bool firstRun = true;
    public Canvas subCanvas, mainCanvas;

    [Header("TEXT")]
    public Text starText;
    public Text coinText, starsText, coinsText, heartText;
    public GameObject musicBox;
    public Slider timerSlider;
    public float k = 10f;
    public Text scoreText;
    public Canvas winCanvas;
    public GameObject restartButton;
    public Text[] p;
    public Text[] a;
    public AudioClip winClip, loseClip, clickClip, gameOverClip;
    /// <summary>
    /// Chosen once in Start: ascend decides whether the sequence is filled from number[0] upward or
    /// from number[3] downward, add picks addition over multiplication, and rule is the step or
    /// factor.
    /// </summary>
    private bool ascend;
    private bool add;
    private int rule;
    private int smallest;
    /// <summary>
    /// Indices 0 to 2 are shown to the player; index 3 is the answer that Press compares against.
    /// </summary>
    private int[] number = new int[4];
    /// <summary>
    /// Cleared by _Win and _Lose so that Press ignores clicks once the round is decided.
    /// </summary>
    private bool canPress = true;
    public Text infoText;
    public int maximumNumber = 9;

    /// <summary>
    /// Sets the menu's shop flag before loading Menu, destroys this scene's music box and any
    /// object named MusicBox, and resets firstRun so the next visit starts on the intro canvas
    /// again.
    /// </summary>
    public void Shop()
    {
        mainMenu.shop = true;
        SceneManager.LoadScene("Menu");
        Destroy(musicBox);
        Destroy(GameObject.Find("MusicBox"));
        firstRun = true;
    }

    /// <summary>
    /// Hides the intro canvas and unpauses the time that Start froze on a first run; clearing
    /// firstRun makes later reloads skip the intro and lets Back show an ad.
    /// </summary>
    public void pPlay()
    {
        subCanvas.enabled = false;
        Time.timeScale = 1;
        firstRun = false;
    }

    /// <summary>
    /// Floats the message up 0.5 units per step for 240 steps, 120 units over at least 2.4 seconds,
    /// then moves it back to (0, -100, 0) and empties it; ShowIt relies on that empty text to tell
    /// whether a message is still running.
    /// </summary>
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

    /// <summary>
    /// The ad is shown only if pPlay ran since the last return to the menu.
    /// </summary>
    public void Back()
    {
        SceneManager.LoadScene("Menu");
        Destroy(musicBox);
        Destroy(GameObject.Find("MusicBox"));
        if (!firstRun)
            Ads.ShowAd();
        firstRun = true;
    }

    public void Menu()
    {
        SceneManager.LoadScene("Menu");
    }

    /// <summary>
    /// Each tick takes 0.01 off k and the slider shows k * 100. Once k lands in (0, 1] the ticking
    /// stops and the round is lost, so from the default 10 a loss comes after about 900 ticks,
    /// roughly 9 seconds. _Win and _Lose set k to 0, which keeps the k &gt; 0 test from firing a
    /// second loss.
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
            StartCoroutine(_Lose());
        }
    }

    /// <summary>
    /// Adds 10 coins, and a star when Random.Range(0, 5) returns 0, which is one draw in five
    /// because the upper bound is excluded.
    /// </summary>
    void _Win()
    {
        PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) + 10); coinsText.text = "+10";
        if (Random.Range(0, 5) == 0) { PlayerPrefs.SetInt("star", PlayerPrefs.GetInt("star", 0) + 1); starsText.text = "+1"; }
        GetComponent<AudioSource>().clip = winClip; GetComponent<AudioSource>().Play();
        k = 0; timerSlider.value = 0;
        canPress = false;
        scoreText.text = "You Won";
        Invoke("ShowItWin", 0);
        restartButton.GetComponentInChildren<Text>().text = "Continue";
    }

    /// <summary>
    /// Plays the lose sound, stops the round and takes a heart. Above one heart it decrements and
    /// starts the "-1 Heart" message at once. At exactly one it drops to zero, shows game over,
    /// relabels the restart button for the shop, switches the music box to the game-over clip and
    /// calls Ad two seconds later. ShowIt follows after 0.75 s either way.
    /// </summary>
    IEnumerator _Lose()
    {
        GetComponent<AudioSource>().clip = loseClip;
        GetComponent<AudioSource>().Play();
        k = 0;
        timerSlider.value = 0;
        canPress = false;
        scoreText.text = "You Lost";
        Invoke("ShowIt", 0.75f);
        if (PlayerPrefs.GetInt("heart", 5) > 1)
        {
            PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart", 5) - 1);
            heartText.text = "" + PlayerPrefs.GetInt("heart", 5);
            StartCoroutine(Info("-1 Heart"));
        }
        else if (PlayerPrefs.GetInt("heart", 5) == 1)
        {
            PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart", 5) - 1);
            scoreText.text = "Game Over\nNeed Hearts to play more";
            restartButton.GetComponentInChildren<Text>().text = "Go to Shop";
            GameObject.Find("MusicBox").GetComponent<AudioSource>().clip = gameOverClip;
            GameObject.Find("MusicBox").GetComponent<AudioSource>().Play();
            Invoke("Ad", 2);
        }
        
        // Widens the canvas scaler's reference width from 570 to 4080 in 40 steps of 90, one step
        // per 0.01 s, while the height stays 560.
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
    /// With hearts left it restarts this scene; at zero hearts it goes to the shop instead,
    /// matching the "Go to Shop" label that _Lose sets.
    /// </summary>
    public void Reload()
    {
        if (PlayerPrefs.GetInt("heart", 5) > 0)
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        else
            Shop();
    }

    /// <summary>
    /// Random.Range with ints excludes its upper bound, so smallest falls in 1..h, an added step in
    /// 0..i and a factor in 1..j.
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
        ascend = Random.Range(0, 2) == 0;
        add = Random.Range(0, 2) == 0;
        smallest = Random.Range(1, h + 1);

        // Because steps are never negative and factors are at least 1, smallest is always the
        // lowest term: ascending stores it in number[0] and the answer is the largest term, while
        // descending stores it in number[3] and the answer is smallest itself.
        if (add)
        {
            rule = Random.Range(0, i + 1);
            // For example, smallest 3 and rule 2 give {9, 7, 5, 3}: the player sees 9, 7, 5 and
            // must pick 3, with 2 as the decoy.
            if (!ascend)
            {
                number[3] = smallest;
                for (int i = 2; i >= 0; i--)
                {
                    number[i] = number[i + 1] + rule;
                }
                // The answer goes into a random slot among a[0..2], and the checks below find that
                // slot by which text is no longer empty, so the answer texts must start empty. The
                // other two slots get a value in 0..g-1 and the off-by-one decoy.
                a[Random.Range(0, 3)].text = "" + number[3];
                if (a[0].text != string.Empty)
                {
                    a[1].text = "" + Random.Range(0, g);
                    a[2].text = "" + (number[3] - 1);
                }
                else if (a[1].text != string.Empty)
                {
                    a[2].text = "" + Random.Range(0, g);
                    a[0].text = "" + (number[3] - 1);
                }
                else
                {
                    a[0].text = "" + Random.Range(0, g);
                    a[1].text = "" + (number[3] - 1);
                }
            }
            else if (ascend)
            {
                // For example, smallest 3 and rule 2 give {3, 5, 7, 9}; the answer is 9 and the
                // decoy 10.
                number[0] = smallest;
                for (int i = 1; i < 4; i++)
                {
                    number[i] = number[i - 1] + rule;
                }
                a[Random.Range(0, 3)].text = "" + number[3];
                if (a[0].text != string.Empty)
                {
                    a[1].text = "" + Random.Range(0, g);
                    a[2].text = "" + (number[3] + 1);
                }
                else if (a[1].text != string.Empty)
                {
                    a[2].text = "" + Random.Range(0, g);
                    a[0].text = "" + (number[3] + 1);
                }
                else
                {
                    a[0].text = "" + Random.Range(0, g);
                    a[1].text = "" + (number[3] + 1);
                }
            }
        }
        else if (!add)
        {
            // For example, descending with smallest 2 and factor 3 gives {54, 18, 6, 2}, with
            // answer 2 and decoy 1.
            rule = Random.Range(1, j + 1);
            if (!ascend)
            {
                number[3] = smallest;
                for (int i = 2; i >= 0; i--)
                {
                    number[i] = number[i + 1] * rule;
                }
                a[Random.Range(0, 3)].text = "" + number[3];
                if (a[0].text != string.Empty)
                {
                    a[1].text = "" + Random.Range(0, g);
                    a[2].text = "" + (number[3] - 1);
                }
                else if (a[1].text != string.Empty)
                {
                    a[2].text = "" + Random.Range(0, g);
                    a[0].text = "" + (number[3] - 1);
                }
                else
                {
                    a[0].text = "" + Random.Range(0, g);
                    a[1].text = "" + (number[3] - 1);
                }
            }
            else if (ascend)
            {
                number[0] = smallest;
                for (int i = 1; i < 4; i++)
                {
                    number[i] = number[i - 1] * rule;
                }
                a[Random.Range(0, 3)].text = "" + number[3];
                if (a[0].text != string.Empty)
                {
                    a[1].text = "" + Random.Range(0, g);
                    a[2].text = "" + (number[3] + 1);
                }
                else if (a[1].text != string.Empty)
                {
                    a[2].text = "" + Random.Range(0, g);
                    a[0].text = "" + (number[3] + 1);
                }
                else
                {
                    a[0].text = "" + Random.Range(0, g);
                    a[1].text = "" + (number[3] + 1);
                }
            }
        }

        // Only the first three terms are written out; number[3] stays hidden as the answer.
        for (int i = 0; i < 3; i++)
        {
            p[i].text = number[i].ToString();
        }
    }

    public void Press(int index)
    {
        if (canPress)
        {
            GetComponent<AudioSource>().clip = clickClip;
            GetComponent<AudioSource>().Play();

            // The comparison is between the slot's text and the answer's string form, so any other
            // text, decoy or random, starts the _Lose coroutine.
            if (a[index].text == number[3].ToString())
            {
                _Win();
            }
            else
            {
                StartCoroutine(_Lose());
            }
        }
    }

    /// <summary>
    /// Shows the result canvas and starts "-1 Heart" only if no message is floating, which covers
    /// the last-heart case where _Lose starts no message of its own.
    /// </summary>
    void ShowIt()
    {
        winCanvas.enabled = true;
        if (infoText.text == string.Empty)
            StartCoroutine(Info("-1 Heart"));
    }

    void ShowItWin()
    {
        winCanvas.enabled = true;
    }
}
