using UnityEngine;

/// <summary>
/// Helpers called from UI button events.
/// </summary>
public class ButtonTransition : MonoBehaviour {

		// Use this for initialization
		void Start () {
	
		}
	
		// Update is called once per frame
		void Update () {
	
		}

		public void ChangeLevel(string level){
				Application.LoadLevel (level);
		}

		public void Disable(Canvas C){
				C.enabled = false;
		}

		public void PlaySound(){
				// Plays the source's own clip as a one-shot so overlapping clicks do not cut each
				// other off.
				gameObject.GetComponent<AudioSource> ().PlayOneShot (gameObject.GetComponent<AudioSource> ().clip);
		}

}
