/*
 * Turns global audio on or off when this GUI texture is tapped or clicked, swapping its texture
 * and saving the choice under the PlayerPrefs key "Sound" (1 on, 0 off). Start restores a saved
 * choice, and Update polls checkPressed each frame and flips the state on a hit.
 */
using UnityEngine;

public class SoundCheckbox : MonoBehaviour 
{
	public Texture normal;
	public Texture pressed;
	public bool enabled = true;
	
	
	// Use this for initialization
	void Start () 
	{
		// Without a saved key nothing is set here, so the first run keeps the field's true default
		// and the current volume.
		if (PlayerPrefs.HasKey("Sound"))
		{
			if (PlayerPrefs.GetInt("Sound") == 1)
			{
				enabled = true;
				guiTexture.texture = normal;
				AudioListener.volume = 1;
			}
			else
			{
				guiTexture.texture = pressed;
				enabled = false;
				AudioListener.volume = 0;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if (checkPressed())
		{
			if (enabled == false)
			{
				enabled = true;
				guiTexture.texture = normal;
				PlayerPrefs.SetInt("Sound", 1);
				AudioListener.volume = 1;
				
			}
			else
			{
				enabled = false;
				guiTexture.texture = pressed;
				PlayerPrefs.SetInt("Sound", 0);
				AudioListener.volume = 0;
			}
		}
	}
	
	/// <summary>
	/// Only a release over the texture counts: the first touch ending on it, or the left button let
	/// up with the cursor on it.
	/// </summary>
	bool checkPressed()
	{
		// check for touch control
		if(Input.touchCount > 0)
		{
			if (guiTexture.HitTest(Input.GetTouch(0).position))
			{
				Touch touch = Input.GetTouch(0);
	
	   			if (touch.phase == TouchPhase.Began)
		       	{
			    	return false;
		      	}
		     	else if (Input.GetTouch(0).phase == TouchPhase.Ended)
		     	{
			    	return true;
		       	}
		   		else
		   		{
		   			return false;
		   		}
			}
		   else
		  	{
			       return false;
			}
		}
		// Mouse controls
		else if (Input.GetMouseButton(0))
		{
		 	 // A held mouse button does not count, on the button or off it
				return false;
		}
		else if (Input.GetMouseButtonUp(0))
		{
				if (guiTexture.HitTest(Input.mousePosition))
					return true;
				else
					return false;
		}
		else
			return false;
	}
}
