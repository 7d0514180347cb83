/*
 * Lowers the quality level when its texture is tapped or clicked. It shows the new level number in
 * a GUIText, saves it under the PlayerPrefs key "Quality" and then quits the application.
 */
using UnityEngine;

public class DecreaseQualityLevelButton : MonoBehaviour {
	
	
	public Texture normal;
	public Texture pressed;
	public GUIText qualityLevel;
	
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(checkPressed())
		{
			QualitySettings.DecreaseLevel();
			// At the lowest level DecreaseLevel leaves the level unchanged, so pressing at 0 shows
			// and saves 0 again.
			qualityLevel.text = QualitySettings.GetQualityLevel().ToString();
		
			PlayerPrefs.SetInt("Quality",QualitySettings.GetQualityLevel());
			
			Application.Quit();
			
		}
	}
	
	/// <summary>
	/// Uses the same press test as the other buttons: true only on the frame a touch ends or the
	/// left mouse button is released over this GUITexture, with the pressed texture shown while
	/// held.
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
