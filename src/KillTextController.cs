/*
 * Shows a GUIText with a font tier picked from screen height and tints two specific messages. The
 * text then flickers in pulses that slow and dim, and it destroys itself after TTL seconds.
 */
using UnityEngine;

public class KillTextController : MonoBehaviour {
	#region vars
	public int s;
	public float textScale = 0.075f;
	private float spawnTime;
	private float TTL = 2.5f;
	private float ialpha, alpha;
	private float talpha = 1f;
	private float FLASH_TIME = 0.05f;
	private float flashCounter;
	private float flashTimes;

	private GUIText text; 
	private GUIText txt; 
	private Color c;
	#endregion
	// Use this for initialization
	void Start () {
		spawnTime = Time.time;
		text = gameObject.GetComponent<GUIText>();
		setFont();
	}
	
	void setFont()
	{
		txt = guiText;
		if (Screen.height < 360)
		{
			// s indexes the smallest of three consecutive tiers, so s+2 must be in range.
			txt.font = TextScaler.fontArray[s];
			txt.material = TextScaler.ptMatArray[s];
		}
		else if (Screen.height < 540)
		{
			txt.font = TextScaler.fontArray[s+1];
			txt.material = TextScaler.ptMatArray[s+1];
		}
		else
		{
			txt.font = TextScaler.fontArray[s+2];
			txt.material = TextScaler.ptMatArray[s+2];
		}
		// The copy keeps later colour and alpha changes from reaching other texts that use the
		// same array material.
		txt.material = new Material(txt.material);
		c = txt.material.color;
		if (txt.text == "CRUEL")
		{
			c = txt.material.color;
			c.r = 0.9f;
			c.g = 0.9f;
			c.b = 0.3f;
		}
		else if (txt.text == "DOUBLE KILL")
		{
			c = txt.material.color;
			c.r = 0.7f;
			c.g = 1.0f;
			c.b = 0.7f;
		}
		txt.material.color = c;
	}
	
	// Update is called once per frame
	void Update () {
		flashCounter += Time.deltaTime;
		// Lerp clamps, so alpha equals talpha once flashCounter passes FLASH_TIME.
		alpha = Mathf.Lerp(ialpha, talpha, (flashCounter / FLASH_TIME));
		
		c = text.material.color;
		c.a = alpha;
		
		text.material.color = c;
		
		if (flashCounter > FLASH_TIME)
		{
			flashTimes++;
			// Each pulse lasts 22.5% longer than the last: 0.05, 0.06125, 0.075 s.
			FLASH_TIME *= 1.225f;
			if (talpha > ialpha)
			{
				ialpha = talpha;
				talpha = 0f;
				flashCounter = 0f;
			}
			else
			{
				// After a fade to zero, the next peak is the previous one less 17.5%, e.g. 1,
				// 0.825, 0.681.
				talpha = ialpha - ((ialpha - talpha) * 0.175f);
				ialpha = alpha;
				flashCounter = 0f;
			}
		}
		
		if (Time.time - spawnTime > TTL)
		{
			Destroy(gameObject);
		}
	}
}
