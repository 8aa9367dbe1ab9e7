/*
 * Spawns enemies around this object when the scene starts, taking prefabs from the list entry for
 * the player's current floor. That floor is clamped to 0..maxFloors and then used as the list
 * index.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {
	
	public float maxCount;
	public float minCount;

	public System.Collections.Generic.List<FloorEnemies> enemies = new System.Collections.Generic.List<FloorEnemies>();

	PlayerClass player;

	public bool items;

	public float roomSize = 20f;

	public int maxFloors = 6;

	void Start () {
		player = GameObject.Find ("_Game").GetComponent<PlayerClass>();

		if (player.currentFloor > 1 && !items) {
			minCount += 1;
			maxCount += 1;
		}

		// This draws a float, so the loop count rounds up: minCount 2 and maxCount 4 might give
		// 2.7, which spawns three enemies.
		maxCount = Random.Range(minCount,maxCount);

		player.currentFloor = Mathf.Clamp(player.currentFloor, 0, maxFloors);

		for (int i = 0;i < maxCount; i++) {
			Vector3 place = Random.insideUnitSphere * roomSize + transform.position;
			int index = Random.Range (0,enemies[player.currentFloor].enemy.Length);
			// Keep the prefab's own height, so only x and z come from the random sphere point.
			place.y = enemies[player.currentFloor].enemy[index].transform.position.y;
			GameObject spawned = (GameObject)Instantiate(enemies[player.currentFloor].enemy[index], place, enemies[player.currentFloor].enemy[index].transform.rotation);
			spawned.SetActive(true);
		}

	}

	[System.Serializable]
	public class FloorEnemies{
		public GameObject[] enemy;
	}

}
