using UnityEngine;

public class OFMouse : MonoBehaviour
{
	void OnMouseDown ()
	{						
		// this object was clicked - do something		
		MenuManager.toggleOF();				
	}
}
