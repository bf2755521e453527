/*
 * Runs a timed pair-matching round on twelve buttons. Start fills them with six values, each on
 * two buttons, and shows them for j seconds before Hide turns them to "?" and allows presses.
 * Press opens a card. A second card with the same value as the open one counts a pair through Win,
 * and a different value sends both back through Lose. Six pairs end in _Win, while the TickTock
 * timer running out is the only path to _Lose. Shop, Back, intro, hearts and rewards follow the
 * same steps as Mini3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Mini4 : MonoBehaviour
{
    public Canvas subCanvas, mainCanvas;
    public Text starText, coinText, starsText, coinsText, heartText;
    public GameObject musicBox;
    private static bool firstRun = true;
    /// <summary>
    /// Card values come from 0 to I. j is the preview length in seconds, and j / 2 in integer
    /// division is the pause after a pair or miss: with 3, 1 second.
    /// </summary>
    public int I = 9, j = 3;
    /// <summary>
    /// Starting time for TickTock; 20 gives a slider of 2000, and the round is lost as k reaches 1.
    /// </summary>
    public float k = 20;
    public Slider timerSlider;
    public Text scoreText;
    public Canvas winCanvas;
    public GameObject restartButton;
    /// <summary>
    /// Counts matched pairs; six clear the board.
    /// </summary>
    private int winCount;
    /// <summary>
    /// Needs one button per entry of cards, twelve in all.
    /// </summary>
    public GameObject[] number = new GameObject[12];
    private int[] drawn = new int[6], shuffled = new int[6], cards = new int[12];
    /// <summary>
    /// openValue == -1 means no card is open. Otherwise openValue holds the open card's value and
    /// openIndex its index.
    /// </summary>
    private int openIndex = -1, openValue = -1;
    public AudioClip winClip, loseClip, clickClip, gameOverClip;
    private bool canPress = false;
    public Text infoText;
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
    private IEnumerator Info(string info)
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
    public void Menu()
    {
        SceneManager.LoadScene("Menu");
    }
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

    private void _Win()
    {
        PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) + 10);
        coinsText.text = "+10";
        if (Random.Range(0, 5) == 0)
        {
            PlayerPrefs.SetInt("star", PlayerPrefs.GetInt("star", 0) + 1);
            starsText.text = "+1";
        }
        // With k at 0, TickTock can no longer reach its lose check and ReLive keeps presses
        // blocked.
        k = 0;
        timerSlider.value = 0;
        canPress = false;
        scoreText.text = "You Won";
        Invoke("ShowItWin", 0);
        restartButton.GetComponentInChildren<Text>().text = "Continue";
    }

    private IEnumerator _Lose()
    {
        k = 0;
        timerSlider.value = 0;
        canPress = false;
        scoreText.text = "You Lost";
        Invoke("ShowIt", 0.75f);
        // Each loss takes one heart. Taking the last one turns the result into game over, points
        // the restart button at the shop and schedules an ad after 2 s.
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
        // Same 40-step widening of the reference width, 570 to 4080.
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

    private void Win()
    {

        GetComponent<AudioSource>().clip = winClip;
        GetComponent<AudioSource>().Play();
        // Clearing the open card lets the next press start a new pair, while both matched buttons
        // stay non-interactable.
        openValue = -1; openIndex = -1;
        winCount += 1;
        // Six is the number of distinct values Populate draws.
        if (winCount == 6)
            _Win();
    }

    private IEnumerator Lose(int index)
    {
        GetComponent<AudioSource>().clip = loseClip;
        GetComponent<AudioSource>().Play();
        // openIndex is cleared before the wait, so the first card's index is copied to turn it
        // back over afterwards.
        int firstIndex = openIndex;
        openIndex = -1;
        openValue = -1;
        // j / 2 is integer division, so j = 3 waits 1 second.
        yield return new WaitForSeconds(j / 2);
        number[index].GetComponent<Button>().interactable = true;
        number[index].GetComponentInChildren<Text>().text = "?";
        number[firstIndex].GetComponent<Button>().interactable = true;
        number[firstIndex].GetComponentInChildren<Text>().text = "?";
    }
    public void Reload()
    {
        // With hearts left the scene restarts and firstRun skips the intro; with 0 the player goes
        // to Shop.
        if (PlayerPrefs.GetInt("heart", 5) > 0)
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        else Shop();
    }
    private void Hide()
    {
        // Presses count only from here on, so no pair is matched during the preview.
        canPress = true;
        for (int a = 0; a < number.Length; a++)
        {
            number[a].GetComponent<Button>().interactable = true;
            number[a].GetComponentInChildren<Text>().text = "?";
        }
    }

    /// <summary>
    /// drawn takes six distinct values from 0..I, and shuffled is the same six in shuffled order.
    /// cards therefore holds each value exactly twice: buttons 0-5 in draw order and 6-11 shuffled.
    /// </summary>
    private void Populate()
    {
        List<int> pool = new List<int>(), list = new List<int>();

        for (int a = 0; a <= I; a++) { pool.Add(a); }
        for (int a = 0; a < drawn.Length; a++)
        {
            // Removing each pick from pool keeps the six values distinct.
            int t = Random.Range(0, pool.Count);
            drawn[a] = pool[t];
            pool.RemoveAt(t);
        }
        for (int a = 0; a < drawn.Length; a++) { list.Add(drawn[a]); }
        for (int a = 0; a < shuffled.Length; a++)
        {
            int t = Random.Range(0, list.Count);
            shuffled[a] = list[t];
            list.RemoveAt(t);
        }
        // For example, drawn 4 7 0 2 9 5 and shuffled 2 9 4 5 0 7 give cards 4 7 0 2 9 5 2 9 4 5 0
        // 7.
        for (int a = 0; a < 6; a++)
        {
            cards[a] = drawn[a];
            cards[a + 6] = shuffled[a];
        }
        // The values stay face up on the buttons until Hide.
        for (int a = 0; a < cards.Length; a++) { number[a].GetComponentInChildren<Text>().text = cards[a].ToString(); }
    }

    private void Start()
    {
        timerSlider.maxValue = k * 100;
        timerSlider.value = k * 100;
        coinText.text = "" + PlayerPrefs.GetInt("coin", 0);
        starText.text = "" + PlayerPrefs.GetInt("star", 0);
        heartText.text = "" + PlayerPrefs.GetInt("heart", 5);
        Populate();
        // Hide ends the preview j seconds after Start, so Populate must run first to give the
        // buttons their values.
        Invoke("Hide", j);
        if (firstRun)
        {
            Time.timeScale = 0;
            subCanvas.enabled = true;
        }
        else { Destroy(musicBox); }
        // TickTock runs for the scene's life and is cancelled only when it ends the round itself.
        InvokeRepeating("TickTock", 0.01f, 0.01f);
    }

    private void ReLive() { canPress = k > 0; }

    public void Press(int index)
    {
        if (canPress)
        {
            GetComponent<AudioSource>().clip = clickClip;
            GetComponent<AudioSource>().Play();
            // Disabling the button keeps a card from being pressed again and matched with itself.
            number[index].GetComponent<Button>().interactable = false;
            number[index].GetComponentInChildren<Text>().text = cards[index].ToString();
            if (openValue == -1)
            {
                openIndex = index;
                // Reads back the text just set from cards, so the stored value is that card's
                // number.
                openValue = int.Parse(number[index].GetComponentInChildren<Text>().text);
            }
            else if (openValue == int.Parse(number[index].GetComponentInChildren<Text>().text))
            {
                Win();
                // Blocks presses for j / 2 seconds after a match; ReLive lifts the block unless the
                // round has ended meanwhile (k is 0 then).
                canPress = false;
                Invoke("ReLive", j / 2);
            }
            else { StartCoroutine(Lose(index)); }
        }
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
