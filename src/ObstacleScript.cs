/*
 * Drives one pooled obstacle or stone as it scrolls toward the camera. Every frame it slides back
 * by the player's speed and, when the pool asks, eases through a turn about z. A player hit on an
 * "obstacle_obj" swaps its two intact children for two sets of loose pieces pushed forward, while
 * a hit on an "obstacle_stone" ends the game. Either way, Reposition freezes the object and
 * deactivates it about 3 s later, and OnEnable resets it each time the pool reactivates it.
 */
using UnityEngine;
using System.Collections;

public class ObstacleScript : MonoBehaviour {
	private int childCount;// {Plane & Box}
	private Vector3 offset;
	private Vector3 offset2;
	private Vector3 angle1, angle2;
	private bool _rotate;
	private float rotateWaitTime;//For rotating an object after some time.
	private Vector3 ang = Vector3.zero;
	private PlayerController playerController;

	void Start () {
		if (tag.Equals ("obstacle_obj")) {
			// The piece count is read from child 2 and used for child 3 as well, so both piece
			// sets need the same number of children.
			childCount = transform.GetChild (2).childCount;
		}
		playerController = GameObject.Find ("player").GetComponent<PlayerController> ();
	}

	void Update() {
		if (_rotate) {
			// Each frame covers 4% of the remaining gap, so a 30° turn moves 1.2° on the first
			// frame and slows as it closes.
			angle1 = Vector3.Lerp(angle1, angle2, 0.04f);
			transform.localEulerAngles = angle1;
		}
		// Moves by playerSpeed per frame, not per second.
		transform.position+=Vector3.back*PlayerController.playerSpeed;
		// Untouched, it goes back to the pool once well behind the camera; a hit one has its
		// collider off and waits for Reposition.
		if (GetComponent<Collider>().enabled && transform.position.z < Camera.main.transform.position.z - 10) {
			gameObject.SetActive (false);
		}
	}
	void OnTriggerEnter(Collider col){
		// If an Object(Car-like in actual game) with tag "obstacle_obj" collides with player it will change into interactive gameObject.
		if (tag.Equals ("obstacle_obj") && col.tag.Equals ("Player")) {
			playerController.ObstacleCollisionSound();
			transform.GetChild(0).gameObject.SetActive(false);
			transform.GetChild(1).gameObject.SetActive(false);
			
			transform.GetChild(2).gameObject.SetActive(true);
			transform.GetChild(3).gameObject.SetActive(true);
			for (int i = 0; i < childCount; i++) {
				transform.GetChild(2).transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
				transform.GetChild(3).transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
				
				transform.GetChild(2).transform.GetChild(i).GetComponent<Rigidbody>().AddForce(Vector3.forward * 10,ForceMode.Impulse);
				transform.GetChild(3).transform.GetChild(i).GetComponent<Rigidbody>().AddForce(Vector3.forward * 10,ForceMode.Impulse);
			}

			StartCoroutine ("Reposition");
			// Turning the collider off stops repeat triggers. It also keeps Update from
			// deactivating the object before Reposition has put the pieces back.
			GetComponent<Collider>().enabled = false;
		}

		if (tag.Equals ("obstacle_stone") && col.tag.Equals ("Player")) {
			playerController.StoneCollisonSound();
			GetComponent<Rigidbody>().isKinematic = false;
			StartCoroutine("Reposition");
			GetComponent<Collider>().enabled = true;

			// The player object itself is switched off before game over is signalled.
			col.gameObject.SetActive(false);
			playerController.Spark();
			playerController.GameOver();
			
		}
	}

	void OnEnable(){//Before OnTriggerEnter,OnEnable gets called.
		if (tag.Equals ("obstacle_obj")) {
			transform.GetChild(0).gameObject.SetActive(true);
			transform.GetChild(1).gameObject.SetActive(true);
			
			transform.GetChild(2).gameObject.SetActive(false);
			transform.GetChild(3).gameObject.SetActive(false);
		} else {
			// Stones return to kinematic, so they stay put until hit again.
			GetComponent<Rigidbody>().isKinematic = true;
		}
		gameObject.GetComponent<Collider>().enabled = true;
		_rotate = false;
		// angle1 and angle2 start equal at the current angle, so a reused object begins with no
		// pending turn.
		angle1 = transform.localEulerAngles;
		angle2 = angle1;
		
	}

	public void RotateObject(float waitTime,Vector3 angle){
		//Use to start the Rotating in RotateObj after the Time waitTime.
		rotateWaitTime = waitTime;
		ang = angle;
		StartCoroutine ("RotateObj");
	}
	
	IEnumerator Reposition(){
		// The pieces fly for 2 s, then are frozen and put back at their parents' origin. One
		// second later the object goes inactive, ready for OnEnable on reuse.
		yield return new WaitForSeconds (2f);
		if (!gameObject.activeSelf) {
			StopCoroutine ("Reposition");
		}
		if (tag.Equals ("obstacle_obj")) {
			transform.GetChild (2).gameObject.GetComponentInChildren<Rigidbody> ().isKinematic = true;
			transform.GetChild (3).gameObject.GetComponentInChildren<Rigidbody> ().isKinematic = true;
			for (int i = 0; i < childCount; i ++) {
				transform.GetChild(2).transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = true;
				transform.GetChild(3).transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = true;
				transform.GetChild(2).transform.GetChild(i).transform.localPosition = Vector3.zero;
				transform.GetChild(2).transform.GetChild(i).transform.localEulerAngles = Vector3.zero;
				transform.GetChild(3).transform.GetChild(i).transform.localPosition = Vector3.zero;
				transform.GetChild(3).transform.GetChild(i).transform.localEulerAngles = Vector3.zero;
			}
		}
		yield return new WaitForSeconds(1f);
		if (!gameObject.activeSelf) {
			StopCoroutine ("Reposition");
		}
		GetComponent<Collider>().enabled = true;
		gameObject.SetActive (false);
	}
	
	IEnumerator RotateObj(){
		yield return new WaitForSeconds (rotateWaitTime);
		// The turn starts from the angle the obstacle stands at.
		angle1 = transform.localEulerAngles;
		angle2 = transform.localEulerAngles + ang;
		_rotate = true;
	}
}
