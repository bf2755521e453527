/*
 * Runs a mission menu with one-off missions and daily missions, and stores all progress in
 * PlayerPrefs so it survives restarts. Awake snapshots coin, star, experience and level once per
 * calendar day and resets the per-day flags; Start then reads those keys to decide which buttons
 * are interactable. Press drives the one-off panel, DoIt starts a daily task and ClaimIt pays a
 * daily reward, and a successful claim grants 10 experience with a roll-over into a new level at
 * 200. Rewarded ads are started from Press(4) and DoIt(10), and the state field records which of
 * the two asked, so whichever ad callback fires (HandleShowResult, OnV4VCResult or
 * onAdFinishedEvent) pays the matching reward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Mission : MonoBehaviour {
	/// <summary>
	/// Static, so the value outlives this component when the scene is reloaded; DoIt sets it when
	/// leaving for a daily task, and Start consumes it once to reopen the daily panel.
	/// </summary>
	private static bool reopenDailyMissions = false;
	/// <summary>
	/// Only one entry is meant to be active at a time; currentAppea holds its index and starts at
	/// 0, so the first toggleAppea call hides entry 0.
	/// </summary>
	public GameObject[] appea;
	public GameObject[] appea1;
	/// <summary>
	/// Daily "do" buttons in the order daily 0, 1, 2, 10, 11, so index 3 belongs to daily 10 and
	/// index 4 to daily 11.
	/// </summary>
	public Button[] dailyDo;
	private int currentAppea;
	private int currentAppea1;
	public Canvas Missions;
	public Canvas dailyMissions;
	/// <summary>
	/// Guide canvases for one-off missions that are not yet claimable: el[0] to el[3] serve
	/// missions 0 to 3, and el[4] serves mission 5, because mission 4 is an ad and has no guide.
	/// </summary>
	public Canvas[] el;
	/// <summary>
	/// Guide canvases for daily missions 0, 1 and 2 at the same indexes, and for daily 11 at index
	/// 3.
	/// </summary>
	public Canvas[] el1;
	/// <summary>
	/// Each one-off mission i from 0 to 5 has two buttons, at i and i + 6, and a claim disables
	/// both of them.
	/// </summary>
	public Button[] missionButton;
	public Text[] missionText;
	/// <summary>
	/// One claim button per daily mission, indexed 0 to 11 to match the ClaimIt index.
	/// </summary>
	public Button[] dailyMissionButton;
	public Text infoText;
	public Text infoText1;
	public AudioClip infoClip;
	/// <summary>
	/// "main" while the mission 4 ad is pending, "daily" while the daily 10 ad is pending, and ""
	/// otherwise; each reward branch resets it to "" so a later callback cannot pay the same reward
	/// again.
	/// </summary>
	private string state = "";
	/// <summary>
	/// Passed to every Vungle play call, but it is only built in Start when useVungle is set.
	/// </summary>
	private Dictionary<string, object> options;

	/// <summary>
	/// Plays infoClip, then scrolls the message on the main panel upward 0.5 units per step for 240
	/// steps, which is 120 units in all; each step waits at least 0.01 s, so the scroll lasts at
	/// least 2.4 s. Afterwards it parks the text at y = -130 and clears it.
	/// </summary>
	private IEnumerator Info(string info) {
		Camera.main.GetComponent<AudioSource> ().clip = infoClip;
		Camera.main.GetComponent<AudioSource> ().Play ();
		infoText.text = info;
		infoText.fontSize = 32;
		for (int i = 0; i < 240; i++) {
			infoText.transform.Translate (0, 0.5f, 0);
			yield return new WaitForSeconds (0.01f);
		}
		infoText.transform.localPosition = new Vector3 (0, -130.0f, 0);
		infoText.text = "";
	}

	/// <summary>
	/// Same scroll as Info, but on infoText1, which the daily panel uses for its claim and failure
	/// messages.
	/// </summary>
	private IEnumerator Info1(string info) {
		Camera.main.GetComponent<AudioSource> ().clip = infoClip;
		Camera.main.GetComponent<AudioSource> ().Play ();
		infoText1.text = info;
		infoText1.fontSize = 32;
		for (int i = 0; i < 240; i++) {
			infoText1.transform.Translate (0, 0.5f, 0);
			yield return new WaitForSeconds (0.01f);
		}
		infoText1.transform.localPosition = new Vector3 (0, -130.0f, 0);
		infoText1.text = "";
	}

	private void Awake() {
		// Date.ToString() gives the current day at midnight as text, so the stored key differs
		// only on the first launch of a new calendar day. That first launch snapshots the
		// baselines and resets the per-day flags.
		if (PlayerPrefs.GetString ("Awake", "") != System.DateTime.Now.Date.ToString ()) {
			PlayerPrefs.SetString ("Awake", System.DateTime.Now.Date.ToString());
			// These snapshots are the baselines for the coin, star and experience differences that
			// daily missions 7, 8 and 9 check.
			PlayerPrefs.SetInt ("AwakeCoin", PlayerPrefs.GetInt("coin", 0));
			PlayerPrefs.SetInt ("AwakeStar", PlayerPrefs.GetInt("star", 0));
			PlayerPrefs.SetInt ("AwakeEXP", PlayerPrefs.GetInt("exp", 0));
			PlayerPrefs.SetInt ("AwakeLevel", PlayerPrefs.GetInt("level", 0));
			// Daily missions 0 to 6 and 11 are not reset here, because each of them is gated by
			// its own stored claim date instead.
			PlayerPrefs.SetInt ("daily7Claimable", 1);
			PlayerPrefs.SetInt ("daily8Claimable", 1);
			PlayerPrefs.SetInt ("daily9Claimable", 1);
			PlayerPrefs.SetInt ("daily0Met", 0);
			PlayerPrefs.SetInt ("daily1Met", 0);
			PlayerPrefs.SetInt ("daily2Met", 0);
			PlayerPrefs.SetInt ("daily10Met", 0);
			PlayerPrefs.SetInt ("daily10Met1", 0);
			PlayerPrefs.SetInt ("daily11Met", 0);
		}
	}

	private void Start() {
		// A claimed one-off mission keeps its label and both of its buttons disabled across
		// sessions.
		if (PlayerPrefs.GetInt ("mission0Claimed", 0) == 1) {
			missionText [0].text = "Claimed";
			missionButton [0].interactable = false;
			missionButton [6].interactable = false;
		}
		if (PlayerPrefs.GetInt ("mission1Claimed", 0) == 1) {
			missionText [1].text = "Claimed";
			missionButton [1].interactable = false;
			missionButton [7].interactable = false;
		}
		if (PlayerPrefs.GetInt ("mission2Claimed", 0) == 1) {
			missionText [2].text = "Claimed";
			missionButton [2].interactable = false;
			missionButton [8].interactable = false;
		}
		if (PlayerPrefs.GetInt ("mission3Claimed", 0) == 1) {
			missionText [3].text = "Claimed";
			missionButton [3].interactable = false;
			missionButton [9].interactable = false;
		}
		if (PlayerPrefs.GetInt ("mission4Claimed", 0) == 1) {
			missionText [4].text = "Claimed";
			missionButton [4].interactable = false;
			missionButton [10].interactable = false;
		}
		if (PlayerPrefs.GetInt ("mission5Claimed", 0) == 1) {
			missionText [5].text = "Claimed";
			missionButton [5].interactable = false;
			missionButton [11].interactable = false;
		}
		// A daily task already done today keeps its "do" button disabled.
		if (PlayerPrefs.GetInt("daily0Met", 0) == 1) {
			dailyDo [0].interactable = false;
		}
		if (PlayerPrefs.GetInt("daily1Met", 0) == 1) {
			dailyDo [1].interactable = false;
		}
		if (PlayerPrefs.GetInt("daily2Met", 0) == 1) {
			dailyDo [2].interactable = false;
		}
		if (PlayerPrefs.GetInt("daily10Met", 0) == 1) {
			dailyDo [3].interactable = false;
		}
		if (PlayerPrefs.GetInt("daily11Met", 0) == 1) {
			dailyDo [4].interactable = false;
		}
		// The empty then-branch leaves the button in its editor state when a claim is possible,
		// and the else-branch disables it otherwise. Daily 0 can be claimed once it is met and its
		// stored claim date is not today.
		if (PlayerPrefs.GetString ("daily0", "") != System.DateTime.Now.Date.ToString () && PlayerPrefs.GetInt("daily0Met", 0) == 1) {
		} else {
			dailyMissionButton [0].interactable = false;
		}
		if (PlayerPrefs.GetString ("daily1", "") != System.DateTime.Now.Date.ToString () && PlayerPrefs.GetInt("daily1Met", 0) == 1) {
		} else {
			dailyMissionButton [1].interactable = false;
		}
		if (PlayerPrefs.GetString ("daily2", "") != System.DateTime.Now.Date.ToString () && PlayerPrefs.GetInt("daily2Met", 0) == 1) {
		} else {
			dailyMissionButton [2].interactable = false;
		}
		// The hour windows are 0–11 for daily 3, 12–17 for daily 4, 18–20 for daily 5 and 21–23
		// for daily 6, in local time. For example, at 14:30 only button 4 can stay enabled, and
		// only if daily4 does not already hold today.
		if ((PlayerPrefs.GetString ("daily3", "") != System.DateTime.Now.Date.ToString () && (System.DateTime.Now.Hour >= 0 && System.DateTime.Now.Hour < 12))) {
		} else {
			dailyMissionButton [3].interactable = false;
		}
		if ((PlayerPrefs.GetString ("daily4", "") != System.DateTime.Now.Date.ToString () && (System.DateTime.Now.Hour >= 12 && System.DateTime.Now.Hour < 18))) {
		} else {
			dailyMissionButton [4].interactable = false;
		}
		if ((PlayerPrefs.GetString ("daily5", "") != System.DateTime.Now.Date.ToString () && (System.DateTime.Now.Hour >= 18 && System.DateTime.Now.Hour < 21))) {
		} else {
			dailyMissionButton [5].interactable = false;
		}
		if ((PlayerPrefs.GetString ("daily6", "") != System.DateTime.Now.Date.ToString () && (System.DateTime.Now.Hour >= 21 && System.DateTime.Now.Hour < 24))) {
		} else {
			dailyMissionButton [6].interactable = false;
		}
		// This needs at least 100 coins gained today. For example, with AwakeCoin 250, a balance
		// of 350 gives 100 > 99 and the button stays enabled, while 349 gives 99 and disables it.
		if ((PlayerPrefs.GetInt ("coin", 0) - PlayerPrefs.GetInt ("AwakeCoin", 0) > 99 && PlayerPrefs.GetInt ("daily7Claimable", 1) == 1)) {
		} else {
			dailyMissionButton [7].interactable = false;
		}
		// This needs at least 2 stars gained since the daily snapshot.
		if ((PlayerPrefs.GetInt ("star", 0) - PlayerPrefs.GetInt ("AwakeStar", 0) > 1 && PlayerPrefs.GetInt ("daily8Claimable", 1) == 1)) {
		} else {
			dailyMissionButton [8].interactable = false;
		}
		// Experience gained today is (level − AwakeLevel) × 200 − AwakeEXP + exp, and it must
		// reach 70. For example, a snapshot of level 3 with 180 exp and a current level 4 with 60
		// exp gives 200 − 180 + 60 = 80, which enables the button. Every reward path repeats this
		// check, so button 9 lights up as soon as the threshold is crossed.
		if (((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1)) {
		} else {
			dailyMissionButton [9].interactable = false;
		}
		// daily10Met1 is 1 only between finishing the daily ad and claiming its reward, whatever
		// the date.
		if (PlayerPrefs.GetInt ("daily10Met1", 0) != 1) {
			dailyMissionButton [10].interactable = false;
		}
		if (PlayerPrefs.GetString ("daily11", "") != System.DateTime.Now.Date.ToString () && PlayerPrefs.GetInt("daily11Met", 0) == 1) {
		} else {
			dailyMissionButton [11].interactable = false;
		}

		if (Advertisement.isSupported && !Advertisement.isInitialized) {
			Advertisement.Initialize (Ads.Unity_AppId, false);
		}
		// The adPlayableEvent handler reports a failure only when no ad is available, and only on
		// the panel named by state; with state "" it shows nothing.
		if (Ads.useVungle) {
			Vungle.init (Ads.Vungle_AppId, "", "");
			options = new Dictionary<string, object> ();
			options ["incentivized"] = true;
			Vungle.onAdFinishedEvent += onAdFinishedEvent;
			Vungle.adPlayableEvent += (isAdAvailable) => {
				if (!isAdAvailable) {
					switch (state) {
					case "main":
						StartCoroutine (Info ("Sorry, the ads failed to show, please try again or contact us If the ads always failed to show"));
						break;
					case "daily":
						StartCoroutine (Info1 ("Sorry, the ads failed to show, please try again or contact us If the ads always failed to show"));
						break;
					}
				}
			};
		}
		if (Ads.useAdColony) {
			// The AdColony callbacks are assigned before Configure, so results from the configured
			// zone reach this component.
			AdColony.OnVideoFinished = OnVideoFinished;
			AdColony.OnV4VCResult = OnV4VCResult;
			AdColony.Configure ("version:1.0,store:google", Ads.AdColony_AppId, new string[] { Ads.AdColony_ZoneId });
		}
		if (reopenDailyMissions) {
			// The delay makes Press(6) run after this Start has finished, not inside it; the flag
			// is cleared so a later reload does not reopen the panel again.
			Invoke ("OpenDailyMissions", 0.01f);
			reopenDailyMissions = false;
		}
	}

	private void OpenDailyMissions() {
		Press (6);
	}

	private void OnDestroy() {
		// Removes the handler added in Start, so Vungle's event no longer holds a delegate to this
		// destroyed component.
		Vungle.onAdFinishedEvent -= onAdFinishedEvent;
	}

	/// <summary>
	/// Uses AdColony's rewarded video when the zone has one available, and otherwise plays a Vungle
	/// ad with options. The payout then arrives in OnV4VCResult or onAdFinishedEvent, which read
	/// state.
	/// </summary>
	public void PlayV4VCAd() {
		if (AdColony.IsV4VCAvailable (Ads.AdColony_ZoneId)) {
			AdColony.ShowV4VC (true, Ads.AdColony_ZoneId);
		} else {
			Vungle.playAdWithOptions (options);
		}
	}

	/// <summary>
	/// When AdColony reports that no video was shown, this falls back to a Vungle ad.
	/// </summary>
	private void OnVideoFinished(bool ad_was_shown) {
		if (!ad_was_shown) {
			Vungle.playAdWithOptions (options);
		}
	}

	/// <summary>
	/// On success it pays the reward for whichever ad state names, like the other callbacks, but
	/// the "main" branch shows no "+10 Exp." message. On failure it plays a Vungle ad instead.
	/// </summary>
	public void OnV4VCResult(bool success, string name, int amount) {
		if (success) {
			switch (state) {
			case "daily":
				// daily10Met marks the task done, daily10Met1 lets the claim button stay enabled,
				// and the stored date blocks a second ad today through DoIt(10).
				PlayerPrefs.SetInt ("daily10Met", 1);
				PlayerPrefs.SetInt ("daily10Met1", 1);
				PlayerPrefs.SetString ("daily10", System.DateTime.Now.Date.ToString ());
				dailyDo [3].interactable = false;
				dailyMissionButton [10].interactable = true;
				state = "";
				break;
			case "main":
				PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
				if (PlayerPrefs.GetInt ("exp", 0) > 199) {
					PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
					PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
				}
				PlayerPrefs.SetInt ("mission4Claimed", 1);
				PlayerPrefs.SetInt ("mission4Claimable", 0);
				missionButton [4].interactable = false;
				missionButton [10].interactable = false;
				missionText [4].text = "Claimed";
				if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
					dailyMissionButton [9].interactable = true;
				}
				state = "";
				break;
			}
		} else {
			Vungle.playAdWithOptions (options);
		}
	}

	/// <summary>
	/// Handles the Unity Ads result. A skipped ad matches neither case, so it pays nothing and
	/// leaves state as it was.
	/// </summary>
	private void HandleShowResult (ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			switch (state) {
			case "daily":
				PlayerPrefs.SetInt ("daily10Met", 1);
				PlayerPrefs.SetInt ("daily10Met1", 1);
				PlayerPrefs.SetString ("daily10", System.DateTime.Now.Date.ToString ());
				dailyDo [3].interactable = false;
				dailyMissionButton [10].interactable = true;
				state = "";
				break;
			case "main":
				PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
				StartCoroutine (Info ("+10 Exp."));
				if (PlayerPrefs.GetInt ("exp", 0) > 199) {
					PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
					PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
				}
				PlayerPrefs.SetInt ("mission4Claimed", 1);
				PlayerPrefs.SetInt ("mission4Claimable", 0);
				missionButton [4].interactable = false;
				missionButton [10].interactable = false;
				missionText [4].text = "Claimed";
				if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
					dailyMissionButton [9].interactable = true;
				}
				state = "";
				break;
			}
			break;
		case ShowResult.Failed:
			switch (state) {
			case "main":
				StartCoroutine (Info ("Sorry, the ads failed to show, please try again or contact us If the ads always failed to show"));
				break;
			case "daily":
				StartCoroutine (Info1 ("Sorry, the ads failed to show, please try again or contact us If the ads always failed to show"));
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Pays out without inspecting arg, so any finished Vungle ad counts.
	/// </summary>
	private void onAdFinishedEvent(AdFinishedEventArgs arg) {
		switch (state) {
		case "daily":
			PlayerPrefs.SetInt ("daily10Met", 1);
			PlayerPrefs.SetInt ("daily10Met1", 1);
			PlayerPrefs.SetString ("daily10", System.DateTime.Now.Date.ToString ());
			dailyDo [3].interactable = false;
			dailyMissionButton [10].interactable = true;
			state = "";
			break;
		case "main":
			PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
			StartCoroutine (Info ("+10 Exp."));
			if (PlayerPrefs.GetInt ("exp", 0) > 199) {
				PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
				PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
			}
			PlayerPrefs.SetInt ("mission4Claimed", 1);
			PlayerPrefs.SetInt ("mission4Claimable", 0);
			missionButton [4].interactable = false;
			missionButton [10].interactable = false;
			missionText [4].text = "Claimed";
			if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
				dailyMissionButton [9].interactable = true;
			}
			state = "";
			break;
		// With no mission ad pending, the event is passed to the Shop component on the object
		// named "shopMenu", so an ad started from the shop is paid there.
		case "":
			GameObject.Find ("shopMenu").GetComponent<Shop> ().onAdFinishedEvent (arg);
			break;
		}
	}

	/// <summary>
	/// Hides the currently shown entry and shows the one at index; an index outside the array
	/// throws before currentAppea is updated.
	/// </summary>
	public void toggleAppea(int index) {
		appea [currentAppea].SetActive (false);
		appea [index].SetActive (true);
		currentAppea = index;
	}

	public void toggleAppea1(int index) {
		appea1 [currentAppea1].SetActive (false);
		appea1 [index].SetActive (true);
		currentAppea1 = index;
	}

	/// <summary>
	/// Indexes 0 to 5 are the one-off missions (4 is the ad mission), 6 opens the daily panel and 7
	/// returns to the one-off panel.
	/// </summary>
	public void Press(int index) {
		switch (index) {
		case 0:
			// The claimable flags for missions 0 to 3 and 5 default to 0, and this class only ever
			// clears them.
			if (PlayerPrefs.GetInt ("mission0Claimable", 0) == 1) {
				PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
				StartCoroutine (Info ("+10 Exp."));
				// Over 199 experience rolls into one more level, which keeps the remainder: the total
				// minus 200, here and in every other reward path.
				if (PlayerPrefs.GetInt ("exp", 0) > 199) {
					PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
					PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
				}
				PlayerPrefs.SetInt ("mission0Claimed", 1);
				PlayerPrefs.SetInt ("mission0Claimable", 0);
				missionButton [0].interactable = false;
				missionButton [6].interactable = false;
				missionText [0].text = "Claimed";
				if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
					dailyMissionButton [9].interactable = true;
				}
			} else {
				// When the mission cannot be claimed yet, this opens its guide canvas and hides
				// the mission panel instead.
				el [0].enabled = true;
				mainMenu.mission = true;
				Missions.enabled = false;
			}
			break;
		case 1:
			if (PlayerPrefs.GetInt ("mission1Claimable", 0) == 1) {
				PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
				StartCoroutine (Info ("+10 Exp."));
				if (PlayerPrefs.GetInt ("exp", 0) > 199) {
					PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
					PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
				}
				PlayerPrefs.SetInt ("mission1Claimed", 1);
				PlayerPrefs.SetInt ("mission1Claimable", 0);
				missionButton [1].interactable = false;
				missionButton [7].interactable = false;
				missionText [1].text = "Claimed";
				if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0)>69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
					dailyMissionButton [9].interactable = true;
				}
			} else {
				el [1].enabled = true;
				mainMenu.mission = true;
				Missions.enabled = false;
			}
			break;
		case 2:
			if (PlayerPrefs.GetInt ("mission2Claimable", 0) == 1) {
				PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
				StartCoroutine (Info ("+10 Exp."));
				if (PlayerPrefs.GetInt ("exp", 0) > 199) {
					PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
					PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
				}
				PlayerPrefs.SetInt ("mission2Claimed", 1);
				PlayerPrefs.SetInt ("mission2Claimable", 0);
				missionButton [2].interactable = false;
				missionButton [8].interactable = false;
				missionText [2].text = "Claimed";
				if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
					dailyMissionButton [9].interactable = true;
				}
			} else {
				el [2].enabled = true;
				mainMenu.mission = true;
				Missions.enabled = false;
			}
			break;
		case 3:
			if (PlayerPrefs.GetInt ("mission3Claimable", 0) == 1) {
				PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
				StartCoroutine (Info ("+10 Exp."));
				if (PlayerPrefs.GetInt ("exp", 0) > 199) {
					PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
					PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
				}
				PlayerPrefs.SetInt ("mission3Claimed", 1);
				PlayerPrefs.SetInt ("mission3Claimable", 0);
				missionButton [3].interactable = false;
				missionButton [9].interactable = false;
				missionText [3].text = "Claimed";
				if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
					dailyMissionButton [9].interactable = true;
				}
			} else {
				el [3].enabled = true;
				mainMenu.mission = true;
				Missions.enabled = false;
			}
			break;
		case 4:
			// Unlike the other missions, this flag defaults to 1, so mission 4 stays claimable
			// until an ad reward clears it. The reward itself is paid later, in the ad callback.
			if (PlayerPrefs.GetInt ("mission4Claimable", 1) == 1) {
				state = "main";
				// Uses Unity Ads when the placement is ready and enabled, and otherwise falls back
				// to PlayV4VCAd.
				if (Advertisement.IsReady (Ads.Unity_AdId) && Ads.useUnity) {
					Advertisement.Show (Ads.Unity_AdId, new ShowOptions { resultCallback = HandleShowResult });
				} else {
					PlayV4VCAd ();
				}
			}
			break;
		case 5:
			if (PlayerPrefs.GetInt ("mission5Claimable", 0) == 1) {
				PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
				StartCoroutine (Info ("+10 Exp."));
				if (PlayerPrefs.GetInt ("exp", 0) > 199) {
					PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
					PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
				}
				PlayerPrefs.SetInt ("mission5Claimed", 1);
				PlayerPrefs.SetInt ("mission5Claimable", 0);
				missionButton [5].interactable = false;
				missionButton [11].interactable = false;
				missionText [5].text = "Claimed";
				if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
					dailyMissionButton [9].interactable = true;
				}
			} else {
				// Mission 5 uses el[4], because mission 4 has no guide canvas.
				el [4].enabled = true;
				mainMenu.mission = true;
				Missions.enabled = false;
				}
			break;
		case 6:
			// Switches between the two panels by toggling the canvases' enabled flags.
			dailyMissions.enabled = true;
			Missions.enabled = false;
			break;
		case 7:
			Missions.enabled = true;
			dailyMissions.enabled = false;
			break;
		}
	}

	/// <summary>
	/// Indexes 0, 1, 2 and 11 open the guide canvas for that daily mission and set
	/// reopenDailyMissions, so returning reopens the daily panel. Index 10 starts the rewarded ad.
	/// The rest do nothing.
	/// </summary>
	public void DoIt(int index) {
		switch (index) {
		case 0:
			el1 [0].enabled = true;
			dailyMissions.enabled = false;
			reopenDailyMissions = true;
			mainMenu.mission = true;
			break;
		case 1:
			el1 [1].enabled = true;
			dailyMissions.enabled = false;
			reopenDailyMissions = true;
			mainMenu.mission = true;
			break;
		case 2:
			el1 [2].enabled = true;
			dailyMissions.enabled = false;
			reopenDailyMissions = true;
			mainMenu.mission = true;
			break;
		case 3:
			break;
		case 4:
			break;
		case 5:
			break;
		case 6:
			break;
		case 7:
			break;
		case 8:
			break;
		case 9:
			break;
		case 10:
			// The date is written only when the ad finishes, so after one completed ad the daily
			// ad cannot be started again until the next day.
			if (PlayerPrefs.GetString ("daily10", "") != System.DateTime.Now.Date.ToString ()) {
				// Set before the ad starts, so the completion callback knows to pay the daily
				// reward.
				state = "daily";
				if (Advertisement.IsReady (Ads.Unity_AdId) && Ads.useUnity) {
					Advertisement.Show (Ads.Unity_AdId, new ShowOptions { resultCallback = HandleShowResult });
				} else {
					PlayV4VCAd ();
				}
			}
			break;
		case 11:
			el1 [3].enabled = true;
			dailyMissions.enabled = false;
			reopenDailyMissions = true;
			mainMenu.mission = true;
			break;
		}
	}

	/// <summary>
	/// Pays 10 experience for one daily mission. Missions 0 to 6, 10 and 11 record today's date as
	/// their claim date, while 7, 8 and 9 clear their Claimable flag, which Awake resets the next
	/// day. A failed check only shows a message on the daily panel.
	/// </summary>
	public void ClaimIt(int index) {
		switch (index) {
		case 0:
			// This needs both the met flag from today and no claim recorded for today.
			if (PlayerPrefs.GetString ("daily0", "") != System.DateTime.Now.Date.ToString () && PlayerPrefs.GetInt ("daily0Met", 0)==1) {
				PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
				StartCoroutine (Info1 ("+10 Exp."));
				if (PlayerPrefs.GetInt ("exp", 0) > 199) {
					PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
					PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
				}
				PlayerPrefs.SetString ("daily0", System.DateTime.Now.Date.ToString ());
				dailyMissionButton [0].interactable = false;
				if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
					dailyMissionButton [9].interactable = true;
				}
			} else {
				StartCoroutine (Info1 ("Condiotions Not Met"));
			}
			break;
		case 1:
			if (PlayerPrefs.GetString ("daily1", "") != System.DateTime.Now.Date.ToString () && PlayerPrefs.GetInt ("daily1Met", 0)==1) {
				PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
				StartCoroutine (Info1 ("+10 Exp."));
				if (PlayerPrefs.GetInt ("exp", 0) > 199) {
					PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
					PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
				}
				PlayerPrefs.SetString ("daily1", System.DateTime.Now.Date.ToString ());
				dailyMissionButton [1].interactable = false;
				if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
					dailyMissionButton [9].interactable = true;
				}
			} else {
				StartCoroutine (Info1 ("Condiotions Not Met"));
			}
			break;
		case 2:
			if (PlayerPrefs.GetString ("daily2", "") != System.DateTime.Now.Date.ToString () && PlayerPrefs.GetInt ("daily2Met", 0)==1) {
				PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
				StartCoroutine (Info1 ("+10 Exp."));
				if (PlayerPrefs.GetInt ("exp", 0) > 199) {
					PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
					PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
				}
				PlayerPrefs.SetString ("daily2", System.DateTime.Now.Date.ToString ());
				dailyMissionButton [2].interactable = false;
				if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
					dailyMissionButton [9].interactable = true;
				}
			} else {
				StartCoroutine (Info1 ("Condiotions Not Met"));
			}
			break;
		case 3:
			// The hour window is checked again at claim time, so a button left enabled since Start
			// pays nothing once its window has passed.
			if (PlayerPrefs.GetString ("daily3", "") != System.DateTime.Now.Date.ToString ()) {
				if (System.DateTime.Now.Hour >= 0 && System.DateTime.Now.Hour < 12) {
					PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
					StartCoroutine (Info1 ("+10 Exp."));
					if (PlayerPrefs.GetInt ("exp", 0) > 199) {
						PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
						PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
					}
					PlayerPrefs.SetString ("daily3", System.DateTime.Now.Date.ToString ());
					dailyMissionButton [3].interactable = false;
					if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
						dailyMissionButton [9].interactable = true;
					}
				} else {
					StartCoroutine (Info1 ("Condiotions Not Met"));
				}
			} else {
				StartCoroutine (Info1 ("Condiotions Not Met"));
			}
			break;
		case 4:
			if (PlayerPrefs.GetString ("daily4", "") != System.DateTime.Now.Date.ToString ()) {
				if (System.DateTime.Now.Hour >= 12 && System.DateTime.Now.Hour < 18) {
					PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
					StartCoroutine (Info1 ("+10 Exp."));
					if (PlayerPrefs.GetInt ("exp", 0) > 199) {
						PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
						PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
					}
					PlayerPrefs.SetString ("daily4", System.DateTime.Now.Date.ToString ());
					dailyMissionButton [4].interactable = false;
					if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
						dailyMissionButton [9].interactable = true;
					}
				} else {
					StartCoroutine (Info1 ("Condiotions Not Met"));
				}
			} else {
				StartCoroutine (Info1 ("Condiotions Not Met"));
			}
			break;
		case 5:
			if (PlayerPrefs.GetString ("daily5", "") != System.DateTime.Now.Date.ToString ()) {
				if (System.DateTime.Now.Hour >= 18 && System.DateTime.Now.Hour < 21) {
					PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
					StartCoroutine (Info1 ("+10 Exp."));
					if (PlayerPrefs.GetInt ("exp", 0) > 199) {
						PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
						PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
					}
					PlayerPrefs.SetString ("daily5", System.DateTime.Now.Date.ToString ());
					dailyMissionButton [5].interactable = false;
					if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
						dailyMissionButton [9].interactable = true;
					}
				} else {
					StartCoroutine (Info1 ("Condiotions Not Met"));
				}
			} else {
				StartCoroutine (Info1 ("Condiotions Not Met"));
			}
			break;
		case 6:
			if (PlayerPrefs.GetString ("daily6", "") != System.DateTime.Now.Date.ToString ()) {
				if (System.DateTime.Now.Hour >= 21 && System.DateTime.Now.Hour < 24) {
					PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
					StartCoroutine (Info1 ("+10 Exp."));
					if (PlayerPrefs.GetInt ("exp", 0) > 199) {
						PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
						PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
					}
					PlayerPrefs.SetString ("daily6", System.DateTime.Now.Date.ToString ());
					dailyMissionButton [6].interactable = false;
					if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
						dailyMissionButton [9].interactable = true;
					}
				} else {
					StartCoroutine (Info1 ("Condiotions Not Met"));
				}
			} else {
				StartCoroutine (Info1 ("Condiotions Not Met"));
			}
			break;
		case 7:
			// This uses the same 100-coin threshold as Start.
			if (PlayerPrefs.GetInt ("coin", 0) - PlayerPrefs.GetInt ("AwakeCoin", 0) > 99 && PlayerPrefs.GetInt ("daily7Claimable", 1) == 1) {
				PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
				StartCoroutine (Info1 ("+10 Exp."));
				if (PlayerPrefs.GetInt ("exp", 0) > 199) {
					PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
					PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
				}
				PlayerPrefs.SetInt ("daily7Claimable", 0);
				dailyMissionButton [7].interactable = false;
				if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
					dailyMissionButton [9].interactable = true;
				}
			} else {
				StartCoroutine (Info1 ("Condiotions Not Met"));
			}
			break;
		case 8:
			// This uses the same 2-star threshold as Start.
			if (PlayerPrefs.GetInt ("star", 0) - PlayerPrefs.GetInt ("AwakeStar", 0) > 1 && PlayerPrefs.GetInt ("daily8Claimable", 1) == 1) {
				PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
				StartCoroutine (Info1 ("+10 Exp."));
				if (PlayerPrefs.GetInt ("exp", 0) > 199) {
					PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
					PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
				}
				PlayerPrefs.SetInt ("daily8Claimable", 0);
				dailyMissionButton [8].interactable = false;
				if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
					dailyMissionButton [9].interactable = true;
				}
			} else {
				StartCoroutine (Info1 ("Condiotions Not Met"));
			}
			break;
		case 9:
			// This uses the same 70-experience threshold as Start, and the 10 paid here also count
			// toward that difference.
			if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
				PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
				StartCoroutine (Info1 ("+10 Exp."));
				if (PlayerPrefs.GetInt ("exp", 0) > 199) {
					PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
					PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
				}
				// Because the flag is cleared first, the recheck below is false and button 9 stays
				// disabled.
				PlayerPrefs.SetInt ("daily9Claimable", 0);
				dailyMissionButton [9].interactable = false;
				if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
					dailyMissionButton [9].interactable = true;
				}
			} else {
				StartCoroutine (Info1 ("Condiotions Not Met"));
			}
			break;
		case 10:
			// This checks only daily10Met, not the date. daily10Met1 is cleared afterward, so
			// Start keeps the claim button disabled on later loads.
			if (PlayerPrefs.GetInt ("daily10Met", 0) == 1) {
				PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
				StartCoroutine (Info1 ("+10 Exp."));
				if (PlayerPrefs.GetInt ("exp", 0) > 199) {
					PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
					PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
				}
				PlayerPrefs.SetString ("daily10", System.DateTime.Now.Date.ToString ());
				dailyMissionButton [10].interactable = false;
				if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
					dailyMissionButton [9].interactable = true;
				}
				PlayerPrefs.SetInt ("daily10Met1", 0);
			} else {
				StartCoroutine (Info1 ("Condiotions Not Met"));
			}
			break;
		case 11:
			// This is the same date-and-met rule as daily 0.
			if (PlayerPrefs.GetString ("daily11", "") != System.DateTime.Now.Date.ToString () && PlayerPrefs.GetInt("daily11Met", 0)==1) {
				PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) + 10);
				StartCoroutine (Info1 ("+10 Exp."));
				if (PlayerPrefs.GetInt ("exp", 0) > 199) {
					PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level", 0) + 1);
					PlayerPrefs.SetInt ("exp", PlayerPrefs.GetInt ("exp", 0) - 200);
				}
				PlayerPrefs.SetString ("daily11", System.DateTime.Now.Date.ToString ());
				dailyMissionButton [11].interactable = false;
				if ((PlayerPrefs.GetInt ("level", 0) - PlayerPrefs.GetInt ("AwakeLevel", 0)) * 200 - PlayerPrefs.GetInt ("AwakeEXP", 0) + PlayerPrefs.GetInt ("exp", 0) > 69 && PlayerPrefs.GetInt ("daily9Claimable", 1) == 1) {
					dailyMissionButton [9].interactable = true;
				}
			} else {
				StartCoroutine (Info1 ("Condiotions Not Met"));
			}
			break;
		}
	}
}
