/*
 * Holds static spawn positions for planes: both generators sit at skyline height and action depth,
 * mirrored at x = -60 and x = +60.
 */
using UnityEngine;

public class Scenario : MonoBehaviour {
	
	// game constants
	public static float LEFT_GENERATOR_X = -60.0f;
	public static float RIGHT_GENERATOR_X =  60.0f;
	public static float MARGIN_X = 15.0f;
	public static float SKYLINE_Y = 57.0f;
	public static float ACTION_Z = 30.0f;

	// position constants
	public static Vector3 LEFT_GENERATOR = new Vector3 (LEFT_GENERATOR_X, SKYLINE_Y, ACTION_Z);
	public static Vector3 RIGHT_GENERATOR = new Vector3 (RIGHT_GENERATOR_X, SKYLINE_Y, ACTION_Z);
	
	public Scenario() {
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
