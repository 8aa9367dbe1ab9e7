/*
 * Opens a gate when the player comes within dist, or when a sweep of its rigidbody in four
 * horizontal directions meets a qualifying object. Opening plays the audio, starts the
 * MoveRotateScale motion, disables the collider and removes this component, so it happens at most
 * once. The sweeps run every timerDuration seconds, and only while the player is under 50 units
 * away.
 */
using UnityEngine;

public class GateDoor : MonoBehaviour {

	private float timerDuration = 0.1f;
	private float m_timer;

	private float dist = 6;
	private MoveRotateScale mover;

	private Transform player;

	private float playerDistance;

	public GameObject conDoor = null;

	void Start () {
		// The gate is removed outright when its linked object exists and is active.
		if (conDoor != null && conDoor.activeSelf) {
			Destroy(this.gameObject);
		}

		mover = GetComponent<MoveRotateScale>();
		player = GameObject.Find ("_Player").transform;
	}

	void DistanceFromPlayer () {
		playerDistance = Vector3.Distance(this.transform.position, player.position);
		if (playerDistance < dist) {
			this.audio.Play();
			mover.move = true;
			this.collider.enabled = false;
			StopAllCoroutines();
			Destroy(this);
			enabled=false;
		}
	}

	void Update () {


		DistanceFromPlayer();

		if (m_timer <= 0)
		{
			if (playerDistance < 50)
			{

				RaycastHit hit;

				// The OR stops at the first sweep that hits, so hit holds that direction's
				// result.
				if (this.rigidbody.SweepTest(Vector3.right, out hit, dist) || this.rigidbody.SweepTest(Vector3.left, out hit, dist) || this.rigidbody.SweepTest(Vector3.back, out hit, dist) || this.rigidbody.SweepTest(Vector3.forward, out hit, dist) ) {

					if (hit.transform.gameObject.layer == 30) {
							this.audio.Play();
							mover.move = true;
							this.collider.enabled = false;
							StopAllCoroutines();
							Destroy(this);
							enabled=false;
					} else if (hit.transform.gameObject.layer == 25 && hit.transform.name == "_Body" && hit.distance < 2) {
							this.audio.Play();
							mover.move = true;
							this.collider.enabled = false;
							StopAllCoroutines();
							Destroy(this);
							enabled=false;
					}
				}
			}
			m_timer = timerDuration;
		}
		m_timer -= Time.deltaTime;
	}
}
