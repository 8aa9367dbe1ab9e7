using UnityEngine;

public class MoveRotateScale : MonoBehaviour {

	public bool move;

	// Moved, rotated and scaled by these amounts over time seconds once move is set.
	public Vector3 moveBy;
	public Vector3 rotateBy;
	public Vector3 scaleBy;
	public float time = 1f;

	private float left;

	void Start () {
		left = time;
	}

	void Update () {
		if (move && left > 0) {
			float step = System.Math.Min(Time.deltaTime, left) / time;
			left -= Time.deltaTime;
			transform.position += moveBy * step;
			transform.Rotate(rotateBy * step);
			transform.localScale += scaleBy * step;
		}
	}
}
