/*
 * Applies the same normal-size inset as DimensionerFraction, with no smaller state. Start first
 * cuts DIMENSION by a quarter on screens whose height-to-width ratio exceeds 0.725.
 */
using UnityEngine;

public class  DimensionerFractionTutorialWithIpad: MonoBehaviour {
	# region vars
	
	public float DIMENSION = 0.45f;
	public float HW_RATIO = 1.0f;
	
	private GUITexture txt;
	private bool smaller;
	private bool onGUI;
	# endregion
	
	# region start
	
	// Use this for initialization
	void Start () {
		float deviceRatio = (float) Screen.height/(float) Screen.width;
		// E.g. 1024x768 gives 0.75, so DIMENSION drops from 0.45 to 0.3375; 1920x1080 gives 0.5625
		// and keeps 0.45.
		if (deviceRatio > 0.725f)
		{
			DIMENSION *= 0.75f;
		}
		
		setSize();
	}
	# endregion
	
	# region setSize
	
	void setSize()
	{
		txt = GetComponent<GUITexture>();
		// Presetting smaller lets setNormal apply the inset on this first call.
		smaller = true;
		setNormal();
	}
	# endregion
	
	# region setNormal
	public void setNormal()
	{
		if (smaller)
		{
		if (txt)
		{
          float dimension = Mathf.Min(Screen.width, Screen.height)*(DIMENSION);
          txt.pixelInset = new Rect(-dimension*0.5f, 
								     -(HW_RATIO)*dimension*0.5f, 
								     dimension, 
									 (HW_RATIO)*dimension);
		}
		smaller = false;
		}
	}
	# endregion
}
