/*
 * Spins the object about z by speed degrees each frame, reversed when _clockWise is set.
 */
using UnityEngine;

public class CubeScript : MonoBehaviour {

	public float speed;
	int angle;
	public bool _clockWise;


	void Start () {
		if (_clockWise) {
			speed = -speed;
		}
	}
	
	void Update () {
		angle++;
		transform.localRotation = Quaternion.Euler (Vector3.forward * angle * speed); 
	}
}
