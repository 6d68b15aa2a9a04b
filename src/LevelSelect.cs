/*
 * Drives the level select screen. Start reloads the saved unlock flags and gives each locked
 * button the lock icon. Update blocks input while the notebook is up, runs the fade in or out on
 * the fader group, and restyles the buttons when GameController flags dirty data. The public Do
 * methods, called by the buttons, load a level or reset progress behind a confirm panel.
 */
using UnityEngine;
using System.Collections.Generic;  //Needed for the Event system.
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class LevelSelect : MonoBehaviour {
	public EventSystem eventSystem;
	public Canvas Menu;
	public Button[] levelButtons;
	public Sprite lockIcon;
	public Sprite buttonIcon;
	public CanvasGroup levelSelect;
	public CanvasGroup confirmReset;
	public CanvasGroup fader;
	private bool sceneEnding;
	private int levelToLoad;
	private bool loadingLevel;

	public AudioClip errorSound;

	private bool sceneStarting = true;		// bool used to check if the scene is starting
	private float alpha = 1f;
	public float fadeSpeed = 1.5f;


	// Use this for initialization
	void Start () {
		Menu.enabled = true;
		GameController.controller.Load ();
		DoConfirmResetNo ();
		// levelButtons needs an entry for every index of levelDatas, since flag i styles button i.
		for (int i = 0; i < GameController.controller.levelDatas.Length; i++) {
			if (!GameController.controller.levelDatas [i]) {
				levelButtons [i].GetComponent<Image> ().sprite = lockIcon;
				levelButtons [i].GetComponentInChildren<Text>().color = Color.clear;
			}
		}
		fader.blocksRaycasts = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Requires an object named Notepad_Binder with a BookMovement component in the scene.
		if (GameObject.Find ("Notepad_Binder").GetComponent<BookMovement> ().noteBookUp)
						levelSelect.interactable = false;
				else
						levelSelect.interactable = true;
		if (sceneEnding)
			EndScene();
		
		else if (sceneStarting)
			StartScene();
		// Clearing the flag first means the restyle runs once per unlock rather than every frame.
		if (GameController.controller.dirtyData) {
			GameController.controller.dirtyData = false;
			for (int i = 0; i < GameController.controller.levelDatas.Length; i++) {
				if (!GameController.controller.levelDatas [i]) {
					levelButtons [i].GetComponent<Image> ().sprite = lockIcon;
					levelButtons [i].GetComponentInChildren<Text>().color = Color.clear;
				} else if (GameController.controller.levelDatas [i]) {
					levelButtons [i].GetComponent<Image> ().sprite = buttonIcon;
					levelButtons [i].GetComponentInChildren<Text>().color = Color.white;
				}
			}
		}
	}

	public void DoLevel(int level) {
		if (loadingLevel == false) {
			// Level 1 is always allowed. Any other level n is gated by flag n - 3, so DoLevel(4)
			// checks levelDatas[1]. Setting loadingLevel ignores further presses while the fade
			// runs.
			if (level == 1) {
				sceneEnding = true;
				levelToLoad = level;
				loadingLevel = true;
				Menu.GetComponent<AudioSource> ().Play ();
			} else if (GameController.controller.levelDatas [level - 3]) {
				sceneEnding = true;
				levelToLoad = level;
				loadingLevel = true;
				Menu.GetComponent<AudioSource> ().Play ();
			} else 
				Menu.GetComponent<AudioSource> ().PlayOneShot (errorSound);

		}
	}
	public void DoReset() {
		levelSelect.alpha = 1;
		levelSelect.interactable = false;
		levelSelect.blocksRaycasts = false;
		confirmReset.alpha = 1;
		confirmReset.interactable = true;
		confirmReset.blocksRaycasts = true;
		Menu.GetComponent<AudioSource> ().Play ();
	}
	/// <summary>
	/// Keeps only level 0 unlocked, as a fresh save does, then reloads this scene so Start restyles
	/// the buttons.
	/// </summary>
	public void DoConfirmResetYes() {
		GameController.controller.levelDatas[0] = true;
		for (int i = 1; i < GameController.controller.levelDatas.Length; i++) {
			GameController.controller.levelDatas[i] = false;	
		}
		GameController.controller.Save ();
		Menu.GetComponent<AudioSource> ().Play ();
		Application.LoadLevel ("LevelSelect");
	}
	public void DoConfirmResetNo() {
		levelSelect.alpha = 1;
		levelSelect.interactable = true;
		levelSelect.blocksRaycasts = true;
		confirmReset.alpha = 0;
		confirmReset.interactable = false;
		confirmReset.blocksRaycasts = false;
	}
	void FadeToClear()
	{
		alpha -= fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);
		
		fader.alpha = alpha;
	}
	
	void FadeToBlack()
	{
		alpha += fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);
		
		fader.alpha = alpha;
	}
	
	void StartScene()
	{
		FadeToClear();
		if( fader.alpha <= 0.05f)
		{
			fader.alpha = 0f;
			sceneStarting = false;
		}
		
	}
	
	public void EndScene()
	{
		FadeToBlack();
		// Loads by build index, and repeats every frame until the scene changes.
		if( fader.alpha >= 0.95f)
			Application.LoadLevel(levelToLoad); 
	}
}
