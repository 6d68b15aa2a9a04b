/*
 * Slides a panel vertically between yBot and yTop. Like the notebook script, the instance with
 * Notebook set moves, clicking it raises and clicking another instance lowers, through the static
 * MoveDir, which is separate from the notebook's own.
 */
using UnityEngine;

public class ToolsMenu : MonoBehaviour {
		public GameObject CloseButton;
		
		public float yTop, yBot, Speed;
		public static int MoveDir;

		public bool Notebook;

		// Use this for initialization
		void Start () {
				MoveDir = 0;
		}
	
		// Update is called once per frame
		void Update () {
				if (MoveDir != 0 && Notebook) {
						gameObject.transform.position += new Vector3 (0, Speed * Time.deltaTime * MoveDir, 0);
				
						//Set Limits
						if (gameObject.transform.position.y > yTop) {
								CloseButton.GetComponent<BoxCollider>().enabled = true;
								gameObject.transform.position = new Vector3 (gameObject.transform.position.x, yTop, gameObject.transform.position.z);
						} else if (gameObject.transform.position.y < yBot) {
								gameObject.GetComponent<BoxCollider>().enabled = true;
								gameObject.transform.position = new Vector3 (gameObject.transform.position.x, yBot, gameObject.transform.position.z);
						}
				}
		}

		void OnMouseDown(){
				if (Notebook) {
						MoveDir = 1;
						gameObject.GetComponent<BoxCollider>().enabled = false;
				} else {
						MoveDir = -1;
						gameObject.GetComponent<BoxCollider>().enabled = false;
				}
		}

}
