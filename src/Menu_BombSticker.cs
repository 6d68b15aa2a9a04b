/*
 * Plays a menu intro: clicking this sticker slides a folder down while its flap turns 180 degrees,
 * then slides a paper up and finally makes the play and quit buttons clickable.
 */
using UnityEngine;

public class Menu_BombSticker : MonoBehaviour {
		public float PaperDestination;
		public GameObject PaperObject;
		public float FolderDestination;
		public GameObject FolderObject;
		public GameObject FolderFlapObject;

		public GameObject PlayButton;
		public GameObject QuitButton;
		
		public float MoveTime;

		private bool Moving, PaperMoves;
		private float FolderSpeed, PaperSpeed;

		// Use this for initialization
		void Start () {
				Moving = false;
				// From here on MoveTime holds the inverse duration, so each speed covers its whole
				// distance in MoveTime seconds: a distance of -4 over 2 seconds moves -2 units per
				// second.
				MoveTime = 1 / MoveTime;

				FolderSpeed = FolderDestination - FolderObject.transform.localPosition.y;
				PaperSpeed = PaperDestination - PaperObject.transform.localPosition.y;
		}
	
		// Update is called once per frame
		void Update () {
				if (Moving) {
						FolderObject.transform.localPosition += new Vector3 (0, MoveTime * FolderSpeed * Time.deltaTime, 0);
						FolderFlapObject.transform.Rotate (180 * Time.deltaTime * MoveTime, 0, 0);

						// Once this object's x rotation passes 80 degrees, hide the sticker, draw
						// the flap behind, and start the paper; PaperMoves makes this happen only
						// once.
						if (gameObject.transform.eulerAngles.x > 80 && !PaperMoves) {
								PaperMoves = true;
								gameObject.GetComponent<SpriteRenderer>().enabled = false;
								FolderFlapObject.GetComponent<Renderer>().sortingOrder = -2;
						}


						// This stop test assumes the folder travels down; the paper test below
						// assumes the paper travels up.
						if (FolderObject.transform.localPosition.y < FolderDestination) {
								FolderObject.transform.localPosition = new Vector3 (FolderObject.transform.localPosition.x, FolderDestination, FolderObject.transform.localPosition.z);
								FolderFlapObject.transform.localRotation = new Quaternion (180, 0, 0, 0);
								Moving = false;
						}
				}
				
				if (PaperMoves) {
						PaperObject.transform.localPosition += new Vector3 (0, MoveTime * PaperSpeed * Time.deltaTime, 0);
						
						if (PaperObject.transform.localPosition.y > PaperDestination) {
								PaperObject.transform.localPosition = new Vector3 (PaperObject.transform.localPosition.x,  PaperDestination, PaperObject.transform.localPosition.z);

								PaperMoves = false;
							
								PlayButton.GetComponent<BoxCollider> ().enabled = true;
								QuitButton.GetComponent<BoxCollider>().enabled = true;
						}
				}
		}

		void OnMouseDown(){
				Moving = true;
				gameObject.GetComponent<BoxCollider>().enabled = false;
		}
}
