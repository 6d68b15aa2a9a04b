/*
 * Shows one side of a two-sided book; the static PageNumber and Flipping are shared by both sides,
 * so both index the same page and only one flip runs at a time.
 */
using UnityEngine;

public class PageScript : MonoBehaviour {

		public Sprite[] Pages = new Sprite[0];
		public GameObject OtherPage, FlipPage;
		public int PageDirection;
		public static int PageNumber;
		public static bool Flipping;
		private bool Clicked;
	
		// Use this for initialization
		void Start () {

				Flipping = false;
				gameObject.GetComponent<SpriteRenderer>().sprite = Pages [PageNumber];
		}
	
		// Update is called once per frame
		void Update () {
	
		}

		void OnMouseDown(){
				if (!Flipping) {
						// With 5 pages, a forward click at PageNumber 4 is ignored, as is a
						// backward click at 0.
						if (PageDirection == 1 && PageNumber < Pages.Length - 1 || PageDirection == -1 && PageNumber > 0) {
								Flipping = true;
								FlipPage.GetComponent<PageFlipper> ().FlipPage (Pages [PageNumber], OtherPage.GetComponent<PageScript> ().Pages [PageNumber + PageDirection], PageDirection, gameObject.transform.localRotation);
								PageNumber += PageDirection;
								ChangePage ();
						}
				}
		}

		public void ChangePage(){
				gameObject.GetComponent<SpriteRenderer>().sprite = Pages [PageNumber];
		}
}
