/*
 * Each frame, locks this object to a target's position and rotation. Start uses the Player-tagged
 * object if no target is set.
 */
using UnityEngine;

public class CameraAttached : MonoBehaviour {
	public GameObject objectToFollow;
	public Vector3 offset = new Vector3(0f, 2.5f, -5f);

	// Use this for initialization
	void Start () {
		if (!objectToFollow)
		{
			objectToFollow = GameObject.FindGameObjectWithTag("Player");
		}
		if (!objectToFollow)
		{
			// Disabling stops Update, which would otherwise dereference a missing target.
			enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = objectToFollow.transform.position + objectToFollow.transform.TransformDirection(offset);
		transform.rotation = objectToFollow.transform.rotation;

	}
}
