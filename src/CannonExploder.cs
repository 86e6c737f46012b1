/*
 * Blows the player's cannon apart when a bomb clone reaches it, either as a trigger or as a
 * collision: the hit is scored through Score, destroyCannon runs and the bomb is destroyed.
 * destroyCannon first runs decon, which turns Blowable parts into dynamic bodies and strips the
 * root's collider and rigidbody. It then runs explode, which pushes every part away from the
 * cannon's own position.
 */
using UnityEngine;

public class CannonExploder : MonoBehaviour {

    private bool isHit = false;

    private float explosionRadius = 10.0f;
    private float explosionPower = 3750.0f;
    private float upwardsDistance = 5.0f;

    private Vector3 explosionCenter;
    private Collider[] colliders;

    private Rigidbody rigid;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter(Collider other)
    {

        // Both handlers run the same sequence, so a bomb is caught whether the cannon's collider
        // is a trigger or solid.
        if (other.name == "Bomba(Clone)")
        {
            Score.hitByBomb(other.gameObject.transform);
            destroyCannon();
            Destroy(other.gameObject);
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.name == "Bomba(Clone)")
        {
            Score.hitByBomb(col.gameObject.transform);
            destroyCannon();
            Destroy(col.gameObject);
        }
    }

    public void destroyCannon()
    {
        decon();
        explode(transform);
        finishGame();
    }

    public void explode(Transform trans)
    {
        foreach (Transform child in trans)
        {
            explode(child);
            if (child.rigidbody)
            {
                // The centre is the cannon root's position with radius 10; parts outside that
                // radius get no push.
                child.rigidbody.AddExplosionForce(explosionPower, transform.position, explosionRadius, upwardsDistance);
            }
        }

    }

    public void decon()
    {
        // Parts are converted before the root's body is removed, so the debris bodies exist by the
        // time explode runs.
        deconAllParts(transform);
        if (collider)
        {
            collider.isTrigger = false;
        }
        Destroy(GetComponent<Collider>());
        Destroy(GetComponent<Rigidbody>());
    }

    private void deconAllParts(Transform trans)
    {
        foreach (Transform child in trans)
        {
            deconAllParts(child);
            if (child.gameObject.tag == "Blowable")
            {
                rigid = child.GetComponent<Rigidbody>();
                if (rigid)
                {
                    rigid.useGravity = true;
                    rigid.isKinematic = false;
                }
                else
                {
                    child.gameObject.AddComponent("Rigidbody");
                    child.gameObject.AddComponent("BoxCollider");
                    child.rigidbody.useGravity = true;
                    child.rigidbody.isKinematic = false;
                }
            }
        }
    }

    void explode()
    {
    }

    void finishGame()
    {
    }
}
