using UnityEngine;

/// <summary>
/// Component that polls the left mouse button each frame and reacts to nothing.
/// </summary>
public class MouseBehavior : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetMouseButtonDown(0))
		{
				
		}
	}
}
