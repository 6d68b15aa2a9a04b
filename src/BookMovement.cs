/*
 * Moves a notebook sprite and its page-flip object between a lowered and a raised pose, sliding
 * and scaling both at once. Clicks set the shared static MoveDir: the instance with Notebook set
 * does the moving in Update, and another instance that sets MoveDir to -1 acts as the close
 * control. A timer explosion blocks further clicks and lowers the book.
 */
using UnityEngine;

public class BookMovement : MonoBehaviour {
		public GameObject CloseButton, FlipPage;

		public float yTop, yBot, xOut, xIn, scaleOut, scaleIn, Speed;
		private float xSpeed, scaleSpeed;
		/// <summary>
		/// Shared by all instances: 1 raises, -1 lowers, 0 idle; it stays set after arrival, so the
		/// clamp in Update holds the book at its limit every frame.
		/// </summary>
		public static int MoveDir;

		public bool Notebook, Ending;
		public bool noteBookUp;
	
		void OnEnable(){
			Timer.OnTimerExplode += ProcessEnding;

		}
		void OnDisable(){
			Timer.OnTimerExplode -= ProcessEnding;
		}


		// Use this for initialization
		void Start () {
				MoveDir = 0;
		}
	
		// Update is called once per frame
		void Update () {
			if(MoveDir == 1){
				noteBookUp = true;
			}
			else{
				noteBookUp = false;
			}

				if (MoveDir != 0 && Notebook) {
						gameObject.transform.position += new Vector3 (xSpeed * Time.deltaTime * MoveDir, Speed * Time.deltaTime * MoveDir, 0);
						FlipPage.gameObject.transform.position += new Vector3 (xSpeed * Time.deltaTime * MoveDir, Speed * Time.deltaTime * MoveDir, 0);
						gameObject.transform.localScale += new Vector3 (scaleSpeed * Time.deltaTime * MoveDir, scaleSpeed * Time.deltaTime * MoveDir, 0);
						FlipPage.gameObject.transform.localScale += new Vector3 (scaleSpeed * Time.deltaTime * MoveDir, scaleSpeed * Time.deltaTime * MoveDir, 0);
						
						//Set Limits
						if (gameObject.transform.position.y > yTop) {
								// Overshooting yTop snaps to the raised pose and makes the close
								// control clickable.
								CloseButton.GetComponent<BoxCollider>().enabled = true;
								gameObject.transform.position = new Vector3 (xOut, yTop, gameObject.transform.position.z);
								FlipPage.gameObject.transform.position = new Vector3 (xOut, yTop - 0.1f, gameObject.transform.position.z);
								gameObject.transform.localScale = new Vector3 (scaleOut, scaleOut, scaleOut);
								FlipPage.gameObject.transform.localScale = new Vector3 (scaleOut, scaleOut, scaleOut);
						
						} else if (gameObject.transform.position.y < yBot) {
								// Past yBot, snap to the lowered pose and let this object be
								// clicked again.
								gameObject.GetComponent<BoxCollider>().enabled = true;
								gameObject.transform.position = new Vector3 (xIn, yBot, gameObject.transform.position.z);
								FlipPage.gameObject.transform.position = new Vector3 (xIn, yBot - 0.1f, gameObject.transform.position.z);
								gameObject.transform.localScale = new Vector3 (scaleIn, scaleIn, scaleIn);
								FlipPage.gameObject.transform.localScale = new Vector3 (scaleIn, scaleIn, scaleIn);
						}
				}
		
		}

		void OnMouseDown(){
				if (!Ending) {
						if (Notebook) {
								MoveDir = 1;
								gameObject.GetComponent<BoxCollider>().enabled = false;
								gameObject.GetComponent<AudioSource> ().Play ();
							
						} else {
								MoveDir = -1;
								gameObject.GetComponent<BoxCollider>().enabled = false;
								gameObject.GetComponent<AudioSource> ().Play ();
						}
			
						// Rates are scaled so x and scale finish together with y: xOut 2, xIn 0,
						// yTop 3, yBot -1 and Speed 4 give xSpeed 2/4*4 = 2, crossing 2 units
						// while y crosses 4 in one second.
						xSpeed = (xOut - xIn) / (yTop - yBot) * Speed * MoveDir;
						scaleSpeed = (scaleOut - scaleIn) / (yTop - yBot) * Speed * MoveDir;
				}
		}
		
		private void ProcessEnding(string EndingCondition){
			Ending = true;
			if (Notebook) {
				MoveDir = -1;
				gameObject.GetComponent<BoxCollider>().enabled = false;
				gameObject.GetComponent<AudioSource> ().Play ();
				
				// Speeds keep the raising direction; Update turns them with MoveDir.
				xSpeed = (xOut - xIn) / (yTop - yBot) * Speed;
				scaleSpeed = (scaleOut - scaleIn) / (yTop - yBot) * Speed;
			}
		}

}
