/*
 * Runs the endless obstacle stream and the timed difficulty phases. Pooled children are switched
 * on and placed ahead at a running angle about the z axis, and a chain of phase coroutines changes
 * that angle's step size, the camera, the gravity and the pool size every 30 seconds. NewObstacle
 * restarts itself each interval while the game runs and, from phase 4, also rolls for a stone
 * through NewStoneIE. randomNo and randomAngle are shared: GetNewObstacle and GetNewStone leave
 * their pick in randomNo for the placing code to read, and the angle the last obstacle got is
 * reused for the stone and the lighting.
 */
using UnityEngine;
using System.Collections;
using System;

public class ObstaclePool : MonoBehaviour {
	//Obstacle
	private int randomNo,randomAngle;
	private int phase; //For multiple areas/parts/levels inside the game.
	private int rotateAngle;
	/// <summary>
	/// Count of children, from index 0, that GetNewObstacle may draw. Phases 14 and 19 raise it to
	/// 13 and 15, which reaches into indices that GetNewStone also draws from.
	/// </summary>
	private int obstacleCount;
	private int stoneCount;
	private int newStone;
	
	public PlayerController playerController;
	public CameraController cameraController;
	public UILabel phaseUIL;
	public GameObject sparkPool,lighting;
	/// <summary>
	/// Seconds between spawn attempts. A rolled stone appears half of this after its roll, which is
	/// 0.6 s at the default.
	/// </summary>
	public float newObstacleInterwal = 1.2f;

	//Level
	private Vector3 initialGravity;
		
	public ParticleSystem spark;

	void Start ()	{
		// Every child starts inactive, so the pool lookups, which accept only inactive children,
		// have the whole pool to pick from.
		for(int i = 0;i < transform.childCount;i++){
			transform.GetChild(i).gameObject.SetActive(false);
		}

		// Both coroutines run here only up to their first wait, so the fields set below are in
		// place before either of them reads one.
		StartCoroutine ("Phase_1");
		StartCoroutine ("NewObstacle");
		obstacleCount = 10;
		randomNo = UnityEngine.Random.Range(0,obstacleCount);
		// The integer Range excludes 7, so the starting angle is a multiple of 30 from 0 to 180.
		randomAngle = UnityEngine.Random.Range(0,7)*30;
		
		// phase is already 1 while the label still reads Phase 0 for the 2 s before Phase_1
		// updates it.
		phase = 1;
		// Gravity is reset to straight down and saved. Later phases tilt it by rebuilding it from
		// initialGravity.y.
		Physics.gravity = new Vector3(0.0F, -9.81F, 0.0F);
		initialGravity = Physics.gravity;
		phaseUIL.text = "Phase 0";

	}

	
	/// <summary>
	/// Each call waits one interval, spawns at most one obstacle and then starts a fresh copy of
	/// itself, so the loop ends only once the player reports game over.
	/// </summary>
	IEnumerator NewObstacle(){//RandomlyThrows the obstacle
		yield return new WaitForSeconds (newObstacleInterwal);
		// Range(0,8) yields 0 to 7, so one interval in eight passes with no obstacle.
		if (UnityEngine.Random.Range (0, 8) != 5) {
			transform.GetChild (GetNewObstacle()).gameObject.SetActive (true);
			// The phase sets how far the angle may jump from the last obstacle. Phase 1 moves ±30
			// and phase 2 moves ±60. From phase 3 the step is one of -60, -30, 0, 30 or 60. For
			// example, in phase 2 starting from 90, a draw of 1 gives 90 + (-60 + 120) = 150.
			switch (phase) {
					case 1:
							randomAngle = randomAngle + (-30 + UnityEngine.Random.Range (0, 2) * 60);
							break;
					case 2:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 2) * 120);
							break;
					case 3:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							break;
					case 4:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							break;
					case 5:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							break;
					case 6:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							// In phases 6, 8 to 14, 19 and 21 to 23 the new obstacle is also told
							// to turn a further 30° about z after 0.2 s. randomNo is the child
							// just activated. The turn reads its angle only after the wait, so it
							// starts from the angle set below.
							transform.GetChild (randomNo).GetComponent<ObstacleScript> ().RotateObject (0.2f, new Vector3 (0, 0, 30f));
							break;
					case 7:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							break;
					case 8:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							transform.GetChild (randomNo).GetComponent<ObstacleScript> ().RotateObject (0.2f, new Vector3 (0, 0, 30f));
							break;
					case 9:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							transform.GetChild (randomNo).GetComponent<ObstacleScript> ().RotateObject (0.2f, new Vector3 (0, 0, 30f));
							break;
					case 10:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							transform.GetChild (randomNo).GetComponent<ObstacleScript> ().RotateObject (0.2f, new Vector3 (0, 0, 30f));
							break;
					case 11:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							transform.GetChild (randomNo).GetComponent<ObstacleScript> ().RotateObject (0.2f, new Vector3 (0, 0, 30f));
							break;
					case 12:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							transform.GetChild (randomNo).GetComponent<ObstacleScript> ().RotateObject (0.2f, new Vector3 (0, 0, 30f));
							break;
					case 13:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							transform.GetChild (randomNo).GetComponent<ObstacleScript> ().RotateObject (0.2f, new Vector3 (0, 0, 30f));
							break;
					case 14:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							transform.GetChild (randomNo).GetComponent<ObstacleScript> ().RotateObject (0.2f, new Vector3 (0, 0, 30f));
							break;
					case 15:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							break;
					case 16:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							break;
					case 17:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							break;
					case 18:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							break;
					case 19:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							transform.GetChild (randomNo).GetComponent<ObstacleScript> ().RotateObject (0.2f, new Vector3 (0, 0, 30f));
							break;
					case 20:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							break;
					case 21:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							transform.GetChild (randomNo).GetComponent<ObstacleScript> ().RotateObject (0.2f, new Vector3 (0, 0, 30f));
							break;
					case 22:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							transform.GetChild (randomNo).GetComponent<ObstacleScript> ().RotateObject (0.2f, new Vector3 (0, 0, 30f));
							break;
					case 23:
							randomAngle = randomAngle + (-60 + UnityEngine.Random.Range (0, 5) * 30);
							transform.GetChild (randomNo).GetComponent<ObstacleScript> ().RotateObject (0.2f, new Vector3 (0, 0, 30f));
							break;
					default:
							randomAngle = 0;
							break;
						

			}
			// Each new obstacle starts at z = 30 and is turned about z by the running angle.
			// ObstacleScript then moves it toward the camera every frame.
			transform.GetChild (randomNo).transform.position = new Vector3(0,0,30);
			transform.GetChild (randomNo).transform.localEulerAngles = new Vector3 (0, 0, randomAngle);
		} 

		// Without this check the self-restart would keep spawning after game over. From phase 4 a
		// stone is rolled on every tick, including ticks where no obstacle spawned.
		if (playerController.IsGameOver() == false) {
			StartCoroutine ("NewObstacle");
			if(phase > 3){
				StartCoroutine("NewStoneIE");
			}
		}
	}

	//Route-Building Functions
	public int GetNewObstacle(){
		// Keeps the previous index if it is still in range and inactive. Otherwise it redraws from
		// 0 to obstacleCount - 1 until an inactive child turns up, and if every candidate is
		// active it never returns. For example, an index of 12 left by GetNewStone fails the range
		// test while obstacleCount is 10 and forces a redraw.
		while (true) {
			if(randomNo < obstacleCount && transform.GetChild(randomNo).gameObject.activeInHierarchy == false){
				break;
			}
			randomNo = UnityEngine.Random.Range(0,obstacleCount);
		}
		return randomNo;
	}
	/// <summary>
	/// Stones are children 10 to 18. The loop keeps the current randomNo only if it is a free
	/// stone, and it spins forever if every stone is active.
	/// </summary>
	public int GetNewStone(){
		while (true) {
			if(randomNo >= 10 && transform.GetChild(randomNo).gameObject.activeInHierarchy == false){
				break;
			}
			randomNo = UnityEngine.Random.Range(10,19);
		}
		return randomNo;
	}
	
	IEnumerator NewStoneIE(){
		// A zero wait defers the roll to the next frame.
		yield return new WaitForSeconds (0f);
		newStone = UnityEngine.Random.Range (0, 16);
		// Three of the sixteen values pass, so about 3/16 of ticks from phase 4 bring a stone.
		if (newStone == 2 || newStone == 7 || newStone == 13) {
			// The lighting gets the angle as it stands at the roll. It fires 2 s later, after the
			// stone has already appeared.
			StartCoroutine(LightingIE(randomAngle));
			yield return new WaitForSeconds (newObstacleInterwal/2);
			// GetNewStone leaves its pick in randomNo, which the next two lines read. The stone
			// starts at z = 50, further out than obstacles at 30, at the same running angle.
			transform.GetChild(GetNewStone()).gameObject.SetActive(true);
			transform.GetChild (randomNo).transform.position = new Vector3 (0, 0, 50);
			transform.GetChild (randomNo).transform.localEulerAngles = new Vector3 (0, 0, randomAngle);
		}
	}
	
	/// <summary>
	/// Zeroes the lighting rotation before parenting, so the new spark keeps its world spawn pose
	/// at z = 8. It then turns the lighting, and the spark with it, to the given angle about z.
	/// </summary>
	IEnumerator LightingIE(int angle) {
		yield return new WaitForSeconds (2f);
		lighting.transform.localEulerAngles = Vector3.zero;
		GameObject go = Instantiate(sparkPool,new Vector3(0,0,8),Quaternion.Euler (new Vector3(-90,0,0))) as GameObject;
		go.transform.parent = lighting.transform;
		lighting.transform.localEulerAngles = new Vector3(0,0,angle);
	}
	
	/// <summary>
	/// The phase coroutines form a chain. Each one sets phase and the label, applies its own
	/// changes, waits 30 s and then starts the next by name. Phase_1 alone waits 2 s first, so
	/// Phase_2 begins 32 s after Start.
	/// </summary>
	IEnumerator Phase_1(){
		yield return new WaitForSeconds (2f);
		phase = 1;
		phaseUIL.text = "Phase "+phase;
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_2");
	}
	
	IEnumerator Phase_2(){
		phase = 2;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_3");
	}
	
	IEnumerator Phase_3(){
		phase = 3;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_4");
	}
	
	IEnumerator Phase_4(){
		phase = 4;
		phaseUIL.text = "Phase " + phase;
		cameraController.SetCamRotation (new Vector3(0,0,-30));
		rotateAngle = 30;
		// Gravity keeps its magnitude and is turned by rotateAngle in the x–y plane. With y =
		// -9.81 and 30° it becomes about (-4.905, -8.496, 0). Each phase that sets rotateAngle
		// rolls the camera by its negative.
		Physics.gravity = new Vector3(initialGravity.y*Mathf.Sin(rotateAngle*Mathf.PI/180), initialGravity.y*Mathf.Cos(rotateAngle*Mathf.PI/180),0.0F);
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_5");
	}
	
	IEnumerator Phase_5(){
		phase = 5;
		phaseUIL.text = "Phase " + phase;
		cameraController.SetCamRotation (new Vector3(0,0,0));
		rotateAngle = 0;
		Physics.gravity = new Vector3(initialGravity.y*Mathf.Sin(rotateAngle*Mathf.PI/180), initialGravity.y*Mathf.Cos(rotateAngle*Mathf.PI/180),0.0F);
		// Camera position and rotation persist until a later phase sets them again, and a phase
		// with no gravity line keeps the last gravity.
		cameraController.SetCamPosition (new Vector3(0.5f,0.8f,0));
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_6");
	}

	IEnumerator Phase_6(){
		phase = 6;
		phaseUIL.text = "Phase " + phase;
		cameraController.SetCamPosition (new Vector3(0.5f,0.8f,0));
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_7");
	}

	IEnumerator Phase_7(){//For using different gravities and different angles of the playing field.
		phase = 7;
		phaseUIL.text = "Phase " + phase;
		cameraController.SetCamRotation (new Vector3(0,0,-30));
		rotateAngle = 30;
		Physics.gravity = new Vector3(initialGravity.y*Mathf.Sin(rotateAngle*Mathf.PI/180), initialGravity.y*Mathf.Cos(rotateAngle*Mathf.PI/180),0.0F);
		cameraController.SetCamPosition (new Vector3(-0.4f,0.6f,0));
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_8");
	}
	
	IEnumerator Phase_8(){
		phase = 8;
		phaseUIL.text = "Phase " + phase;
		cameraController.SetCamRotation (new Vector3(0,0,-60));
		rotateAngle = 60;
		Physics.gravity = new Vector3(initialGravity.y*Mathf.Sin(rotateAngle*Mathf.PI/180), initialGravity.y*Mathf.Cos(rotateAngle*Mathf.PI/180),0.0F);
		cameraController.SetCamPosition (new Vector3(-0.4f,0.6f,0));
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_9");
	}
	
	IEnumerator Phase_9(){
		phase = 9;
		phaseUIL.text = "Phase " + phase;
		cameraController.SetCamRotation (new Vector3(0,0,30));
		rotateAngle = -30;
		Physics.gravity = new Vector3(initialGravity.y*Mathf.Sin(rotateAngle*Mathf.PI/180), initialGravity.y*Mathf.Cos(rotateAngle*Mathf.PI/180),0.0F);
		cameraController.SetCamPosition (new Vector3(0,0,0));
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_10");
	}
	
	IEnumerator Phase_10(){
		phase = 10;
		phaseUIL.text = "Phase " + phase;
		cameraController.SetCamRotation (new Vector3(0,0,60));
		rotateAngle = -60;
		Physics.gravity = new Vector3(initialGravity.y*Mathf.Sin(rotateAngle*Mathf.PI/180), initialGravity.y*Mathf.Cos(rotateAngle*Mathf.PI/180),0.0F);
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_11");
	}
	
	IEnumerator Phase_11(){
		phase = 11;
		phaseUIL.text = "Phase " + phase;
		cameraController.SetCamRotation (new Vector3(0,0,90));
		// At -90° gravity becomes about (9.81, 0, 0), fully sideways.
		rotateAngle = -90;
		Physics.gravity = new Vector3(initialGravity.y*Mathf.Sin(rotateAngle*Mathf.PI/180), initialGravity.y*Mathf.Cos(rotateAngle*Mathf.PI/180),0.0F);
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_12");
	}
	
	IEnumerator Phase_12(){
		phase = 12;
		phaseUIL.text = "Phase " + phase;
		cameraController.SetCamRotation (new Vector3(0,0,120));
		// Past 90° the y part turns positive: -120° gives about (8.50, 4.91, 0).
		rotateAngle = -120;
		Physics.gravity = new Vector3(initialGravity.y*Mathf.Sin(rotateAngle*Mathf.PI/180), initialGravity.y*Mathf.Cos(rotateAngle*Mathf.PI/180),0.0F);
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_13");
	}
	
	IEnumerator Phase_13(){
		phase = 13;
		phaseUIL.text = "Phase " + phase;
		cameraController.SetCamRotation (new Vector3(0,0,150));
		rotateAngle = -150;
		Physics.gravity = new Vector3(initialGravity.y*Mathf.Sin(rotateAngle*Mathf.PI/180), initialGravity.y*Mathf.Cos(rotateAngle*Mathf.PI/180),0.0F);
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_14");
	}
	
	IEnumerator Phase_14(){
		phase = 14;
		// From here GetNewObstacle draws from 13 children instead of 10.
		obstacleCount = 13;
		phaseUIL.text = "Phase " + phase;
		cameraController.SetCamRotation (new Vector3(0,0,0));
		rotateAngle = 0;
		Physics.gravity = new Vector3(initialGravity.y*Mathf.Sin(rotateAngle*Mathf.PI/180), initialGravity.y*Mathf.Cos(rotateAngle*Mathf.PI/180),0.0F);
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_15");
	}
	
	IEnumerator Phase_15(){
		phase = 15;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_16");
	}
	
	IEnumerator Phase_16(){
		phase = 16;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_17");
	}
	
	IEnumerator Phase_17(){
		phase = 17;
		phaseUIL.text = "Phase " + phase;
		cameraController.SetCamRotation (new Vector3(0,0,-30));
		rotateAngle = 30;
		Physics.gravity = new Vector3(initialGravity.y*Mathf.Sin(rotateAngle*Mathf.PI/180), initialGravity.y*Mathf.Cos(rotateAngle*Mathf.PI/180),0.0F);
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_18");
	}
	
	IEnumerator Phase_18(){
		phase = 18;
		phaseUIL.text = "Phase " + phase;
		cameraController.SetCamRotation (new Vector3(0,0,0));
		rotateAngle = 0;
		Physics.gravity = new Vector3(initialGravity.y*Mathf.Sin(rotateAngle*Mathf.PI/180), initialGravity.y*Mathf.Cos(rotateAngle*Mathf.PI/180),0.0F);
		cameraController.SetCamPosition (new Vector3(0.5f,0.8f,0));
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_19");
	}
	
	IEnumerator Phase_19(){
		phase = 19;
		// The pool for GetNewObstacle grows to 15 children.
		obstacleCount = 15;
		phaseUIL.text = "Phase " + phase;
		cameraController.SetCamPosition (new Vector3(0,0,0));
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_20");
	}
	
	IEnumerator Phase_20(){
		phase = 20;
		phaseUIL.text = "Phase " + phase;
		cameraController.SetCamRotation (new Vector3(0,0,-30));
		rotateAngle = 30;
		Physics.gravity = new Vector3(initialGravity.y*Mathf.Sin(rotateAngle*Mathf.PI/180), initialGravity.y*Mathf.Cos(rotateAngle*Mathf.PI/180),0.0F);
		cameraController.SetCamPosition (new Vector3(-0.4f,0.6f,0));
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_21");
	}
	
	IEnumerator Phase_21(){
		phase = 21;
		phaseUIL.text = "Phase " + phase;
		cameraController.SetCamRotation (new Vector3(0,0,-60));
		rotateAngle = 60;
		Physics.gravity = new Vector3(initialGravity.y*Mathf.Sin(rotateAngle*Mathf.PI/180), initialGravity.y*Mathf.Cos(rotateAngle*Mathf.PI/180),0.0F);
		cameraController.SetCamPosition (new Vector3(-0.4f,0.6f,0));
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_22");
	}
	
	IEnumerator Phase_22(){
		phase = 22;
		phaseUIL.text = "Phase " + phase;
		cameraController.SetCamRotation (new Vector3(0,0,30));
		rotateAngle = -30;
		Physics.gravity = new Vector3(initialGravity.y*Mathf.Sin(rotateAngle*Mathf.PI/180), initialGravity.y*Mathf.Cos(rotateAngle*Mathf.PI/180),0.0F);
		cameraController.SetCamPosition (new Vector3(0,0,0));
		yield return new WaitForSeconds(30f);
		StartCoroutine ("Phase_23");
	}
	
	IEnumerator Phase_23(){
		phase = 23;
		phaseUIL.text = "Phase " + phase;
		cameraController.SetCamRotation (new Vector3(0,0,0));
		rotateAngle = 0;
		Physics.gravity = new Vector3(initialGravity.y*Mathf.Sin(rotateAngle*Mathf.PI/180), initialGravity.y*Mathf.Cos(rotateAngle*Mathf.PI/180),0.0F);
		cameraController.SetCamPosition (new Vector3(0,0,0));
		yield return new WaitForSeconds(30f);
		// Phase 23 restarts itself instead of moving on, so the game stays in phase 23 and
		// reapplies the same settings every 30 s.
		StartCoroutine ("Phase_23");
	}


}
