/*
 * Plays the bomb sound on launch; when a fired missile copy enters its trigger, it scores the
 * bomb, plays its blast and destroys both.
 */
using UnityEngine;

public class BombController : MonoBehaviour {

    public void launch()
    {
        GameSound.playBomb(GetComponent<AudioSource>());
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Missile(Clone)")
        {
            Score.bombDestroyed(transform);
            GameSound.playBombDestroyed(GetComponent<AudioSource>());
            Destroy(other.gameObject);
            Destroy(gameObject);
        }
    }
}
