/*
 * Cuts bomb wires automatically on a timer. Start copies the Bomb's wire array, and Update, once
 * Alt+A or Alt+S turns on random or in-order mode, picks one uncut wire every timeBetweenCuts
 * seconds, flags it on its Wire component and drops it from the local list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Automation : MonoBehaviour {

	public bool autorandom = false, autosolve = false;

	public GameObject[] totalUncutWires;
	public float timeBetweenCuts;

	public float currTime = 0.0f;

	void Start () {
		int numWires = GameObject.Find ("Bomb").GetComponent<BombLogic> ().Wires.Length;

		totalUncutWires = new GameObject[numWires];
		GameObject.Find ("Bomb").GetComponent<BombLogic> ().Wires.CopyTo (totalUncutWires, 0);
	}
	
	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.A)) {
			if (Input.GetKey (KeyCode.LeftAlt) || Input.GetKey (KeyCode.RightAlt)) {
				autorandom = !autorandom;
			}
		}

		if (Input.GetKeyDown (KeyCode.S)) {
			if (Input.GetKey (KeyCode.LeftAlt) || Input.GetKey (KeyCode.RightAlt)) {
				autosolve = !autosolve;
			}
		}

		// Random mode wins when both are on. currTime only grows in frames where nothing is cut,
		// so cuts stay at least timeBetweenCuts apart.
		if (autorandom && currTime > timeBetweenCuts && totalUncutWires.Length != 0) 
		{
			currTime = 0.0f;
			int toRemove = Random.Range(0, totalUncutWires.Length);
			GameObject curWire = totalUncutWires[toRemove];
			// Setting automated together with Cut makes Wire.Update call CutWire on its next
			// frame, which raises the cut event.
			curWire.GetComponent<Wire> ().automated = true;
			curWire.GetComponent<Wire> ().Cut = true;

			List<GameObject> temp = new List<GameObject>(totalUncutWires);
			temp.RemoveAt(toRemove);

			totalUncutWires = temp.ToArray();
		} else if (autosolve && currTime > timeBetweenCuts && totalUncutWires.Length != 0) 
		{
			currTime = 0.0f;
			// Index 0 follows the Bomb's Wires order, which BombLogic checks cuts against.
			GameObject curWire = totalUncutWires[0];
			curWire.GetComponent<Wire> ().automated = true;
			curWire.GetComponent<Wire> ().Cut = true;
			
			List<GameObject> temp = new List<GameObject>(totalUncutWires);
			temp.RemoveAt(0);
			
			totalUncutWires = temp.ToArray();
		}
		else {
			currTime += Time.deltaTime;
		}
	}
}
