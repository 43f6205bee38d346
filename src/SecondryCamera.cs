/*
 * Keeps this camera at its starting z offset from target while copying the main camera's x, y and
 * rotation.
 */
using UnityEngine;

public class SecondryCamera : MonoBehaviour {

	public Transform target;
	public Transform mainCamera;
	private Vector3 offset;

	void Start () {
		offset = transform.position - target.position;
	}

	void Update () {
		transform.position = target.position + offset;
		transform.position = new Vector3 (mainCamera.position.x, mainCamera.position.y, transform.position.z) ;
		transform.localEulerAngles = mainCamera.localEulerAngles;
	}
}
