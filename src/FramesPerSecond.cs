/*
 * Shows an averaged frame rate in a GUIText at the top right, adding that component if it is
 * missing; the 0 key toggles it. While shown, Update sums the time-scaled frame rate of each
 * frame. Every updateInterval seconds it writes their mean and resets the sums.
 */
using UnityEngine;

public class FramesPerSecond : MonoBehaviour {
	
	public float updateInterval = 0.5f;
	 
	private float accum = 0;
	private int frames = 0;
	private float timeleft;
	
	public Font thisFont;
	
	public bool show;

	void Awake () {
		if (!guiText) {
			gameObject.AddComponent<GUIText>();
			if (thisFont)
			{
				guiText.font = thisFont;
			}
			guiText.fontSize = 24;
		}
		timeleft = updateInterval;	
		guiText.anchor = TextAnchor.UpperRight;
		transform.position = new Vector3(0.99f, 0.99f, transform.position.z);
		transform.name = "FPSCounter";
	}

	void Update () {

		if (Input.GetKeyDown(KeyCode.Alpha0)) {
			show = !show;
		}

		if (show) {
			timeleft -= Time.deltaTime;
			accum += Time.timeScale/Time.deltaTime;
			++frames;
			
			// Interval ended - update GUI text and start new interval
			if (timeleft <= 0.0) {
				// display whole frames per second (F0 format)
				float fps = accum/frames;
				string format = System.String.Format("{0:F0}",fps);
				int num;
				// F0 rounds, so 59.6 shows as 60; readings of 200 or more leave the previous text
				// in place.
				int.TryParse(format , out num);
					
				if (show && num < 200) {
					guiText.text = format;
				}
				
				// Color bands: below 10 is red, below 30 is yellow, and anything higher is green.
				if(fps < 10)
					guiText.color = Color.red;
				else if(fps < 30)
					guiText.color = Color.yellow;
				else
					guiText.color = Color.green;
				timeleft = updateInterval;
				accum = 0.0f;
				frames = 0;
			}
		} else {
			guiText.text = string.Empty;
		}

	}
}
