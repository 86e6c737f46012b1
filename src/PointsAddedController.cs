using System;
using UnityEngine;
using Random = UnityEngine.Random;

//script that used in "+xx" (in the top bar after an attack )
public class PointsAddedController : MonoBehaviour
{
	public int s;
	private float counter = 0;
	
	public float speedX = 0.0001f;
	public float speedY = 0.1f;
	private GUIText txt;
	
	private Vector3 pos;
	private Color c;
	
	// Use this for initialization
    void Start() 
	{
		speedX *= Mathf.Sign(Random.value - 0.5f);
		txt = guiText;
		setFont();
	}
	
	private void setFont()
	{
		//text rect is sometimes too large, we have to choose a smaller font for small devices
		txt = guiText;
		if (Screen.height < 360)
		{
			txt.font = TextScaler.fontArray[s];
			txt.material = TextScaler.ptMatArray[s];
		}
		else if (Screen.height < 540)
		{
			txt.font = TextScaler.fontArray[s + 1];
			txt.material = TextScaler.ptMatArray[s + 1];
		}
		else
		{
			txt.font = TextScaler.fontArray[s + 2];
			txt.material = TextScaler.ptMatArray[s + 2];
		}
		txt.material = new Material(txt.material);
		
		//negative values are tinted red, positive ones yellow
		if (txt.text[0] == '-')
		{
			c = txt.material.color;
			c.r = 0.9f;
			c.g = 0.4f;
			c.b = 0.4f;
			txt.material.color = c;
		}
		else
		{
			c = txt.material.color;
			c.r = 0.9f;
			c.g = 0.9f;
			c.b = 0.3f;
			txt.material.color = c;
		}
	}
	
    // Update is called once per frame
    void Update() 
	{
		counter += Time.deltaTime;
		if ( counter >= 0.5f )
		{
			Destroy(gameObject);
			return;
		}
		
		pos = transform.position;
		
		//slowly moves upward but this movement exponentially slows down
		pos.y += speedY * Time.deltaTime;
		pos.x += speedX * Time.deltaTime;
		
		transform.position = pos;
		
		speedX *= (1.0f - 0.75f*Time.deltaTime);
		speedY *= (1.0f - 0.75f*Time.deltaTime);
	}
}
