/*
 * Swings this object into place: its x angle holds at -220 degrees for a third of a second, then
 * eases toward 7, with y fixed at 180.
 */
using UnityEngine;

public class SoldierMenu : MonoBehaviour {

    private float INIT_ANGLE_X = -220;
    private float FINAL_ANGLE_X = 7;

    private float angle_x;
    private float startupCounter = 0;

    // Use this for initialization
    void Start() {
        this.angle_x = this.INIT_ANGLE_X;
    }

    // Update is called once per frame
    void Update() {

        startupCounter += Time.deltaTime;
        if (startupCounter > 0.333f) {
            // Covering 3 × deltaTime of the remaining gap each frame slows the swing as it nears
            // 7.
            angle_x = Mathf.Lerp(angle_x, this.FINAL_ANGLE_X, 3 * Time.deltaTime);

            transform.rotation = Quaternion.Euler(new Vector3(angle_x, 180, 0));
        } else {
            transform.rotation = Quaternion.Euler(new Vector3(angle_x, 180, 0));
        }
    }
}
