/*
 * Cycles a word bubble: it shrinks toward ScaleMin for TimeInactive seconds, then jumps to a
 * random x in xMin to xMax with a random sprite and grows toward ScaleMax for TimeActive seconds.
 */
using UnityEngine;

public class WordBubble : MonoBehaviour {
		public Sprite[] SpriteList;
		private int RandInt;
		public float ScaleMin, ScaleMax, Speed;
		private bool Growing;

		public float xMin, xMax;
		private float xRand;

		public float TimeActive, TimeInactive;
		private float Counter;

		// Use this for initialization
		void Start () {
				Counter = TimeInactive;
				Growing = false;
		}
	
		// Update is called once per frame
		void Update () {
			Counter -= Time.deltaTime;

				if (!Growing) {
						// Only x is checked; all three axes change together.
						if (gameObject.transform.localScale.x != ScaleMin){
								gameObject.transform.localScale -= new Vector3(Speed*Time.deltaTime,Speed*Time.deltaTime,Speed*Time.deltaTime);
						}

						if(gameObject.transform.localScale.x < ScaleMin){
								gameObject.transform.localScale = new Vector3(ScaleMin,ScaleMin,ScaleMin);
						}
				}
				
				if (Growing) {
						if (gameObject.transform.localScale.x != ScaleMax){
								gameObject.transform.localScale += new Vector3(Speed*Time.deltaTime,Speed*Time.deltaTime,Speed*Time.deltaTime);
						}
						
						if(gameObject.transform.localScale.x > ScaleMax){
								gameObject.transform.localScale = new Vector3(ScaleMax,ScaleMax,ScaleMax);
						}
				}

				// Counter is reset, not added to, so any overshoot below 0 is dropped; with
				// TimeInactive 2 the first bubble appears after about 2 seconds.
				if (Counter < 0) {
						if (!Growing) {
								xRand = Random.Range(xMin,xMax);
								gameObject.transform.position = new Vector3(xRand,gameObject.transform.position.y,gameObject.transform.position.z);
								// The int overload excludes the upper bound, giving an index from
								// 0 to Length-1; SpriteList must not be empty.
								RandInt = Random.Range(0,SpriteList.Length);
								gameObject.GetComponent<SpriteRenderer> ().sprite = SpriteList [RandInt];
								Growing = true;
								Counter = TimeActive;
						} else if (Growing) {
								Growing = false;
								Counter = TimeInactive;
						}
				}

		}
}
