using UnityEngine;

/// <summary>
/// Any key or mouse button held down loads the scene at build index 1.
/// </summary>
public class Continue : MonoBehaviour {
	// Update is called once per frame
	void Update ()
	{
		if (Input.anyKey) 
		{
			Application.LoadLevel(1); 	
		}
	}

}
