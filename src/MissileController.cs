/*
 * Removes a missile once it falls below y = -600, rises more than 20 above the skyline, leaves the
 * span between the two generator x positions, or lives longer than ten seconds. Every case except
 * the fall scores a missed shot unless setFake(true) was called. The hit flag is only stored and
 * returned here.
 */
using UnityEngine;

public class MissileController : MonoBehaviour
{
	private float MAX_DURATION = 10f;
	private float spawnTime;
	private bool fake = false;
	public bool hit = false;
    
	void Start ()
	{
		spawnTime = Time.time;
	}

	public void setFake (bool f)
	{
		fake = f;
	}

	public bool hasHit ()
	{
		return hit;
	}

	public void setHit (bool h)
	{
		hit = h;
	}
    
	public static MissileController getInstance (GameObject go)
	{
		return go.GetComponent<MissileController> ();
	}
    
	void Update ()
	{
		if (transform.position.y < -600) {
			Destroy (gameObject);
		} else if (transform.position.y > Scenario.SKYLINE_Y + 20) {
			if (!fake) {
				Score.missedShot (transform);
			}
            
			Destroy (gameObject);
		} else if (transform.position.x < Scenario.LEFT_GENERATOR_X || transform.position.x > Scenario.RIGHT_GENERATOR_X) {
			if (!fake) {
				Score.missedShot (transform);
			}
            
			Destroy (gameObject);
		} else if (Time.time - spawnTime > MAX_DURATION) {
			if (!fake) {
				Score.missedShot (transform);
			}
            
			Destroy (gameObject);
		}
	}
}
