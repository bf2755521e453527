/*
 * Runs the main menu. Start unlocks mini-game buttons from saved PlayerPrefs counts and opens the
 * shop or mission canvas when a static flag asks for it. Button handlers switch canvases, load
 * scenes, open store pages, submit a score to Google Play Games, and apply cheat codes or a full
 * reset to the same PlayerPrefs keys. A static firstRun flag, which is kept across scene loads,
 * decides whether ads are loaded and whether the scene's music box is kept. Info, Info1, Info2 and
 * Info3 run one animation on four different Text fields, which OnTryPress and Reset use to show
 * messages.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class mainMenu : MonoBehaviour
{
    /// <summary>
    /// Text typed here is matched by Cheat against the cheat words below.
    /// </summary>
    public InputField cheatText;
    /// <summary>
    /// Index 0 is the main menu: Canv enables one other index and hides index 0, and Back tests
    /// index 0 to choose between quitting and reloading. Start opens 6 for the shop and 7 for
    /// missions.
    /// </summary>
    public Canvas[] canvas;
    /// <summary>
    /// Unlock targets for Start. They are only ever switched on there, so their locked state comes
    /// from the scene, and OnTryPress reads them to decide whether to explain the lock.
    /// </summary>
    public Button miniButton;
    public Button secretButton;
    public Button mini2Button;
    public Button mini3Button;
    public Button mini4Button;
    public Button mini5Button;
    public Button mini6Button;
    public Button secret0Button;
    /// <summary>
    /// Four separate message lines let different messages animate at the same time; each one goes
    /// back to local (0, -100, 0) when its animation ends.
    /// </summary>
    public Text infoText;
    public Text infoText1;
    public Text infoText2;
    public Text infoText3;
    /// <summary>
    /// Played through the main camera's AudioSource for every message and every accepted cheat.
    /// </summary>
    public AudioClip infoClip;
    public GameObject musicBox;
    /// <summary>
    /// Cheat reads the number after the last occurrence of a fixed letter, which is the final
    /// letter of each default word (p, l, t, n, r, n, l), so an edited word must still end with
    /// that letter.
    /// </summary>
    public string expCheat = "yuyuexp";
    public string levelCheat = "yuyulevel";
    public string heartCheat = "yuyuheart";
    public string coinCheat = "yuyucoin";
    public string starCheat = "yuyustar";
    public string moonCheat = "yuyumoon";
    public string wheelCheat = "yuyuwheel";
    /// <summary>
    /// Static, so any code can set it before this scene loads; Start then opens the shop canvas
    /// once and clears it, and mission works the same way for canvas 7.
    /// </summary>
    public static bool shop;
    public static bool mission;
    /// <summary>
    /// Store pages opened by Open: index 0 uses appPlayStoreURL, and 1 to 6 use the grade pages.
    /// </summary>
    public string appPlayStoreURL = string.Empty;
    public string grade1PlayStoreURL = string.Empty;
    public string grade2PlayStoreURL = string.Empty;
    public string grade3PlayStoreURL = string.Empty;
    public string grade4PlayStoreURL = string.Empty;
    public string grade5PlayStoreURL = string.Empty;
    public string grade6PlayStoreURL = string.Empty;

    /// <summary>
    /// Static, so it survives scene reloads. It is true only for the first Start after launch or
    /// after Load, which is when ads are loaded and the music box is kept.
    /// </summary>
    private static bool firstRun = true;

    void Start()
    {
        // A game left from its paused intro would otherwise leave the menu's time standing.
        Time.timeScale = 1;

        // On a reload of this menu, for example from Back, the scene's own musicBox is destroyed
        // and ads are not loaded again.
        if (!firstRun)
        {
            Destroy(musicBox);
        }
        else
        {
            Ads.LoadAds();
        }
        firstRun = false;

        // Every unlock needs at least one heart; with the default of 5, a fresh save unlocks the
        // first two buttons. Each threshold is one below the amount OnTryPress asks for, so coin >
        // 19 means 20 coins.
        if (PlayerPrefs.GetInt("heart", 5) > 0)
        {
            miniButton.interactable = true;
            secretButton.interactable = true;

            if (PlayerPrefs.GetInt("coin", 0) > 19)
                mini2Button.interactable = true;

            if (PlayerPrefs.GetInt("level", 0) > 2)
                mini3Button.interactable = true;

            if (PlayerPrefs.GetInt("coin", 0) > 1499)
                mini4Button.interactable = true;

            if (PlayerPrefs.GetInt("star", 0) > 29)
                mini5Button.interactable = true;

            if (PlayerPrefs.GetInt("moon", 0) > 19)
                mini6Button.interactable = true;

            // The secret button needs 100 moons, a stricter test on the same key that unlocked
            // mini6 at 20.
            if (PlayerPrefs.GetInt("moon", 0) > 99)
                secret0Button.interactable = true;
        }

        // If both flags are set, canvases 6 and 7 are both enabled.
        if (shop)
        {
            Canv(6);
            shop = false;
        }
        if (mission)
        {
            Canv(7);
            mission = false;
        }
    }
    /// <summary>
    /// Plays the info sound, shows the text at size 32, and moves it up 0.5 units per step for 240
    /// steps, 120 units in total. Each WaitForSeconds(0.01f) lasts at least one frame, so the rise
    /// takes about 2.4 seconds or longer at low frame rates. Afterwards the text is put back at
    /// local (0, -100, 0) and cleared for the next message.
    /// </summary>
    IEnumerator Info(string info)
    {
        Camera.main.GetComponent<AudioSource>().clip = infoClip;
        Camera.main.GetComponent<AudioSource>().Play();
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
    /// Same animation as Info, on infoText1, used for the coin, level, star and moon requirements.
    /// </summary>
    IEnumerator Info1(string info)
    {
        Camera.main.GetComponent<AudioSource>().clip = infoClip;
        Camera.main.GetComponent<AudioSource>().Play();
        infoText1.text = info;
        infoText1.fontSize = 32;
        for (int i = 0; i < 240; i++)
        {
            infoText1.transform.Translate(0, 0.5f, 0);
            yield return new WaitForSeconds(0.01f);
        }
        infoText1.transform.localPosition = new Vector3(0, -100, 0);
        infoText1.text = string.Empty;
    }
    /// <summary>
    /// Same animation on infoText2, used for the 100-moon requirement.
    /// </summary>
    IEnumerator Info2(string info)
    {
        Camera.main.GetComponent<AudioSource>().clip = infoClip;
        Camera.main.GetComponent<AudioSource>().Play();
        infoText2.text = info;
        infoText2.fontSize = 32;
        for (int i = 0; i < 240; i++)
        {
            infoText2.transform.Translate(0, 0.5f, 0);
            yield return new WaitForSeconds(0.01f);
        }
        infoText2.transform.localPosition = new Vector3(0, -100, 0);
        infoText2.text = string.Empty;
    }
    /// <summary>
    /// Same animation on infoText3, used only by Reset.
    /// </summary>
    IEnumerator Info3(string info)
    {
        Camera.main.GetComponent<AudioSource>().clip = infoClip;
        Camera.main.GetComponent<AudioSource>().Play();
        infoText3.text = info;
        infoText3.fontSize = 32;
        for (int i = 0; i < 240; i++)
        {
            infoText3.transform.Translate(0, 0.5f, 0);
            yield return new WaitForSeconds(0.01f);
        }
        infoText3.transform.localPosition = new Vector3(0, -100, 0);
        infoText3.text = string.Empty;
    }
    //---------------------Buttons---------------------//
    public void Back(int index)
    {
        if (canvas[0].enabled)
        {
            Application.Quit();
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
    /// <summary>
    /// Only index 0 is hidden, so canvases opened earlier stay enabled; the way back goes through
    /// Back's reload.
    /// </summary>
    public void Canv(int index)
    {
        canvas[index].enabled = true;
        canvas[0].enabled = false;
    }
    /// <summary>
    /// firstRun is set true so the menu counts as a fresh entry the next time it loads, and the
    /// object named MusicBox is destroyed before the scene changes.
    /// </summary>
    public void Load(string sceneName)
    {
        firstRun = true;

        Destroy(GameObject.Find("MusicBox"));
        SceneManager.LoadScene(sceneName);
    }
    /// <summary>
    /// Case 0 marks mission0 claimable before opening the app's page, so the flag is set whether or
    /// not the page opens; values outside 0 to 6 do nothing.
    /// </summary>
    public void Open(int url)
    {
        switch(url)
        {
            case 0:
                PlayerPrefs.SetInt("mission0Claimable", 1);
                Application.OpenURL(appPlayStoreURL);
                break;
            case 1:
                Application.OpenURL(grade1PlayStoreURL);
                break;
            case 2:
                Application.OpenURL(grade2PlayStoreURL);
                break;
            case 3:
                Application.OpenURL(grade3PlayStoreURL);
                break;
            case 4:
                Application.OpenURL(grade4PlayStoreURL);
                break;
            case 5:
                Application.OpenURL(grade5PlayStoreURL);
                break;
            case 6:
                Application.OpenURL(grade6PlayStoreURL);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The mission and daily flags are set before sign-in, so they are set whether or not
    /// authentication succeeds.
    /// </summary>
    public void Leaderboard()
    {
        //----------GooglePlayGames----------
        PlayerPrefs.SetInt("mission3Claimable", 1);
        PlayerPrefs.SetInt("daily2Met", 1);

        // The platform is configured and activated on every call, and then
        // Social.localUser.Authenticate signs in through it.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                // The score is level * 200 + exp, so level 3 with 50 exp reports 650. The
                // leaderboard UI opens only after both the sign-in and the report succeed.
                Social.ReportScore(PlayerPrefs.GetInt("level", 0) * 200 + PlayerPrefs.GetInt("exp", 0), GPGSIds.leaderboard_top_players, success1 =>
                {
                    if (success1)
                    {
                        PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_top_players);
                    }
                });
            }
        });
    }
    /// <summary>
    /// Only the first matching cheat in this order is applied, and because Contains is used the
    /// word may appear anywhere in the text. The amount is everything after the last search letter,
    /// parsed by int.Parse and added to the saved value, so "yuyucoin50" adds 50 coins and a
    /// negative number subtracts. If nothing numeric follows the letter, int.Parse throws
    /// FormatException after the sound has played and the value stays unchanged.
    /// </summary>
    public void Cheat()
    {
        if (cheatText.text.Contains(expCheat))
        {
            Camera.main.GetComponent<AudioSource>().clip = infoClip;
            Camera.main.GetComponent<AudioSource>().Play();
            PlayerPrefs.SetInt("exp", PlayerPrefs.GetInt("exp", 0) + int.Parse(cheatText.text.Substring(cheatText.text.LastIndexOf('p') + 1)));
        }
        else if (cheatText.text.Contains(levelCheat))
        {
            Camera.main.GetComponent<AudioSource>().clip = infoClip;
            Camera.main.GetComponent<AudioSource>().Play();
            PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level", 0) + int.Parse(cheatText.text.Substring(cheatText.text.LastIndexOf('l') + 1)));
        }
        else if (cheatText.text.Contains(heartCheat))
        {
            Camera.main.GetComponent<AudioSource>().clip = infoClip;
            Camera.main.GetComponent<AudioSource>().Play();
            // Uses the same default of 5 as Start and Reset, so a cheat on a fresh save starts
            // from 5 hearts.
            PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart", 5) + int.Parse(cheatText.text.Substring(cheatText.text.LastIndexOf('t') + 1)));
        }
        else if (cheatText.text.Contains(coinCheat))
        {
            Camera.main.GetComponent<AudioSource>().clip = infoClip;
            Camera.main.GetComponent<AudioSource>().Play();
            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) + int.Parse(cheatText.text.Substring(cheatText.text.LastIndexOf('n') + 1)));
        }
        else if (cheatText.text.Contains(starCheat))
        {
            Camera.main.GetComponent<AudioSource>().clip = infoClip;
            Camera.main.GetComponent<AudioSource>().Play();
            PlayerPrefs.SetInt("star", PlayerPrefs.GetInt("star", 0) + int.Parse(cheatText.text.Substring(cheatText.text.LastIndexOf('r') + 1)));
        }
        else if (cheatText.text.Contains(moonCheat))
        {
            Camera.main.GetComponent<AudioSource>().clip = infoClip;
            Camera.main.GetComponent<AudioSource>().Play();
            // Both coinCheat and moonCheat parse after the last 'n'; coin is tested first, so text
            // that holds both words only changes coins.
            PlayerPrefs.SetInt("moon", PlayerPrefs.GetInt("moon", 0) + int.Parse(cheatText.text.Substring(cheatText.text.LastIndexOf('n') + 1)));
        }
        else if (cheatText.text.Contains(wheelCheat))
        {
            Camera.main.GetComponent<AudioSource>().clip = infoClip;
            Camera.main.GetComponent<AudioSource>().Play();
            PlayerPrefs.SetInt("wheel", PlayerPrefs.GetInt("wheel", 0) + int.Parse(cheatText.text.Substring(cheatText.text.LastIndexOf('l') + 1)));
        }
    }

    /// <summary>
    /// Shows a requirement message only when the matching button is still locked: indexes 0 and 1
    /// use infoText, 2 to 6 use infoText1, and 7 uses infoText2.
    /// </summary>
    public void OnTryPress(int index)
    {
        switch (index)
        {
            case 0:
                if (!miniButton.interactable)
                    StartCoroutine(Info("Need 1 Heart"));
                break;
            case 1:
                if (!secretButton.interactable)
                    StartCoroutine(Info("Need 1 Heart"));
                break;
            case 2:
                if (!mini2Button.interactable)
                    StartCoroutine(Info1("Need 20 Coins"));
                break;
            case 3:
                if (!mini3Button.interactable)
                    StartCoroutine(Info1("Need Level 3"));
                break;
            case 4:
                if (!mini4Button.interactable)
                    StartCoroutine(Info1("Need 1500 Coins"));
                break;
            case 5:
                if (!mini5Button.interactable)
                    StartCoroutine(Info1("Need 30 Stars"));
                break;
            case 6:
                if (!mini6Button.interactable)
                    StartCoroutine(Info1("Need 20 Moons"));
                break;
            case 7:
                // Index 7 checks the saved moon count directly instead of a button state, so this
                // message does not depend on hearts.
                if (PlayerPrefs.GetInt("moon", 0) < 100)
                    StartCoroutine(Info2("Need 100 Moons"));
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Writes every progress key back to its starting value: heart is 5, mission4Claimable is 1,
    /// the text keys are empty, and every other counter and flag is 0. Buttons that Start already
    /// enabled stay enabled until the scene reloads.
    /// </summary>
    public void Reset()
    {
        PlayerPrefs.SetInt("bonusLevel", 0);
        PlayerPrefs.SetInt("exp", 0);
        PlayerPrefs.SetInt("level", 0);
        PlayerPrefs.SetInt("heart", 5);
        PlayerPrefs.SetInt("coin", 0);
        PlayerPrefs.SetInt("star", 0);
        PlayerPrefs.SetInt("moon", 0);
        PlayerPrefs.SetInt("wheel", 0);
        PlayerPrefs.SetInt("ticket", 0);
        PlayerPrefs.SetInt("mission0Claimed", 0);
        PlayerPrefs.SetInt("mission0Claimable", 0);
        PlayerPrefs.SetInt("mission1Claimed", 0);
        PlayerPrefs.SetInt("mission1Claimable", 0);
        PlayerPrefs.SetInt("mission2Claimed", 0);
        PlayerPrefs.SetInt("mission2Claimable", 0);
        PlayerPrefs.SetInt("mission3Claimed", 0);
        PlayerPrefs.SetInt("mission3Claimable", 0);
        PlayerPrefs.SetInt("mission4Claimed", 0);
        PlayerPrefs.SetInt("mission4Claimable", 1);
        PlayerPrefs.SetInt("mission5Claimed", 0);
        PlayerPrefs.SetInt("mission5Claimable", 0);
        PlayerPrefs.SetString("daily0", string.Empty);
        PlayerPrefs.SetString("daily1", string.Empty);
        PlayerPrefs.SetString("daily2", string.Empty);
        PlayerPrefs.SetString("daily3", string.Empty);
        PlayerPrefs.SetString("daily4", string.Empty);
        PlayerPrefs.SetString("daily5", string.Empty);
        PlayerPrefs.SetString("daily6", string.Empty);
        PlayerPrefs.SetString("daily7", string.Empty);
        PlayerPrefs.SetString("daily8", string.Empty);
        PlayerPrefs.SetString("daily9", string.Empty);
        PlayerPrefs.SetString("daily10", string.Empty);
        PlayerPrefs.SetString("daily11", string.Empty);
        PlayerPrefs.SetString("Awake", string.Empty);
        PlayerPrefs.SetInt("AwakeCoin", 0);
        PlayerPrefs.SetInt("AwakeStar", 0);
        PlayerPrefs.SetInt("AwakeEXP", 0);
        PlayerPrefs.SetInt("AwakeLevel", 0);
        PlayerPrefs.SetInt("daily7Claimable", 0);
        PlayerPrefs.SetInt("daily8Claimable", 0);
        PlayerPrefs.SetInt("daily9Claimable", 0);
        PlayerPrefs.SetInt("daily0Met", 0);
        PlayerPrefs.SetInt("daily1Met", 0);
        PlayerPrefs.SetInt("daily2Met", 0);
        PlayerPrefs.SetInt("daily10Met", 0);
        PlayerPrefs.SetInt("daily10Met1", 0);
        PlayerPrefs.SetInt("daily11Met", 0);
        // ShowAd runs before the message and LoadAds after it.
        Ads.ShowAd();
        StartCoroutine(Info3("Reset"));
        Ads.LoadAds();
    }
}
