/*
 * Jitters the camera while shake is above 0, which counts down by decreaseFactor per second.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour {

		public GameObject cam;
		public float shake;
		public float shakeAngle;
		public float shakeAmount = 0.7f;
		public float decreaseFactor = 1.0f;

		// Use this for initialization
		void Start()
		{
								
		}
	
		// Update is called once per frame
		void Update () {
			if (shake > 0) {
				// Each frame's offset turns 0.7π (126 degrees) from the last, so successive nudges
				// point in scattered directions.
				shakeAngle = (shakeAngle + Mathf.PI * 0.7f) % (2 * Mathf.PI);
				cam.transform.rotation = cam.transform.rotation * Quaternion.Euler (Mathf.Cos (shakeAngle) * shakeAmount, Mathf.Sin (shakeAngle) * shakeAmount, 0);
			
				shake -= Time.deltaTime * decreaseFactor;
			}
			else {
				shake = 0.0f;
			}
	}
}
