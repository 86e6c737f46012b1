/*
 * Starts the soldier's looping main-menu animation when the scene begins.
 */
using UnityEngine;

public class MenuSoldier : MonoBehaviour
{
	void Start() 
	{
		animation.Play("mainmenu", PlayMode.StopAll);
		animation.wrapMode = WrapMode.Loop;
	}
	
	void Update()
	{		
	}	
}
