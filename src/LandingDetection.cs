using UnityEngine;

public class LandingDetection : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "Russian(Clone)")
		{
			SoldierController script = other.GetComponent<SoldierController>();
			if (script)
			{
				script.land();
			}
		}
	}
}
