using UnityEngine;

public class CameraScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Clears the world rotation every frame, whatever rotated it.
		gameObject.transform.rotation = Quaternion.identity;
	
	}
}
