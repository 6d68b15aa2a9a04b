using UnityEngine;

/// <summary>
/// Holds the bomb's wire order and judges each cut wire against it.
/// </summary>
public class BombLogic : MonoBehaviour {

	public string BomberGroup; 					// bombers of the bomb
	public string BombShape; 					// so we can add multiple bomb shapes
	public string Special; 						// to be used if the bomb shape is shaped and varies in animations

	public GameObject BombTimer;				// bomb clock
	public int BombTime; 
	public GameObject[] Wires; 					// wires in the order they must be cut
	public int WiresCut; 						// number of correct wires cut

	void OnEnable() {
		Wire.OnWireCutEvent += WireCut;
	}

	void OnDisable() {
		Wire.OnWireCutEvent -= WireCut;
	}

	void Start() {
		BombTimer.GetComponent<Timer> ().Countdown = BombTime; 	// if it's in the inspector it doesn't show up till we play the game
	}

	void Update() {

	}

	/// <summary>
	/// Only Wires[WiresCut] counts as correct; any other wire speeds up the timer through
	/// WrongWire. Cutting the last one defuses the bomb.
	/// </summary>
	void WireCut(GameObject CutWire) {
		if(CutWire == Wires[WiresCut]) {
			WiresCut++;
			if(WiresCut >= Wires.Length) {
				BombTimer.GetComponent<Timer> ().Defuse ();
			}
		} else {
			BombTimer.GetComponent<Timer> ().WrongWire ();
		}
	}
}
