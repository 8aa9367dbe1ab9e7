/*
 * Fades a full-screen texture in or out when the scene starts, then removes the object. A
 * coroutine moves the shared alpha toColor by speed per second: Close raises it past 1, and Open
 * starts at 1, waits delayTime, then lowers it below 0. Update watches that value to destroy the
 * object, and OnGUI draws with it.
 */
using UnityEngine;
using System.Collections;

public class EyeCloseOpen : MonoBehaviour {

	public Texture2D face;
	private float toColor;

	public bool open;
	public float delayTime;

	public bool stop = true;

	public float speed = 1f;
	 
	// Use this for initialization
	void Start () {
		if (open) {
			StartCoroutine("Open");
		} else {
			StartCoroutine("Close");
		}
	}
	
	IEnumerator Close () {
		while (true) {
			toColor += speed * Time.deltaTime;

			yield return null;

			if (toColor > 1f) {
				break;
			}
		}

	}

	IEnumerator Open () {
		toColor = 1f;
		yield return new WaitForSeconds(delayTime);

		while (true) {
			toColor -=speed * Time.deltaTime;

			yield return null;
			
			if (toColor < 0f) {
				break;
			}
		}
		
	}

	// Update is called once per frame
	void Update () {

		if (toColor > 1 && stop) {
			Object.Destroy (gameObject);
		}

		if (toColor < 0) {
			Object.Destroy (gameObject,0.5f);
		}

	}
	
	void OnGUI () {
		// Nothing is drawn while the game is paused or time is scaled.
		if (Time.timeScale == 1f) {
			GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, toColor);
			
			GUI.depth = -1000;
		

			GUI.DrawTexture (new Rect (0, 0, Screen.width + 1, Screen.height), face);
		}
		
	}
}
