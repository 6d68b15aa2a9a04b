/*
 * Runs the in-game pause menu. Escape or DoResume toggles Paused, and Update compares it with
 * Menu.enabled to show or hide the menu, firing OnMenuToggle only on a change. Showing freezes
 * time, lowers volume and returns to the main panel; the other public methods swap CanvasGroup
 * panels by setting alpha, interactable and blocksRaycasts together. Mute state lives in
 * GameController.controller and is reapplied every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour {
		
		public EventSystem eventSystem;
		public bool Paused;
		public Canvas Menu;
		
		public CanvasGroup uiCanvasGroup;
		public CanvasGroup confirmQuitCanvasGroup;
		public CanvasGroup optionsCanvasGroup;
		public CanvasGroup confirmExitLevelCanvasGroup;
		public CanvasGroup howToPlay;
		public CanvasGroup credits;
		public Button muteAll;
		
		public delegate void MenuToggleEvent();
		/// <summary>
		/// Raised once per show or hide, after the menu has changed state.
		/// </summary>
		public static event MenuToggleEvent OnMenuToggle;


		// Use this for initialization
		void Start () {
				Menu.enabled = false;
				AudioListener.pause = false;
				// Each back or no call also restores the main panel, so after these calls only the
				// main panel is visible, whatever their order.
				DoConfirmQuitNo ();
				DoOptionsBack ();
				DoHowToPlayBack ();
				DoCreditsBack();
				DoConfirmExitLevelNo();
		}
	
		// Update is called once per frame
		void Update () {

			// The mute flag is polled every frame, so AudioListener.pause follows it even when
			// changed elsewhere; while muted, the button's normal color is set to its pressed
			// color so it looks held down.
			if (GameController.controller.audioMute) {
				AudioListener.pause = true;

				ColorBlock cb = muteAll.colors;
				cb.normalColor = muteAll.colors.pressedColor;
				muteAll.colors = cb;
			}
			else {
				AudioListener.pause = false;

				ColorBlock cb = muteAll.colors;
				cb.normalColor = Color.white;
				muteAll.colors = cb;
			}

				CheckInput ();
	
				// Update still runs while timeScale is 0, so Escape can close the menu.
				if (Paused && !Menu.enabled) {
						ShowMenu ();
						if(OnMenuToggle != null){
							OnMenuToggle();
						}
				} else if (!Paused && Menu.enabled) {
						HideMenu ();
						if(OnMenuToggle != null){
							OnMenuToggle();
						}
				}

		}

		private void ShowMenu(){
				Paused = true;
				Menu.enabled = true;
				// Freezes time-based motion; HideMenu restores a scale of 1.
				Time.timeScale = 0;
				// Any sub-panel left open from a previous pause is closed so the menu always opens
				// on its main panel.
				DoOptionsBack();
				DoConfirmQuitNo();
				DoCreditsBack();
				DoHowToPlayBack();
				DoConfirmExitLevelNo();
				AudioListener.volume = .35f;
		}

		private void HideMenu(){
			if(Menu.enabled == true)	{
					Paused = false;
					Menu.enabled = false;
					Time.timeScale = 1;
					AudioListener.volume = 1;
			}
		}

		private void CheckInput(){
				if (Input.GetKeyDown (KeyCode.Escape)) {
						Paused = !Paused;
				}
		}

		//Main Menu functions
		public void DoResume(){
				// Only flips the flag; the next Update hides the menu.
				Paused = !Paused;
		}

		public void DoOptions(){
				uiCanvasGroup.alpha   = 0;
				uiCanvasGroup.interactable = false;
				uiCanvasGroup.blocksRaycasts  = false;
				optionsCanvasGroup.alpha = 1;
				optionsCanvasGroup.interactable = true;
				optionsCanvasGroup.blocksRaycasts  = true;
		}

		public void DoOptionsFullscreen(){
				Screen.fullScreen = !Screen.fullScreen;
		}

		public void DoOptionsMuteAll(){
				// Flips the shared flag; the Update poll keeps AudioListener.pause in step
				// afterward.
				if(GameController.controller.audioMute == true)	{
					AudioListener.pause = false;
					GameController.controller.audioMute = false;
				}
				else {
					AudioListener.pause = true;
					GameController.controller.audioMute = true;
				}
		}

		public void DoOptionsBack(){
				uiCanvasGroup.alpha   = 1;
				uiCanvasGroup.interactable = true;
				uiCanvasGroup.blocksRaycasts  = true;
				optionsCanvasGroup.alpha = 0;
				optionsCanvasGroup.interactable = false;
				optionsCanvasGroup.blocksRaycasts  = false;
		}

		public void DoConfirmQuitNo(){
				uiCanvasGroup.alpha   = 1;
				uiCanvasGroup.interactable = true;
				uiCanvasGroup.blocksRaycasts  = true;
				confirmQuitCanvasGroup.alpha = 0;
				confirmQuitCanvasGroup.interactable = false;
				confirmQuitCanvasGroup.blocksRaycasts  = false;
		}

		public void DoConfirmQuitYes(){
				Application.Quit();
		}

		public void DoQuit(){
				// Confirm dialogs dim the main panel to half instead of hiding it, and block its
				// input.
				uiCanvasGroup.alpha   = 0.5f;
				uiCanvasGroup.interactable = false;
				uiCanvasGroup.blocksRaycasts  = false;
				confirmQuitCanvasGroup.alpha = 1;
				confirmQuitCanvasGroup.interactable = true;
				confirmQuitCanvasGroup.blocksRaycasts  = true;			
		}

		public void DoExitLevel(){
				uiCanvasGroup.alpha   = 0.5f;
				uiCanvasGroup.interactable = false;
				uiCanvasGroup.blocksRaycasts  = false;
				confirmExitLevelCanvasGroup.alpha = 1;
				confirmExitLevelCanvasGroup.interactable = true;
				confirmExitLevelCanvasGroup.blocksRaycasts  = true;
		}

		public void DoConfirmExitLevelNo(){
				uiCanvasGroup.alpha   = 1;
				uiCanvasGroup.interactable = true;
				uiCanvasGroup.blocksRaycasts  = true;
				confirmExitLevelCanvasGroup.alpha = 0;
				confirmExitLevelCanvasGroup.interactable = false;
				confirmExitLevelCanvasGroup.blocksRaycasts  = false;
		}

		public void DoConfirmExitLevelYes(){
				// Restores time scale and volume before loading, since both are global and would
				// otherwise carry a frozen game into the next scene.
				HideMenu();
				Application.LoadLevel("LevelSelect");
		}

		public void DoHowToPlay(){
				// Full-screen sub-panels hide the main panel entirely.
				uiCanvasGroup.alpha   = 0;
				uiCanvasGroup.interactable = false;
				uiCanvasGroup.blocksRaycasts  = false;
				howToPlay.alpha = 1;
				howToPlay.interactable = true;
				howToPlay.blocksRaycasts  = true;
		}

		public void DoHowToPlayBack(){
				uiCanvasGroup.alpha   = 1;
				uiCanvasGroup.interactable = true;
				uiCanvasGroup.blocksRaycasts  = true;
				howToPlay.alpha = 0;
				howToPlay.interactable = false;
				howToPlay.blocksRaycasts  = false;
		}

		public void DoCredits(){
				uiCanvasGroup.alpha   = 0;
				uiCanvasGroup.interactable = false;
				uiCanvasGroup.blocksRaycasts  = false;
				credits.alpha = 1;
				credits.interactable = true;
				credits.blocksRaycasts  = true;
		}

		public void DoCreditsBack(){
				uiCanvasGroup.alpha   = 1;
				uiCanvasGroup.interactable = true;
				uiCanvasGroup.blocksRaycasts  = true;
				credits.alpha = 0;
				credits.interactable = false;
				credits.blocksRaycasts  = false;
		}

}
