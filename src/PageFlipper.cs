/*
 * Animates the page that turns between the two sides of an open book. PageScript starts a flip
 * through FlipPage; Update spins the page about y, swaps to the back sprite past the midpoint, and
 * at the end snaps the rotation, clears both flip flags and tells the landing side to refresh its
 * sprite.
 */
using UnityEngine;

public class PageFlipper : MonoBehaviour {

		private Sprite PageFront, PageBack;
		private int PageDirection;
		public GameObject PageLeft, PageRight;

		private bool Flipping;
		public float Speed;
	
		// Use this for initialization
		void Start () {
		Flipping = false;
		}
	
		// Update is called once per frame
		void Update () {
				if (Flipping) {
						gameObject.transform.Rotate (0, PageDirection * Speed * Time.deltaTime, 0);

						if (PageDirection == 1) {
								// Forward flips end once y wraps past 360 to below 180, so a flip
								// must start at or above 180 or it ends on its first frame; past
								// 270 the back face shows.
								if (gameObject.transform.eulerAngles.y < 180) {
										gameObject.transform.localRotation = Quaternion.identity;
										Flipping = false;
										PageScript.Flipping = false;
										PageLeft.GetComponent<PageScript> ().ChangePage ();
								} else if (gameObject.transform.eulerAngles.y > 270 && gameObject.GetComponent<SpriteRenderer>().sprite != PageBack) {
										gameObject.GetComponent<SpriteRenderer>().sprite = PageBack;
								}

						} else if (PageDirection == -1) {
								if (gameObject.transform.eulerAngles.y < 180) {
										gameObject.transform.localRotation = new Quaternion (0, 180, 0, 0);
										Flipping = false;
										PageScript.Flipping = false;
										PageRight.GetComponent<PageScript> ().ChangePage ();
								} else if (gameObject.transform.eulerAngles.y < 270 && gameObject.GetComponent<SpriteRenderer>().sprite != PageBack) {
										gameObject.GetComponent<SpriteRenderer>().sprite = PageBack;
								}
						}
				}
		}

		public void FlipPage(Sprite Front, Sprite Back, int Direction, Quaternion newRotation){
				PageFront = Front;
				PageBack = Back;
				PageDirection = Direction;

				Flipping = true;
				gameObject.GetComponent<AudioSource> ().Play ();
				gameObject.GetComponent<SpriteRenderer>().sprite = PageFront;
				gameObject.transform.localRotation = newRotation;
		}

}
