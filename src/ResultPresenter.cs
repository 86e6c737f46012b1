/*
 * Drives the end-of-game results screen. Start caches every label and the background, then shows
 * them, and Update hides them again after a tenth of a second. showResults reads the final stats
 * from Score. Update then fades the background to 75% alpha, waits, re-enables the labels and
 * counts each value up frame by frame. When every value reaches its target, it starts the theme
 * music. hideAllOtherGUILayers switches off the in-game HUD and controls.
 */
using UnityEngine;

/* Handles presentation for result transition */
public class ResultPresenter : MonoBehaviour {

    // Title and Score
    private GameObject bg;
    /// <summary>
    /// Renderer of ResultBg, whose material alpha Update fades in.
    /// </summary>
    private Renderer bgr;
    private GameObject scoreTitle;
	private GameObject scorePointCount;
	private GameObject scorePoints;
	private GameObject scoreTime;
	private GUIText scoreTitleText;
	private GUIText scorePointCountText;
	private GUIText scorePointsText;
	private GUIText scoreTimeText;

	// Stats
	private GameObject statsBombers;
    private GameObject statsBombersCount;
	private GameObject statsBombs;
	private GameObject statsBombsCount;
	private GameObject statsDouble;
	private GameObject statsDoubleCount;
	private GameObject statsHelis;
	private GameObject statsHelisCount;
	private GameObject statsMaxMultiplier;
	private GameObject statsMaxMultiplierCount;
	private GameObject statsParachutes;
	private GameObject statsParachutesCount;
	private GameObject statsSoldiers;
	private GameObject statsSoldiersCount;
	private GUIText statsBombersText;
	private GUIText statsBombersCountText;
	private GUIText statsBombsText;
	private GUIText statsBombsCountText;
	private GUIText statsDoubleText;
	private GUIText statsDoubleCountText;
	private GUIText statsHelisText;
	private GUIText statsHelisCountText;
	private GUIText statsMaxMultiplierText;
	private GUIText statsMaxMultiplierCountText;
	private GUIText statsParachutesText;
	private GUIText statsParachutesCountText;
	private GUIText statsSoldiersText;
	private GUIText statsSoldiersCountText;
	
	// Options
	private GameObject retry;
	private GameObject mainMenu;
	private GameObject pauseButton;
	private GameObject soundToggle;
	private GUIText retryText;
	private GUIText mainMenuText;

	// Animated results
	private int Tsoldiers;
	private int soldiers;
	private int Tparachutes;
	private int parachutes;
	private int Tdoubles;
	private int doubles;
	private int Thelis;
	private int helis;
	private int Tbombs;
	private int bombs;
	private int Tbombers;
	private int bombers;
	private int Tpoints;
	private int points;
	private int TmaxMultiplier;
	private int maxMultiplier;
	private float TtimeSurvived;
	private float timeSurvived;
	/// <summary>
	/// Per-frame steps for points and for every stat counter, set by getScores.
	/// </summary>
	private int pointDelta = 0;
	private int catDelta = 0;
	
	// Transition state
	private float rampingCounter = 0;
	/// <summary>
	/// fadingin drives the background fade, and ramping drives the count-up once the fade
	/// completes. resultsEnabled makes the ramp call enableResults only once.
	/// </summary>
	private float fadingCounter = 0;
	private bool fadingin = false;
	private bool ramping = false;
	private bool resultsEnabled = false;

	// Cache of GL textures for results
	private float startupCounter = 0;
	private bool startedPlayingTheme = false;

	// UI
	private Color c;
	
	// Cached textures flag
	private bool cachedTextures = false;
	
	// Use this for initialization
	void Start () {
        // bg
        bg = GameObject.Find("ResultBg");
        bgr = bg.GetComponent<Renderer>();

        // Title and Score
        scoreTitle = GameObject.Find("ResultTitle");
		scorePointCount = GameObject.Find("ResultPointCount");
		scorePoints = GameObject.Find("ResultPoints");
		scoreTime = GameObject.Find("ResultTimeCount");
		scoreTitleText = scoreTitle.GetComponent<GUIText>();
		scorePointCountText = scorePointCount.GetComponent<GUIText>();
		scorePointsText = scorePoints.GetComponent<GUIText>();
		scoreTimeText = scoreTime.GetComponent<GUIText>();
		
		// Options
		retry = GameObject.Find("ResultRetry");
		mainMenu = GameObject.Find("ResultMenu");
		
		// Stats
		statsBombers = GameObject.Find("ResultStatsBombers");
        statsBombersCount = GameObject.Find("ResultStatsBombersCount");
		statsBombs = GameObject.Find("ResultStatsBombs");
		statsBombsCount = GameObject.Find("ResultStatsBombsCount");
		statsDouble = GameObject.Find("ResultStatsDouble");
		statsDoubleCount = GameObject.Find("ResultStatsDoubleCount");
		statsHelis = GameObject.Find("ResultStatsHelis");
		statsHelisCount = GameObject.Find("ResultStatsHelisCount");
		statsMaxMultiplier = GameObject.Find("ResultStatsMaxMultiplier");
		statsMaxMultiplierCount = GameObject.Find("ResultStatsMaxMultiplierCount");
		statsParachutes = GameObject.Find("ResultStatsParachutes");
		statsParachutesCount = GameObject.Find("ResultStatsParachutesCount");
		statsSoldiers = GameObject.Find("ResultStatsSoldiers");
		statsSoldiersCount = GameObject.Find("ResultStatsSoldiersCount");
		statsBombersText = statsBombers.GetComponent<GUIText>();
		statsBombersCountText = statsBombersCount.GetComponent<GUIText>();
		statsBombsText = statsBombs.GetComponent<GUIText>();
		statsBombsCountText = statsBombsCount.GetComponent<GUIText>();
		statsDoubleText = statsDouble.GetComponent<GUIText>();
		statsDoubleCountText = statsDoubleCount.GetComponent<GUIText>();
		statsHelisText = statsHelis.GetComponent<GUIText>();
		statsHelisCountText = statsHelisCount.GetComponent<GUIText>();
		statsMaxMultiplierText = statsMaxMultiplier.GetComponent<GUIText>();
		statsMaxMultiplierCountText = statsMaxMultiplierCount.GetComponent<GUIText>();
		statsParachutesText = statsParachutes.GetComponent<GUIText>();
		statsParachutesCountText = statsParachutesCount.GetComponent<GUIText>();
		statsSoldiersText = statsSoldiers.GetComponent<GUIText>();
		statsSoldiersCountText = statsSoldiersCount.GetComponent<GUIText>();

        // options
        pauseButton = GameObject.Find("PauseButton");
        soundToggle = GameObject.Find("SoundToggle");

        startedPlayingTheme = false;

		// Enabled here and hidden in Update shortly after, so every label is drawn for a few
		// frames before the results are needed.
		enableResults();
        enableBg();
    }
	
	// Update is called once per frame
	void Update () {
		startupCounter += Time.deltaTime;
		
		// startupCounter accumulates from Start; after 0.1 s everything is hidden exactly once,
		// guarded by cachedTextures.
		if (startupCounter > 0.1f && !cachedTextures) {
			hideResultsInstantly();
			cachedTextures = true;
		}

		if (fadingin) {
			fadingCounter += Time.deltaTime;
			// The fade is clamped at 0.666 s and alpha rises linearly to 0.75, e.g. 0.333 s in
			// gives 0.375.
			fadingCounter = Mathf.Min(0.666f, fadingCounter);
			c = bgr.material.color;
			c.a = 0.75f * (fadingCounter / 0.666f);
            bgr.material.color = c;
			if (fadingCounter >= 0.666f) {
				// fadingin is never cleared, so after the fade this sets ramping again on every
				// frame. The clamped counters and the startedPlayingTheme flag keep those later
				// passes from changing anything.
				ramping = true;
			}
		}
		
		if (ramping) {
			
			rampingCounter += Time.deltaTime;

			// Counting starts only after a further 0.666 s, so roughly 1.33 s after showResults.
			if (rampingCounter > 0.666f) {
				
				if (!resultsEnabled) {
					enableResults();
					resultsEnabled = true;
				}
				
				// Each value steps by its delta per frame and is clamped at its target, so the
				// count-up length depends on frames. For example, 12000 points at a pointDelta of
				// 200 take 60 frames.
				points = Mathf.Min(Tpoints, points + pointDelta);
			 	
				soldiers = Mathf.Min(Tsoldiers, soldiers + catDelta);
				parachutes = Mathf.Min(Tparachutes, parachutes + catDelta);
				doubles = Mathf.Min(Tdoubles, doubles + catDelta);
				helis = Mathf.Min(Thelis, helis + catDelta);
				bombs = Mathf.Min(Tbombs, bombs + catDelta);
				bombers = Mathf.Min(Tbombers, bombers + catDelta);
				// maxMultiplier is not part of the max used to derive catDelta, but it shares that
				// step and the same clamp.
				maxMultiplier = Mathf.Min(TmaxMultiplier, maxMultiplier + catDelta);
				
				scorePointCountText.text = "" + points;
				
				statsSoldiersCountText.text = "" + soldiers;
				statsParachutesCountText.text = "" + parachutes;
				statsDoubleCountText.text = "" + doubles;
				statsHelisCountText.text = "" + helis;
				
				statsBombsCountText.text = "" + bombs;
                statsBombersCountText.text = "" + bombers;
                statsMaxMultiplierCountText.text = "x" + maxMultiplier;

				// The count-up ends only when every comparison holds; the theme is then started
				// once, guarded by startedPlayingTheme.
				if (points >= Tpoints && soldiers >= Tsoldiers && parachutes >= Tparachutes && doubles >= Tdoubles && helis >= Thelis && bombs >= Tbombs && bombers >= Tbombers && maxMultiplier >= TmaxMultiplier) {
					// End of fancy stuff
					ramping = false;

                    // Start playing theme from now on
                    if (!startedPlayingTheme)
                    {
                        GameObject god = GameObject.Find("God");
                        GameSound gs = god.GetComponent<GameSound>();
                        gs.playTheme();
                        startedPlayingTheme = true;
                    }
				}
			}
		}
	}
	
	public void hideResultsInstantly()
	{
		scoreTitleText.enabled = false;
		scorePointCountText.enabled = false;
		scorePointsText.enabled = false;
		scoreTimeText.enabled = false;
		
		statsBombersText.enabled = false;
		statsBombersCountText.enabled = false;
		statsBombsText.enabled = false;
		statsBombsCountText.enabled = false;
		statsDoubleText.enabled = false;
		statsDoubleCountText.enabled = false;
		statsHelisText.enabled = false;
		statsHelisCountText.enabled = false;
		statsMaxMultiplierText.enabled = false;
		statsMaxMultiplierCountText.enabled = false;
		statsParachutesText.enabled = false;
		statsParachutesCountText.enabled = false;
		statsSoldiersText.enabled = false;
		statsSoldiersCountText.enabled = false;
		
		retry.GetComponent<GUITexture>().enabled = false;
		mainMenu.GetComponent<GUITexture>().enabled = false;

        // Also hides this object's own mesh, which enableBg turns back on.
        GetComponent<MeshRenderer>().enabled = false;
	}
	
	/// <summary>
	/// Each HUD element is looked up by name on every call rather than cached; only the pause
	/// button and sound toggle use references found in Start.
	/// </summary>
	public void hideAllOtherGUILayers()
	{
		//Hide
		GameObject.Find("MultiplierBg").GetComponent<GUITexture>().enabled = false;
		
		GameObject.Find("MultiplierTens").GetComponent<GUITexture>().enabled = false;
		
		GameObject.Find("MultiplierUnits").GetComponent<GUITexture>().enabled = false;
		
		GameObject.Find("MultiplierX").GetComponent<GUITexture>().enabled = false;

		GameObject.Find("ScoreBg").GetComponent<GUITexture>().enabled = false;
		
		//hide score stuff

		GameObject.Find("ScoreHThousands").GetComponent<GUITexture>().enabled = false;

		GameObject.Find("ScoreTThousands").GetComponent<GUITexture>().enabled = false;

		GameObject.Find("ScoreThousands").GetComponent<GUITexture>().enabled = false;

		GameObject.Find("ScoreHundreds").GetComponent<GUITexture>().enabled = false;

		GameObject.Find("ScoreTens").GetComponent<GUITexture>().enabled = false;

		GameObject.Find("ScoreUnits").GetComponent<GUITexture>().enabled = false;
		
		//hide joy
		GameObject.Find("FireArea").GetComponent<GUITexture>().enabled = false;
		
		//hide joy
		GameObject.Find("FireAreaPressed").GetComponent<GUITexture>().enabled = false;

		//hide joy
		GameObject.Find("JoyArea").GetComponent<GUITexture>().enabled = false;
		
		//hide joy
		GameObject.Find("JoyAreaLogic").GetComponent<GUITexture>().enabled = false;
		
		//hide joy
		GameObject.Find("JoyAreaPressed").GetComponent<GUITexture>().enabled = false;
		
		//hide joy
		GameObject.Find("JoyStick").GetComponent<GUITexture>().enabled = false;

        pauseButton.GetComponent<GUITexture>().enabled = false;

        soundToggle.GetComponent<GUITexture>().enabled = false;
    }

    public void enableBg()
    {
        GetComponent<MeshRenderer>().enabled = true;
    }
	
	public void enableResults()
	{
		scoreTitleText.enabled = true;
		scorePointCountText.enabled = true;
		scorePointsText.enabled = true;
		scoreTimeText.enabled = true;
		
		statsBombersText.enabled = true;
		statsBombersCountText.enabled = true;
		statsBombsText.enabled = true;
		statsBombsCountText.enabled = true;
		statsDoubleText.enabled = true;
		statsDoubleCountText.enabled = true;
		statsHelisText.enabled = true;
		statsHelisCountText.enabled = true;
		statsMaxMultiplierText.enabled = true;
		statsMaxMultiplierCountText.enabled = true;
		statsParachutesText.enabled = true;
		statsParachutesCountText.enabled = true;
		statsSoldiersText.enabled = true;
		statsSoldiersCountText.enabled = true;
		
		retry.GetComponent<GUITexture>().enabled = true;
		mainMenu.GetComponent<GUITexture>().enabled = true;
	}
	
	/// <summary>
	/// Starts the transition: reads the targets, shows the mesh and sets fadingin, which Update
	/// then advances.
	/// </summary>
	public void showResults()
	{
        getScores();
        enableBg();
        fadingin = true;
	}
	
	public void getScores()
	{
		// points
		points = 0;
		soldiers = 0;
		parachutes = 0;
		doubles = 0;
		helis = 0;
		bombers = 0;
		bombs = 0;
		maxMultiplier = 0;
		
		Tpoints = Score.getCurrentScore();
		Tsoldiers = Score.soldiersHit;
		Tparachutes = Score.parachutesHit;
		Tdoubles = Score.doubleHits;
		Thelis = Score.helisHit;
		Tbombers = Score.bombersHit;
		Tbombs = Score.bombsHit;
		TmaxMultiplier = Score.maxMultiplier;
		TtimeSurvived = Score.survivedTime;
		
		setSurvivedTime(TtimeSurvived); //time survived has no animation, we set it in the beginning.
		
		//find the highest value needed to be shown in the results (except points) 
		int max = Mathf.Max(Mathf.Max(Mathf.Max(Mathf.Max(Mathf.Max(Tsoldiers, Tparachutes), Tdoubles), Thelis), Tbombers), Tbombs);
		
		int result = 100;  //how many steps we will need in the animation (we don't want it to be linear. we want it to vary with the score)
		// The step count grows with the score: under 5000 points gives 30 steps, and under
		// 1,000,000 gives 135. At 1,000,000 or more the default of 100 is kept.
		if (Tpoints < 5000) result = 30;
		else if (Tpoints < 10000) result = 45;
		else if (Tpoints < 20000) result = 60;
		else if (Tpoints < 50000) result = 75;
		else if (Tpoints < 100000) result = 90;
		else if (Tpoints < 200000) result = 105;
		else if (Tpoints < 500000) result = 120;
		else if (Tpoints < 1000000) result = 135;
		
		// Integer division, floored at 1. 12000 points over 60 steps gives 200 per frame. A
		// largest stat of 25 over 60 gives 0, raised to 1, so the stats then count by one per
		// frame and can outlast the points.
		pointDelta = Mathf.Max(1, Tpoints / result);  //how much the score will increase per frame
		catDelta = Mathf.Max(1, max / result);		//how much the number of objects shot will increase per frame
	}
	
	private void setSurvivedTime(float t) {
		scoreTimeText.text = convertTimeToString(t);
	}
	
	/// <summary>
	/// Builds M:SS.d digit by digit from seconds: 125.5 gives tens of minutes 0, minutes 2, tens of
	/// seconds 0, seconds 5 and tenths 5, so "02:05.5". The tens-of-minutes part is not reduced mod
	/// 10, so 6000 s prints "100:00.0".
	/// </summary>
	public static string convertTimeToString(float t) {
		return "" + (int) (t / 60.0f / 10.0f) + (int) (t / 60.0f % 10.0f) + ":" + (int) (t / 10.0f % 6.0f) + (int) (t % 10.0f) + "." + (int) (t * 10.0f % 10.0f);
	}
}
