using UnityEngine;

/// <summary>
/// A cuttable wire; cutting raises OnWireCutEvent with this GameObject for BombLogic to judge.
/// </summary>
public class Wire : MonoBehaviour {

	public delegate void WireCutEvent(GameObject Wire);
	public static event WireCutEvent OnWireCutEvent;
	public bool Cut;
	public bool GamePause;
	public Color WireColor;
	public bool automated;
	public Mesh CutState;
	// Use this for initialization
	void OnEnable() {
		PauseMenu.OnMenuToggle += EnableToggle;
	}

	void OnDisable() {
		PauseMenu.OnMenuToggle -= EnableToggle;
	}

	void Start () {
		gameObject.GetComponent<MeshRenderer>().material.color = WireColor;
		transform.FindChild("SubCylinder").GetComponent<MeshRenderer>().material.color = WireColor;
	}
	
	// Update is called once per frame
	void Update () {

		// Automation sets automated and Cut together, and the cut is then carried out here on the
		// next Update.
		if (automated && Cut) {
			CutWire();
			automated = false;
		}
	}	
	
	void OnMouseOver() {
		// GetMouseButton is true while held, so dragging across wires cuts each one touched.
		if(!GamePause && !Cut && Input.GetMouseButton(0)) 
		{
			CutWire();
		}
	}

	void EnableToggle()
	{
		if(GamePause)
			GamePause = false;
		else
			GamePause = true;
	}
	
	public void CutWire() {
		Cut = true;
		// The event goes out before the sound and mesh swap, with Cut already true.
		if(OnWireCutEvent != null)
			OnWireCutEvent(gameObject); 			// calls anyone who's subscribed to the event
		gameObject.GetComponent<AudioSource>().Play();

		gameObject.GetComponent<MeshFilter>().mesh = CutState;
		// Only a Wire not itself named SubCylinder moves its SubCylinder child 1 unit along x and
		// marks it cut, so the child can't be cut again.
		if(name!= "SubCylinder")
		{
			transform.FindChild("SubCylinder").transform.position += new Vector3(1.0f, 0.0f, 0.0f);
			transform.FindChild("SubCylinder").GetComponent<SubWire>().Cut = true;
			transform.FindChild("SubCylinder").GetComponent<MeshFilter>().mesh = CutState;
			
		}
	}
}
