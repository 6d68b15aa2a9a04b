/*
 * Fades this mesh's material alpha up or down by Speed per second, clamping at 1 or 0 and clearing
 * the flag; with Speed 2 a full fade takes half a second.
 */
using UnityEngine;

public class WallTransparency : MonoBehaviour {
		public bool FadeIn, FadeOut;
		public float Speed;

		private float fAlpha;

		// Use this for initialization
		void Start () {
				fAlpha = 1.0f;
		}
	
		// Update is called once per frame
		void Update () {
			if (FadeIn) {
				fAlpha += Time.deltaTime * Speed;
					if(fAlpha > 1.0f){
							fAlpha = 1.0f;
							FadeIn = false;
					}
			}
			
			if (FadeOut) {
				fAlpha -= Time.deltaTime * Speed;
					if(fAlpha < 0.0f){
						fAlpha = 0.0f;
						FadeOut = false;
					}
			}
	
		gameObject.GetComponent<MeshRenderer>().material.color = new Color (1.0f, 1.0f, 1.0f, fAlpha);
		}
}
