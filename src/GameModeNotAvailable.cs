/*
 * Fades a hidden GUIText in when flash is called and holds it for FLASH_TIME seconds. It then
 * fades the text out again. Update moves alpha toward its target and hides the text whenever alpha
 * is zero.
 */
using UnityEngine;

public class GameModeNotAvailable : MonoBehaviour {
	# region vars
	private float FLASH_TIME = 2.0f;
	private float FLASH_TRANSITION = 0.266f;
	private float alpha, talpha;
	private float timeCounter;
	private GUIText gText;
	private Color c;
	
	public float fontSize = 0.075f;
	# endregion
	
	# region start
	// Use this for initialization
	void Start () {
		gText = GetComponent<GUIText>();
		gText.enabled = false;
	}
	# endregion
	
	# region Update
	// Update is called once per frame
	void Update () {
		timeCounter += Time.deltaTime;
		if (timeCounter > FLASH_TIME) talpha = 0f;
		// Alpha changes by 1/FLASH_TRANSITION per second, so a full fade takes about 0.266 s.
		alpha = Mathf.MoveTowards(alpha, talpha, Time.deltaTime / FLASH_TRANSITION);
		gText.enabled = alpha > 0f;
		c = gText.material.color;
		c.a = alpha;
		gText.material.color = c;
	}
	
	# endregion
	
	# region flash
	public void flash()
	{
		flash(FLASH_TIME);
	}
	
	public void flash(float t)
	{
		// The stored time persists, so later calls to flash() reuse the last t.
		FLASH_TIME = t;
		talpha = 1f;
		timeCounter = 0f;
	}
	# endregion
	
	# region isFlashing
	public bool isFlashing()
	{
		// This stays true during the fade-out, not just the hold.
		return alpha > 0f;
	}
	# endregion
	
	# region fadeOutFast
	public void fadeOutFast()
	{
		talpha = 0f;
		timeCounter = FLASH_TRANSITION;
	}
	# endregion
}
