/*
 * Fades a full-screen GUITexture in when the scene starts and out before another scene loads.
 * Update runs EndScene once sceneEnding is set, and otherwise runs StartScene while the opening
 * fade lasts. Both fades share the alpha field.
 */
using UnityEngine;

public class FullscreenFade : MonoBehaviour {
	
	public float fadeSpeed = 1.5f;
	// variables of the fade
	private bool sceneStarting = true;		// bool used to check if the scene is starting
	private float alpha = 1f;
	public bool sceneEnding;
	public string levelToLoad;
	void Awake () {
		// Sized once at wake to the screen in pixels.
		GetComponent<GUITexture>().pixelInset = new Rect(0f,0f, Screen.width,Screen.height);
	}
	
	void Update () {
		if (sceneEnding)
			EndScene();
		
		else if (sceneStarting)
			StartScene();
	}
	
	void FadeToClear()
	{
		alpha -= fadeSpeed * Time.deltaTime;
		// Clamping keeps alpha in 0..1. At fadeSpeed 1.5, a fade from 1 to 0 takes about 0.67
		// seconds.
		alpha = Mathf.Clamp01(alpha);
		
		GetComponent<GUITexture>().color = new Color(GetComponent<GUITexture>().color.r, 
		                                             GetComponent<GUITexture>().color.g, 
		                                             GetComponent<GUITexture>().color.b, 
		                                             alpha);
	}

	void FadeToBlack()
	{
		alpha += fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);
		
		GetComponent<GUITexture>().color = new Color(GetComponent<GUITexture>().color.r, 
		                                             GetComponent<GUITexture>().color.g, 
		                                             GetComponent<GUITexture>().color.b, 
		                                             alpha);
	}

	void StartScene()
	{
		FadeToClear();
		// Snaps to clear below 0.05 and disables the texture so it stops covering the scene.
		if( GetComponent<GUITexture>().color.a <= 0.05f)
		{
			GetComponent<GUITexture>().color = Color.clear;
			GetComponent<GUITexture>().enabled = false;
			sceneStarting = false;
		}
		
	}

	public void EndScene()
	{
		GetComponent<GUITexture>().enabled = true; 
		FadeToBlack();
		// Because Update calls EndScene each frame, LoadLevel repeats every frame past 0.95 until
		// the new scene takes over.
		if( GetComponent<GUITexture>().color.a >= 0.95f)
			Application.LoadLevel(levelToLoad); 
	}

	/// <summary>
	/// Starts the closing fade; EndScene loads the stored level name.
	/// </summary>
	public void Transition(string LevelLoad) {
		sceneEnding = true;
		levelToLoad = LevelLoad;
	}
}
