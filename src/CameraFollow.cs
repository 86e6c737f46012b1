/*
 * Each frame, eases this object toward a point offset from a target and toward the target's
 * rotation. Start finds the target the same way CameraAttached does.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public GameObject objectToFollow;
	public Transform followTransform;
	public Vector3 offset = new Vector3(0f, 2.5f, -5f);
	public float moveSpeed = 1f;
	public float turnSpeed = 1f;
	private Vector3 goalPos;

	// Use this for initialization
	void Start () {
		if (!objectToFollow)
		{
			objectToFollow = GameObject.FindGameObjectWithTag("Player");
		}
		if (!objectToFollow)
		{
			enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		followTransform = objectToFollow.transform;
		// The offset is rotated into the target's frame, so (0, 2.5, -5) stays above and behind it
		// whatever its heading.
		goalPos = followTransform.position + followTransform.TransformDirection(offset);

		// Lerp closes deltaTime*moveSpeed of the remaining gap per frame, e.g. 1.6% at 60 fps, so
		// the object trails and eases in.
		transform.position = Vector3.Lerp (transform.position, goalPos, Time.deltaTime * moveSpeed);
		transform.rotation = Quaternion.Lerp (transform.rotation, followTransform.rotation, Time.deltaTime * turnSpeed);

	}
}
