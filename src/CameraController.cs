/*
 * Follows the target at an offset, easing toward requested offsets and rotations; GameOver stops
 * the easing but not the following.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	Vector3 offset,offset2, angle1, angle2;
	public GameObject target;
	bool _gameOver;
	ParticleSystem ps;


	void Start () {
		offset = transform.position-target.transform.position;
		offset2 = offset;
		angle1 = Vector3.zero;
		angle2 = Vector3.zero;
		ps = transform.GetChild (1).GetComponent<ParticleSystem> ();
		// The negative start speed grows with the shared player speed: at 0.4 it is -5.
		ps.startSpeed = -(PlayerController.playerSpeed * 10 + 1);
		if (PlayerPrefs.GetInt ("scene") == 2) {
			transform.GetChild (1).gameObject.SetActive (false);
			transform.GetChild (2).gameObject.SetActive (false);
		} else {
			transform.GetChild(1).gameObject.SetActive(false);
			transform.GetChild(2).gameObject.SetActive(false);
		}
	}

	void Update () {
		if (!_gameOver) {
			// Each frame closes 5% of the rotation gap and 8% of the offset gap, so changes ease
			// in.
			angle1 = Vector3.Lerp (angle1, angle2, .05f);
			offset = Vector3.Lerp (offset, offset2, 0.08f);
		}
		transform.position = target.transform.position + offset;
		transform.localEulerAngles = angle1;
	}

	public void SetCamPosition(Vector3 pos){
		// Keeps the current z offset; only x and y are retargeted.
		offset2 = new Vector3 (pos.x, pos.y, offset.z);
	}

	public void SetCamRotation(Vector3 ang){
		angle2 = ang;
	}

	public void GameOver(){
		_gameOver = true;
	}
}
