using UnityEngine;

/// <summary>
/// Scrolls the object left at Speed units per second and wraps it back to xSpawn once it passes
/// xMin.
/// </summary>
public class CopDance : MonoBehaviour {

	public float xMin; //This will be the trigger point for when the cops hit the left side of the screen.
	public float xSpawn;//as above, but for the right.

	public float Speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.position -= new Vector3(Speed*Time.deltaTime, 0, 0);
		Vector3 curPos = gameObject.transform.position;
		if(curPos.x < xMin)
		{
			// Only x is reset; y and z stay as they were.
			gameObject.transform.position = new Vector3(xSpawn, 
			                                            gameObject.transform.position.y, 
			                                            gameObject.transform.position.z);
		}
	}
}
