/*
 * Sizes a GUITexture's pixel inset from the shorter screen side, centred on its position.
 * setNormal uses the full DIMENSION and setSmaller uses two thirds of it. The smaller flag makes
 * each setter act only when it switches state.
 */
using UnityEngine;

public class  DimensionerFraction: MonoBehaviour {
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
		setSize();
	}
	# endregion
	
	# region setSize
	
	void setSize()
	{
		txt = GetComponent<GUITexture>();
		// Presetting smaller to true makes the first setNormal call apply the inset instead of
		// skipping it.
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
          // E.g. 1024x768 with DIMENSION 0.45 gives 345.6, so the inset starts at -172.8 to centre
          // the square.
          float dimension = Mathf.Min(Screen.width, Screen.height)*(DIMENSION);
          txt.pixelInset = new Rect(-dimension*0.5f, 
								     -(HW_RATIO)*dimension*0.5f, 
								     dimension, 
									 (HW_RATIO)*dimension);
		}
		// The flag flips even when there is no GUITexture, so later calls still toggle state
		// consistently.
		smaller = false;
		}
	}
	# endregion
	
	# region setSmaller
	
	public void setSmaller()
	{
		if (!smaller)
		{
		if (txt)
		{
          float dimension = Mathf.Min(Screen.width, Screen.height)*(DIMENSION)*0.66f;
          txt.pixelInset = new Rect(-dimension*0.5f, 
								     -(HW_RATIO)*dimension*0.5f, 
								     dimension, 
									 (HW_RATIO)*dimension);
		}
		smaller = true;
		}
	}
	# endregion
}
