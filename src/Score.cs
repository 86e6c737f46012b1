/*
 * Keeps the score of one game. It sits on the God object, but its state and the calls the other
 * scripts make are static; Start begins a game and keeps this instance so the static calls can
 * reach the two text prefabs. Every kill earns its points times the multiplier, and five kills in
 * a row raise the multiplier by one; a missed shot costs five points and one multiplier level.
 * Bests and the play count are kept in PlayerPrefs, and the play count also in a small file.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Score : MonoBehaviour {
	# region vars
	private const int STEPS_PER_MULTIPLIER = 5;
	private const int MAX_MULTIPLIER = 99;
	private const int LANDED_TO_ATTACK = 4;
	private const string PLAY_COUNT_FILE = "playcount.txt";

	public Transform pointsAddedPrefab;
	public Transform killTextPrefab;

	public static int soldiersHit;
	public static int parachutesHit;
	public static int doubleHits;
	public static int helisHit;
	public static int bombersHit;
	public static int bombsHit;
	public static int maxMultiplier = 1;
	public static float survivedTime;

	private static Score instance;
	private static int score;
	private static int multiplier = 1;
	private static int multiplierSteps;
	private static bool showingScore;
	private static float startTime;
	private static float scoreOverlayTime;
	private static List<SoldierController> landed = new List<SoldierController>();
	# endregion

	# region start
	// Use this for initialization
	void Start () {
		instance = this;
		clearStatic();
		startTime = Time.time;

		PlayerPrefs.SetInt("playCount", readPlayCountPlayerPrefs() + 1);
		File.WriteAllText(playCountPath(), "" + (readPlayCountFile() + 1));
	}
	# endregion

	# region kills
	public static void soldierKilled(Transform t) {
		soldiersHit++;
		addPoints(10);
	}

	public static void parachuteHit(Transform t) {
		parachutesHit++;
		addPoints(5);
		showKillText("CRUEL", t);
	}

	public static void soldierWithoutParachuteKilled(Transform t) {
		doubleHits++;
		addPoints(20);
		showKillText("DOUBLE KILL", t);
	}

	public static void heliDestroyed(Transform t) {
		helisHit++;
		addPoints(25);
	}

	public static void bomberDestroyed(Transform t) {
		bombersHit++;
		addPoints(50);
	}

	public static void bombDestroyed(Transform t) {
		bombsHit++;
		addPoints(15);
	}

	// every kill is one step towards the next multiplier
	private static void addPoints(int points) {
		score += points * multiplier;
		showPoints("+" + points * multiplier);

		multiplierSteps++;
		if (multiplierSteps >= STEPS_PER_MULTIPLIER) {
			multiplierSteps = 0;
			multiplier = Mathf.Min(MAX_MULTIPLIER, multiplier + 1);
			maxMultiplier = Mathf.Max(maxMultiplier, multiplier);
			GameSound.getInstance().playMultiplierUp(multiplier);
		}
	}
	# endregion

	# region misses
	public static void missedShot(Transform t) {
		score -= 5;
		showPoints("-5");

		multiplierSteps = 0;
		if (multiplier > 1) {
			multiplier--;
			GameSound.getInstance().playMultiplierDown();
		}
	}

	public static void missedHeli(Transform t) {
		multiplierSteps = 0;
	}

	public static void missedBomber(Transform t) {
		multiplierSteps = 0;
	}

	public static void shot(Transform t) {
		GameSound.getInstance().playCannonShot();
	}
	# endregion

	# region texts
	// "+xx" and "-5" pop up in the top bar
	private static void showPoints(string text) {
		Transform p = (Transform) Instantiate(instance.pointsAddedPrefab, new Vector3(0.5f, 0.9f, 1f), Quaternion.identity);
		p.guiText.text = text;
	}

	// kill texts show up where it happened
	private static void showKillText(string text, Transform t) {
		Transform k = (Transform) Instantiate(instance.killTextPrefab, Camera.main.WorldToViewportPoint(t.position), Quaternion.identity);
		k.guiText.text = text;
	}
	# endregion

	# region game over
	// when the fourth one lands they all run at the cannon, each to a spot of its own on its side
	public static void soldierLanded(Transform t) {
		landed.Add(t.GetComponent<SoldierController>());
		if (landed.Count == LANDED_TO_ATTACK) {
			for (int i = 0; i < landed.Count; i++) {
				float dx = Mathf.Sign(landed[i].transform.position.x) * (6 + 3 * i);
				float dz = (i % 2 == 0) ? 3f : -3f;
				landed[i].attackCannon(dx, dz);
			}
			landed[0].setMaster();
		}
	}

	public static void hitByBomb(Transform t) {
		explodeEverything();
		showScoreOverlay();
	}

	// clears the sky, only the soldiers storming the cannon stay
	public static void explodeEverything() {
		foreach (PlaneGenerator pg in FindObjectsOfType(typeof(PlaneGenerator))) {
			pg.stopPlanes();
		}
		foreach (HelicopterController h in FindObjectsOfType(typeof(HelicopterController))) {
			Destroy(h.gameObject);
		}
		foreach (BomberController b in FindObjectsOfType(typeof(BomberController))) {
			Destroy(b.gameObject);
		}
		foreach (BombController b in FindObjectsOfType(typeof(BombController))) {
			Destroy(b.gameObject);
		}
		foreach (SoldierController s in FindObjectsOfType(typeof(SoldierController))) {
			if (!landed.Contains(s)) {
				Destroy(s.gameObject);
			}
		}
	}

	public static void showScoreOverlay() {
		if (showingScore) return;

		showingScore = true;
		scoreOverlayTime = Time.time;
		survivedTime = Time.time - startTime;

		if (score > getHighscorePoints()) PlayerPrefs.SetInt("highscorePoints", score);
		if (survivedTime > getHighscoreDuration()) PlayerPrefs.SetFloat("highscoreDuration", survivedTime);
		if (doubleHits > getHighscoreDouble()) PlayerPrefs.SetInt("highscoreDouble", doubleHits);

		GameSound gs = GameSound.getInstance();
		gs.stopAmbient();
		gs.stopAmbientStress();
		gs.playGameOver();

		ResultPresenter rp = GameObject.Find("ResultBg").GetComponent<ResultPresenter>();
		rp.hideAllOtherGUILayers();
		rp.showResults();
	}
	# endregion

	# region state
	public static void clearStatic() {
		score = 0;
		multiplier = 1;
		multiplierSteps = 0;
		maxMultiplier = 1;
		soldiersHit = 0;
		parachutesHit = 0;
		doubleHits = 0;
		helisHit = 0;
		bombersHit = 0;
		bombsHit = 0;
		survivedTime = 0f;
		showingScore = false;
		landed.Clear();
	}

	public static bool isShowingScore() {
		return showingScore;
	}

	public static float getScoreOverlayTime() {
		return scoreOverlayTime;
	}

	public static int getCurrentScore() {
		return score;
	}

	public static int getMultiplier() {
		return multiplier;
	}

	public static float getMultiplierProgressFraction() {
		return (float) multiplierSteps / STEPS_PER_MULTIPLIER;
	}
	# endregion

	# region bests and play count
	public static int getHighscorePoints() {
		return PlayerPrefs.GetInt("highscorePoints");
	}

	public static float getHighscoreDuration() {
		return PlayerPrefs.GetFloat("highscoreDuration");
	}

	public static int getHighscoreDouble() {
		return PlayerPrefs.GetInt("highscoreDouble");
	}

	public static int readPlayCountPlayerPrefs() {
		return PlayerPrefs.GetInt("playCount");
	}

	public static int readPlayCountFile() {
		if (!File.Exists(playCountPath())) return 0;
		return int.Parse(File.ReadAllText(playCountPath()));
	}

	private static string playCountPath() {
		return Path.Combine(Application.persistentDataPath, PLAY_COUNT_FILE);
	}
	# endregion
}
