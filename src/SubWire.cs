/*
 * Lets the second half of a wire be cut too. Holding the left button over it, when not paused or
 * already cut, marks it cut and calls CutWire on its parent Wire.
 */
using UnityEngine;

public class SubWire : MonoBehaviour {


	public GameObject Wire;
	public bool Cut;
	public bool GamePause;
	// Use this for initialization
	void OnEnable() {
		PauseMenu.OnMenuToggle += EnableToggle;
	}

	void OnDisable() {
		PauseMenu.OnMenuToggle -= EnableToggle;
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}	
	
	void OnMouseOver() {
		
		if(!GamePause && !Cut && Input.GetMouseButton(0)) 
		{
			Cut = true;
			Wire.GetComponent<Wire>().CutWire();
		}
	}

	void EnableToggle()
	{
		if(GamePause)
			GamePause = false;
		else
			GamePause = true;
	}
}
