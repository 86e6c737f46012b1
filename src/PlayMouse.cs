using UnityEngine;

public class PlayMouse : MonoBehaviour
{
	void OnMouseDown ()
	{						
		// this object was clicked - do something	
	
		MenuManager.doPlay();
	}
}
