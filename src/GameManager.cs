/*
 * Holds only empty Start and Update methods and does no work.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
}
