/*
 * Plays an optional clip when the pointer enters, leaves or clicks this object's collider, each
 * gated by its own flag; PlayOneShot lets clips overlap without changing the source's assigned
 * clip.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {

		public bool OnHover, OnEndHover, OnClick;
		public AudioClip OnHoverSound, OnEndHoverSound, OnClickSound;

		// Use this for initialization
		void Start () {

		}
	
		// Update is called once per frame
		void Update () {
		}

		void OnMouseEnter(){
				if (OnHover) {
						gameObject.GetComponent<AudioSource>().PlayOneShot (OnHoverSound);
				}
		}

		void OnMouseExit(){
				if (OnEndHover) {
						gameObject.GetComponent<AudioSource>().PlayOneShot (OnEndHoverSound);
				}
		}

		void OnMouseDown(){
				if (OnClick) {
						gameObject.GetComponent<AudioSource>().PlayOneShot (OnClickSound);						
				}
		}

}
