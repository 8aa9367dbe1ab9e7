/*
 * Holds a floor number on a scene object and has no behaviour.
 */
using UnityEngine;

public class PlayerClass : MonoBehaviour {

	public int currentFloor;

}
