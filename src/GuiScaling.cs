/*
 * Rescales tagged GUI elements from a 1080-pixel-tall layout to the actual screen height. scaleGUI
 * also sets scalingFactor, which GUIElementAnimation multiplies into its speed, so it must run
 * before that capture.
 */
using UnityEngine;
public static class GuiScaling {
		
	
		public static float scalingFactor;
		public static float defaultScreenSizeY = 1080f;

		/**
		 * Scales all GUIText fonts and textures based on the user device to provide a shared GUI-space.
		 */
		
		public static void scaleGUI ()
		{
			// Example: on a 720-pixel-tall screen the factor is 720/1080 ≈ 0.667, so a 30-point
			// font becomes 20.
			scalingFactor = Screen.height / defaultScreenSizeY;
			
			//Scale GUIText fonts
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("GUIText")) {
		
				float fontSize = go.GetComponent<GUIText> ().fontSize;
				
				go.GetComponent<GUIText> ().pixelOffset = new Vector2(go.GetComponent<GUIText> ().pixelOffset.x * scalingFactor, go.GetComponent<GUIText> ().pixelOffset.y * scalingFactor);


				fontSize *= scalingFactor;
				
				// The int cast truncates, so fractional sizes round down.
				go.GetComponent<GUIText> ().fontSize = (int) fontSize;
				

			}
			
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("GUITexture")) {
		
				Rect rect = go.GetComponent<GUITexture>().pixelInset;
				
				rect = new Rect(rect.x * scalingFactor, rect.y * scalingFactor, rect.width * scalingFactor, rect.height * scalingFactor);
				
				go.GetComponent<GUITexture>().pixelInset = rect;
				
			}
		
		}
		
		
	
}
