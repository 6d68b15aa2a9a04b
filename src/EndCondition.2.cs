using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;		//This is for the buttons.
/// <summary>
/// Shows the win or lose panel when the Timer reports an outcome, and records unlocked levels on a
/// win.
/// </summary>
public class EndCondition : MonoBehaviour {


	//Hooking into the event system. We neeed to know what was hit by the player.
	public EventSystem eventSystem;
	public bool Paused = false;
	List<Selectable> buttons;
	public GameObject MainCamera;
	public AudioClip LossMusic;
	public AudioClip WinMusic;
	public Canvas Menu; 
	public CanvasGroup winCG;
	public CanvasGroup loseCG;
	public int currLevel;
	void OnEnable() {
		Timer.OnTimerExplode += ProcessEnding;
	}
	
	void OnDisable() {
		Timer.OnTimerExplode -= ProcessEnding;
	}
	/// <summary>
	/// All three CanvasGroup settings are switched off together, so the hidden panels neither show
	/// nor catch clicks.
	/// </summary>
	void Start () {

		//This is for the menus.
		Menu.enabled = false;
				winCG.alpha = 0f;
		winCG.interactable = false;
		winCG.blocksRaycasts = false;

		loseCG.alpha = 0f;
		loseCG.interactable = false;
		loseCG.blocksRaycasts = false;

	}
	
	// Update is called once per frame
	void Update () {
	}

	void ShowMenu() {
		Menu.enabled = true;
	}
	void CheckInput()
	{
		if(Input.GetKeyDown (KeyCode.Escape )) {
			Paused = !Paused;
		}
	}



	//Grab events.

	void ProcessEnding(string Outcome) 
	{
		// These strings must match the ones Timer passes to OnTimerExplode.
		if (Outcome == "Defuse")
		{
			WinEnding ();
		}
		
		if (Outcome == "Explode")
		{
			LossEnding ();
		}

	}



	void LossEnding() {

		// Looping is turned off so the ending clip plays once.
		MainCamera.GetComponent<AudioSource> ().loop = false;
		MainCamera.GetComponent<AudioSource> ().clip = LossMusic;
		MainCamera.GetComponent<AudioSource> ().Play ();
		loseCG.alpha = 1;
		loseCG.interactable = true;
		loseCG.blocksRaycasts = true;
		ShowMenu ();
	}
	//Happens when the bomb is defused.
	void WinEnding()
	{
		// Keeping currLevel below 16 holds currLevel + 2 at most 17, the last index of the
		// 18-entry array GameController creates.
		if (currLevel < 16) {
						GameController.controller.levelDatas [currLevel + 1] = true;
			GameController.controller.levelDatas [currLevel + 2] = true; //Redundancy due to use of persistent objects.
		}
			// Saves on every win, even when nothing new was unlocked.
			GameController.controller.Save ();
		MainCamera.GetComponent<AudioSource> ().loop = false;
		MainCamera.GetComponent<AudioSource> ().clip = WinMusic;
		MainCamera.GetComponent<AudioSource> ().Play ();
		winCG.alpha = 1;
		winCG.interactable = true;
		winCG.blocksRaycasts = true;
		ShowMenu ();
	}


}
