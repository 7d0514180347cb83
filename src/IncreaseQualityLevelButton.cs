/*
 * Raises the quality level when its texture is tapped or clicked. It shows the new level in a
 * GUIText, saves it under the PlayerPrefs key "Quality" and quits the application.
 */
using UnityEngine;

public class IncreaseQualityLevelButton : MonoBehaviour {
	
	
	public Texture normal;
	public Texture pressed;
	public GUIText qualityLevel;
	
	// Use this for initialization
	void Start () {
		// Shows the current level at startup, so the label is right before any press.
		qualityLevel.text = QualitySettings.GetQualityLevel().ToString();
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(checkPressed())
		{
			
			// At the highest level IncreaseLevel leaves the level unchanged, so the same number is
			// shown and saved again.
			QualitySettings.IncreaseLevel();
			qualityLevel.text = QualitySettings.GetQualityLevel().ToString();
		
			PlayerPrefs.SetInt("Quality",QualitySettings.GetQualityLevel());
			
			
			Application.Quit();
			
		}
	}
	
	/// <summary>
	/// Touch is checked first, and the mouse only when no finger is down. Returns true once, on the
	/// frame the touch ends or the left button is released over this GUITexture.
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
