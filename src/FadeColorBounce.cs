/*
 * Pulses the sprite's color and uniform scale each frame while colorBounce is set.
 */
using UnityEngine;

public class FadeColorBounce : MonoBehaviour {

	public bool colorBounce;

	public float duration = 1.0f;
	public Color colorStart = Color.white;
	public Color colorEnd = Color.black;

	SpriteRenderer sr;

	public float mx = 12f;
	public Vector3 vb;
	
	
	void Awake () {
		sr = GetComponent<SpriteRenderer> (); 
	}
	
	
	void Update () {
		if (colorBounce) {
			float t= Mathf.PingPong (Time.time, duration) / duration;
			sr.color = Color.Lerp (colorStart, colorEnd, t);
			//for scale up down
			t = t * 5;
			vb = new Vector3(t + mx,t + mx,t + mx);
			
			transform.localScale = vb;
		}
	}
	
	
	
}
