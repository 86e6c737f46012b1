/*
 * Draws the score multiplier and a six-digit score as GUITexture sprites, with each digit texture
 * loaded from Resources by name. Start caches the GUITexture and DimensionerFraction components of
 * the assigned Transforms, shows the background and x sign, and lays out the score digits. After
 * that, Update reads Score's multiplier, progress fraction and current score each frame while the
 * score screen is not showing, and swaps the textures and x positions to match. Positions are
 * fractions of the screen width.
 */
using UnityEngine;

public class MultiplierPositioner : MonoBehaviour {
	/*  Einheiten */
	public Transform units;
	
	/* Zehner */
	public Transform tens;

	/* x */
	public Transform xSign;

	/* BG */
	public Transform mulBg;


	public Transform sBg;
	public Transform sUnits;
	public Transform sTens;
	public Transform sHundreds;
	public Transform sThousands;
	public Transform sTThousands;
	public Transform sHThousands;
	
	public GUITexture unitsGUI;
	public GUITexture tensGUI;
	public GUITexture xGUI;
	public GUITexture bgGUI;

	public GUITexture sUnitsGUI;
	public GUITexture sTensGUI;
	public GUITexture sHundredsGUI;
	public GUITexture sThousandsGUI;
	public GUITexture sTThousandsGUI;
	public GUITexture sHThousandsGUI;

	public DimensionerFraction unitsController;
	public DimensionerFraction tensController;
	public DimensionerFraction xController;

	/// <summary>
	/// Index i holds the texture for digit i, so a digit value selects its sprite directly.
	/// </summary>
	Texture[] number = new Texture[10];
	/// <summary>
	/// PROGRESS_LEVELS is static, so it is already 4 when this instance field is built, giving five
	/// slots for levels 0 to 4.
	/// </summary>
	Texture[] mulProgress = new Texture[PROGRESS_LEVELS+1];

	private static int PROGRESS_LEVELS = 4;
	
	private int mulProgressLevel = 0;
	
	
	private int multiplier = 0;
	
	Vector3 pos;
	/// <summary>
	/// Holds the previous multiplier while updateMultiplier compares it with the new one.
	/// </summary>
	private int tmp;
	
	
	Color c;

	private float score;

	// Use this for initialization
	void Start () {
		
		for (int i = 0; i < 10; i++){
			number[i] = Resources.Load(i + "") as Texture;
		}

		for (int i = 0; i <= PROGRESS_LEVELS ; i++) {
			mulProgress[i] = Resources.Load("multiplier_bg_" + i) as Texture;
		}
		
		if (units) {
			unitsGUI = units.gameObject.GetComponent<GUITexture>();		
			unitsController = units.gameObject.GetComponent<DimensionerFraction>();
		}

		if (tens) {
			tensGUI = tens.gameObject.GetComponent<GUITexture>();
			tensController = tens.gameObject.GetComponent<DimensionerFraction>();
		}

		if (xSign) {
			xGUI = xSign.gameObject.GetComponent<GUITexture>();
			xController = xSign.gameObject.GetComponent<DimensionerFraction>();
		}

		// The background is always this script's own object. Its texture starts at progress level
		// 0 at half opacity.
		mulBg = transform;
		if (mulBg) {
			bgGUI = mulBg.gameObject.GetComponent<GUITexture>();
			bgGUI.texture = mulProgress[0];
			c = bgGUI.color;
			c.a = 0.5f;
			bgGUI.color = c;
		}

		// xGUI is used here without a check, so it must come from xSign above or be set in the
		// inspector.
		xGUI.texture = Resources.Load("x") as Texture;

		

		if (sUnits) {
			sUnitsGUI = sUnits.gameObject.GetComponent<GUITexture>();		
		}
		
		if (sTens) {
			sTensGUI = sTens.gameObject.GetComponent<GUITexture>();
		}
		
		if (sHundreds) {
			sHundredsGUI = sHundreds.gameObject.GetComponent<GUITexture>();
		}

		if (sThousands) {
			sThousandsGUI = sThousands.gameObject.GetComponent<GUITexture>();
		}

		if (sTThousands) {
			sTThousandsGUI = sTThousands.gameObject.GetComponent<GUITexture>();
		}

		if (sHThousands) {
			sHThousandsGUI = sHThousands.gameObject.GetComponent<GUITexture>();
		}

		bgGUI.enabled = true;
		xGUI.enabled = true;

		initializeScore ();

	}
	
	// Update is called once per frame
	void Update () {
		
		
		// While Score shows its score screen, the display keeps the last drawn values.
		if (!Score.isShowingScore()) {
			updateMultiplier();
			updateMultiplierProgress ();
			updateScore();
		}
		
	}

	void updateMultiplierProgress(){
		tmp = mulProgressLevel;
		
		// Rounds the fraction to the nearest of five levels and clamps at 4. For example, 0.6 × 4
		// = 2.4 gives level 2, and 1.2 × 4 = 4.8 rounds to 5 and is clamped to 4.
		mulProgressLevel =  Mathf.Min(PROGRESS_LEVELS, Mathf.RoundToInt(Score.getMultiplierProgressFraction() * PROGRESS_LEVELS));

		bgGUI.texture = mulProgress[mulProgressLevel];
		c = bgGUI.color;
		c.a = 0.5f;
		bgGUI.color = c;
	}
	
	void updateMultiplier(){
		tmp = multiplier;
		multiplier = Score.getMultiplier();
		
		// A rise plays the pop animation and a drop plays the unpop one, each at speed 1.66 and
		// stopping other clips. An unchanged value plays nothing.
		if (multiplier > tmp) {
			animation["popmultiplier"].speed = 1.66f;
			animation.Play("popmultiplier", PlayMode.StopAll);
		}
		
		else if (multiplier < tmp) {
			animation["unpopmultiplier"].speed = 1.66f;
			animation.Play("unpopmultiplier", PlayMode.StopAll);
		}
		
		// For values 0 to 9, the tens sprite is hidden and x and units are placed as a pair around
		// the middle at normal size.
		if (multiplier < 10) { //Um uma casa
			if (tensGUI.enabled) {tensGUI.enabled = false;}
			unitsGUI.texture = number[multiplier];
			
			pos = xSign.position;
			pos.x  = 0.4812f;
			xSign.position = pos;
			
			pos =  units.position;
			pos.x = 0.5188f;
			units.position = pos;
			

			


			xController.setNormal();
			unitsController.setNormal();
		}
		
		else { //Duas casas
			// For two digits, e.g. 12, units shows 12 % 10 = 2 and tens shows 12 / 10 = 1 by
			// integer division. The three sprites are spaced 0.025 apart and shrunk. The digit
			// lookups hold only up to 99.
			if (!tensGUI.enabled) {tensGUI.enabled = true;}
			unitsGUI.texture = number[multiplier % 10];
			tensGUI.texture = number[Mathf.FloorToInt(multiplier / 10)];

			


			pos =  xSign.position;
			pos.x = 0.475f;
			xSign.position = pos;
			
			pos =  tens.position;
			pos.x = 0.5f;
			tens.position = pos;
			
			pos =  units.position;
			pos.x = 0.525f;
			units.position = pos;




			
			xController.setSmaller();
			unitsController.setSmaller();
			tensController.setSmaller();
		}
	}

	/// <summary>
	/// Enables all six score digits and spaces them 0.0275 apart, from 0.43125 for
	/// hundred-thousands to 0.56875 for units, centred on 0.5.
	/// </summary>
	private void initializeScore(){
		
		sHThousandsGUI.enabled = true;
		sTThousandsGUI.enabled = true;
		sThousandsGUI.enabled = true;
		sHundredsGUI.enabled = true;
		sTensGUI.enabled = true;
		sUnitsGUI.enabled = true;

		pos = sHThousands.position;
		pos.x = 0.43125f;
		sHThousands.position = pos;

		pos = sTThousands.position;
		pos.x = 0.45875f;
		sTThousands.position = pos;

		pos = sThousands.position;
		pos.x = 0.48625f;
		sThousands.position = pos;


		pos = sHundreds.position;
		pos.x = 0.51375f;
		sHundreds.position = pos;

		pos = sTens.position;
		pos.x = 0.54125f;
		sTens.position = pos;

		pos = sUnits.position;
		pos.x = 0.56875f;
		sUnits.position = pos;
	}
	
	private void updateScore(){
		score = Score.getCurrentScore();
		
		// A negative score leaves the previous digits shown. Each digit is floor(score / 10^k) %
		// 10. For 12345, the hundreds digit is floor(123.45) = 123, then 123 % 10 = 3. Scores of a
		// million or more show only their last six digits.
		if (score >= 0) {
			sHThousandsGUI.texture = number[(int)Mathf.Floor(score/100000) %  10];
			sTThousandsGUI.texture = number[(int)Mathf.Floor(score/10000) % 10];
			sThousandsGUI.texture = number[(int)Mathf.Floor(score/1000) %  10];
			sHundredsGUI.texture = number[(int)Mathf.Floor(score/100) % 10];
			sTensGUI.texture = number[(int)Mathf.Floor(score/10) % 10];
			sUnitsGUI.texture = number[(int)Mathf.Floor(score) %  10];
			
		}
	}
}
