using UnityEngine;

public class OptionsMouse : MonoBehaviour
{		
	void OnMouseDown ()
	{						
		// this object was clicked - do something
		MenuManager.doOptions();
	}
}
