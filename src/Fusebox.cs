using UnityEngine;

/// <summary>
/// Component whose Start and Update do nothing.
/// </summary>
public class Fusebox : MonoBehaviour {
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	}



}
