/*
 * Runs a memory game in which a random sequence of button indices is played back and the player
 * must repeat it. Generate fills order[0..level] with values 0 to 8. Computer plays them through
 * repeated Invoke calls, and Validate compares each press against order[step]. After level + 1
 * presses, _Win or _Lose shows a result canvas, and Win or Lose reloads the scene. The static
 * level, points and first outlive that reload, so Start begins the next round at once when first
 * is false.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class Bonus : MonoBehaviour {

	public int startLevel = 1, winsToLevel = 5;
	/// <summary>
	/// Unfilled entries stay -1, which Computer treats as the end of the sequence. Ten slots fit
	/// level up to 9, the level at which Win stops raising it.
	/// </summary>
	private int[] order = { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
	public static int level = 1;
	private static bool first = true;
	public Text starText, coinText, starsText;
	public GameObject musicBox;

	public Text levelUp;
	public AudioClip lose, gameOverClip;
	private static int points;

	public Image[] button;
	public Text[] buttonText;
	public AudioClip[] buttonAudio;
	public Sprite dimmed, lighted;
	public Canvas playCanvas, mainCanvas, winCanvas, loseCanvas;
	private int step = 0;
	private bool lost = false;

	public void Back()
	{
		SceneManager.LoadScene ("Menu");
		Destroy (musicBox);
		Destroy (GameObject.Find ("MusicBox"));
		// An ad is shown only when a round was started since the last return to the menu.
		if (!first)
			Ads.ShowAd ();
		first = true;
	}

	public void New()
	{
		level = startLevel;
		PlayerPrefs.SetInt ("bonusLevel", level);
		mainCanvas.enabled = true;
		playCanvas.enabled = false;
		first = false;
		Generate ();
		Invoke ("Computer", 1.0f);
	}

	public void Continue()
	{
		mainCanvas.enabled = true;
		playCanvas.enabled = false;
		// A stored level of 0 is read as startLevel.
		if (PlayerPrefs.GetInt ("bonusLevel", startLevel) == 0)
			level = startLevel;
		else
			level = PlayerPrefs.GetInt ("bonusLevel", startLevel);
		first = false;
		Generate ();
		Invoke ("Computer", 1.0f);
	}


	void Start()
	{
		coinText.text = string.Empty + PlayerPrefs.GetInt ("coin", 0);
		starText.text = string.Empty + PlayerPrefs.GetInt ("star", 0);
		if (!first) {
			mainCanvas.enabled = true;
			playCanvas.enabled = false;
			Generate ();
			Invoke ("Computer", 1.0f);
			Destroy (musicBox);
		} else {
			if (!GameObject.Find ("MusicBox").GetComponent<AudioSource> ().isPlaying) {
				GameObject.Find ("MusicBox").GetComponent<AudioSource> ().Play ();
			}
		}
	}

	/// <summary>
	/// A wrong press only sets lost and does not end the round. The round is judged after level + 1
	/// presses. Presses while the computer still plays its sequence are not taken.
	/// </summary>
	public void Validate(int index)
	{
		if (IsInvoking ("Computer"))
			return;
		Press (index);
		if (index != order [step])
			lost = true;
		step++;
		if (step == level + 1)
			if (lost)
				StartCoroutine (_Lose ());	
			else
				_Win ();
	}

	public void Press(int index)
	{
		button [index].sprite = dimmed;
		buttonText [index].color = Color.black;
		GetComponent<AudioSource> ().clip = buttonAudio[index];
		GetComponent<AudioSource> ().Play ();
		StartCoroutine (Light (index));
	}

	IEnumerator Light(int index)
	{
		yield return new WaitForSeconds (0.15f);
		button [index].sprite = lighted;
		buttonText [index].color = Color.yellow;
	}

	void Generate()
	{
		// Fills level + 1 slots, for example indices 0 to 3 at level 3. Random.Range with ints
		// excludes 9.
		for (int a = 0; a <= level; a++) {
			order [a] = Random.Range (0, 9);
		}
	}

	/// <summary>
	/// Plays one step every 0.5 s, stopping at the first -1 or the end of the array. It then resets
	/// step to 0 so Validate counts the player's presses from the first step.
	/// </summary>
	void Computer()
	{
		Press (order[step]);
		step++;
		if (step < order.Length && order [step] != -1) {
			Invoke ("Computer", 0.5f);
		} else {
			step = 0;
		}
	}

	void _Win()
	{
		PlayerPrefs.SetInt ("coin", PlayerPrefs.GetInt ("coin", 0) + 5);
		// Gives a star with a one-in-five chance.
		if (Random.Range (0, 5) == 0) {
			PlayerPrefs.SetInt ("star", PlayerPrefs.GetInt ("star", 0) + 1);
			starsText.text = "+ 1";
		}
		winCanvas.enabled = true;
		mainCanvas.enabled = false;
	
		points++;
		// With winsToLevel 5, the fifth win since the last level-up shows the message, and Win
		// then raises level and clears points.
		if (points == winsToLevel && level != 9) {
			levelUp.text = "You Just Leveled Up!";
		}
	}

	IEnumerator _Lose()
	{
		mainCanvas.enabled = false;
		loseCanvas.enabled = true;
		mainCanvas.enabled = true;
		GameObject.Find ("MusicBox").GetComponent<AudioSource> ().Stop ();
		GetComponent<AudioSource> ().clip = lose;
		GetComponent<AudioSource> ().Play ();
		// Raises the reference width from 570 to 4080 in 40 steps of 90, about 0.01 s apart.
		for (int a = 570; a <= 4096; a+=90) {
			mainCanvas.gameObject.GetComponent<CanvasScaler> ().referenceResolution = new Vector2 (a, 560);
			yield return new WaitForSeconds (0.01f);
		}
		mainCanvas.enabled = false;
	}

	public void Win()
	{
		if (points == winsToLevel && level != 9) {
			points = 0;
			level++;
			PlayerPrefs.SetInt ("bonusLevel", level);

		}
		// Reloading resets instance state (order, step, lost), while the static level, points and
		// first carry over.
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}

	public void Lose()
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}
}
