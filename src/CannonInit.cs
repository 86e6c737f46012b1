/*
 * Opens the cannon once: on the first Update after Time.time passes 0.05 s, it plays the "open"
 * animation at double speed and the opening sound from the God object's GameSound.
 */
using UnityEngine;

public class CannonInit : MonoBehaviour {

    private bool init = false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if ((!init) && (Time.time > 0.05f))
        {
            AnimationState anim = animation["open"];
            anim.speed = 2.0f;
            animation.Play("open", PlayMode.StopAll);
            GameObject god = GameObject.Find("God");
            GameSound controller = god.GetComponent<GameSound>();
            controller.playOpenCannon(); 
            init = true;
        }
	}
}
