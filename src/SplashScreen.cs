using UnityEngine;

/// <summary>
/// Shows a full-screen image until time runs out or any key is pressed, then has the fader end the
/// scene.
/// </summary>
public class SplashScreen : MonoBehaviour {
	public float timeToDisplayImage;
	private float timeForNextLevel;
	public GameObject screenFader;
	
	// Use this for initialization
	public void Start () {
		// Deadline is absolute game time, so a displayed time of 3 at start 10 ends at 13.
		timeForNextLevel = Time.time + timeToDisplayImage;
		
		// Stretch to fit screen:
		GetComponent<GUITexture>().pixelInset = new Rect (0, 0, Screen.width, Screen.height);
	}
	
	// Update is called once per frame
	void Update () {
		// if passed the time go to the next level
		if(Time.time >= timeForNextLevel) {
			screenFader.GetComponent<FullscreenFade>().sceneEnding = true;
		}
		
		// any button pressed means go to the next level
		if(Input.anyKey) {
			// jump to next level;
			screenFader.GetComponent<FullscreenFade>().sceneEnding = true;
		}
	}
}
