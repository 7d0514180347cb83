/*
 * Starts the game from an on-screen texture. When checkPressed reports a release over it, the
 * Options object is hidden if it is active, and IngameScript.EnterGame runs.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	
	public Texture normal;
	public Texture pressed;
	
	public IngameScript ingScr;
	public GameObject Options;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(checkPressed())
		{
			if(Options.activeSelf)
			{
				Options.SetActive(false);
			}
			ingScr.EnterGame();
		}
	}
	
	/// <summary>
	/// Touch takes priority, and the mouse is read only when no finger is down. Returns true only
	/// on the frame a touch ends, or the left button is released, over this GUITexture; a press
	/// only swaps in the pressed texture.
	/// </summary>
	private bool checkPressed()
	{
		if(Input.touchCount > 0)
		{
			if(guiTexture.HitTest(Input.GetTouch(0).position))
			{
				Touch finger = Input.GetTouch(0);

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
					guiTexture.texture = normal;
					return false;
			}
			
		}
	}
	
}
