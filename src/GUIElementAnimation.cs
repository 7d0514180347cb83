/*
 * Slides a GUITexture horizontally once shouldAnimate is set, then plays the hit sound. If its
 * stored inset starts at x 0, it enters from just off the left edge. Otherwise it moves from x 0
 * leftward until fully hidden, then snaps back to the stored inset.
 */
using UnityEngine;

public class GUIElementAnimation : MonoBehaviour {

    public float animSpeed = 200f;
		public IngameScript ingameScript;
	
		public bool shouldAnimate = false;
	
		private bool canAnimate = false;
		
		private float x = 0, y = 0, w = 0, h = 0, actualX;
	
		public AudioSource hit;
			
		public GUITexture t;
	
    void Start()
    {
				t = gameObject.GetComponent<GUITexture>();
    }

		

    void Update()
    {
			// Captures the inset on the first frame it is nonzero. animSpeed is scaled by
			// GuiScaling's factor, so the slide takes the same time at any screen height.
			if(x == 0 && y == 0 && w == 0 && h == 0)
			{
			x = t.pixelInset.x;
			y = t.pixelInset.y;
			w = t.pixelInset.width;
			h = t.pixelInset.height;
			
			animSpeed *= GuiScaling.scalingFactor;
			}
			
			if(shouldAnimate)
			{
				
				// The first frame after shouldAnimate is set only places the element at its start
				// position, and movement begins on the next frame.
				if(!canAnimate)
				{
					if(x == 0)
					{
						actualX = -w;
						t.pixelInset = new Rect(actualX, y, w, h);
						
						canAnimate = true;
					}
					else
					{
						actualX = 0;
						t.pixelInset = new Rect(actualX, y, w, h);
						
						canAnimate = true;
					}
					
				}
				else
				{
					if(x == 0)
					{
								actualX += animSpeed * Time.deltaTime;
								
								t.pixelInset = new Rect(actualX, y, w, h);
								
								// Example: with w 300 and a scaled speed of 200 px/s, the element
								// starts at -300 and reaches 0 after about 1.5 s, then snaps to
								// the exact stored inset.
								if(actualX >= 0)
								{
									t.pixelInset = new Rect(x, y, w, h);
									
									hit.Play();
									
									canAnimate = false;
									shouldAnimate = false;
								}
					}
					else
					{
								actualX -= animSpeed * Time.deltaTime;
								
								t.pixelInset = new Rect(actualX, y, w, h);
								
								if(actualX <= -w)
								{
									t.pixelInset = new Rect(x, y, w, h);
									
									 hit.Play();
									
									canAnimate = false;
									shouldAnimate = false;
								}
					}
				}
			}
	
    }
}
