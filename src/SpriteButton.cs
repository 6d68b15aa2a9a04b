using UnityEngine;

/// <summary>
/// Sprite button that recolours on hover and click and either loads the scene named in ToLevel or,
/// for the name "Quit", shows the quit prompt.
/// </summary>
public class SpriteButton : MonoBehaviour {

		//Sound for selecting an option
		public AudioClip SelectSound;
		
		//Colors of the sprite
		public Color HoverColor, NormalColor, ClickedColor;
		
		public string ToLevel;

		public CanvasGroup quitConfirm;


		// Use this for initialization
		void Start () {
			gameObject.GetComponent<SpriteRenderer>().color = NormalColor;
			// The quit prompt starts hidden and ignores clicks.
			DoConfirmQuitNo();
		}
	
		// Update is called once per frame
		void Update () {
	
		}

		//In all states, we do similar things
		void OnMouseEnter(){
				gameObject.GetComponent<SpriteRenderer>().color = HoverColor;
				
				//Playing the sound
				gameObject.GetComponent<AudioSource> ().pitch = 1.0f;
				// Hover and exit reuse the AudioSource clip; exit plays it at triple pitch and
				// half volume.
				gameObject.GetComponent<AudioSource> ().volume = 1.0f;
				gameObject.GetComponent<AudioSource> ().Play ();
		}

		void OnMouseExit(){
				gameObject.GetComponent<SpriteRenderer>().color = NormalColor;
				
				//Playing the sound
				gameObject.GetComponent<AudioSource> ().pitch = 3.0f;
				gameObject.GetComponent<AudioSource> ().volume = 0.5f;
				gameObject.GetComponent<AudioSource> ().Play ();
		}

		void OnMouseDown(){
				gameObject.GetComponent<SpriteRenderer>().color = ClickedColor;

				//Playing the sound
				gameObject.GetComponent<AudioSource> ().PlayOneShot (SelectSound);

				// "Quit" is a reserved name here, not a scene; any other string is loaded as a
				// level.
				if (ToLevel == "Quit")
				{
					quitConfirm.alpha = 1;
					quitConfirm.interactable = true;
					quitConfirm.blocksRaycasts = true;
				}
				else
				{
					Application.LoadLevel (ToLevel);
				}
		}

		public void DoConfirmQuitNo(){
			quitConfirm.alpha = 0;
			quitConfirm.interactable = false;
			quitConfirm.blocksRaycasts = false;
		}

		public void DoConfirmQuitYes(){
			Application.Quit();
		}

}
