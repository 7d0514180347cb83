/*
 * Each release over its texture toggles the Options object between active and inactive, using the
 * same touch-first press test as the other buttons.
 */
using UnityEngine;

public class OptionsButton : MonoBehaviour {
	
	public Texture normal;
	public Texture pressed;
	
	public GameObject Options;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(checkPressed())
		{
			if(!Options.activeSelf)
			{
				Options.SetActive(true);
			}
			else
			{
				Options.SetActive(false);
			}
			
		}
	}
	
	private bool checkPressed()
	{
		if(Input.touchCount > 0)
		{
			if(guiTexture.HitTest(Input.GetTouch(0).position))
			{
				Touch finger = Input.GetTouch(0);

				// Began and Ended arrive on different frames, so one tap first shows the pressed
				// texture and later returns true.
				if (finger.phase == TouchPhase.Began)
				{
					guiTexture.texture = pressed;
					return false;
				}
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					guiTexture.texture = normal;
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
		
		else
		{
			if(Input.GetMouseButton(0))
			{
				if(guiTexture.HitTest(Input.mousePosition))
				{
					guiTexture.texture = pressed;
					return false;
				}
				else
				{
					return false;
				}
			}
			else if(Input.GetMouseButtonUp(0))
			{
				if(guiTexture.HitTest(Input.mousePosition))
				{
					guiTexture.texture = normal;
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
					// With no touch and no mouse activity, the texture is reset to normal every
					// frame.
					guiTexture.texture = normal;
					return false;
			}
			
		}
	}
	
}
