/*
 * Steers the player by 30-degree turns about z from arrow keys, clicks or taps, easing the shown
 * angle toward the target each frame. The static playerSpeed, read by other scripts, is set by
 * scene, rises every minute and decays to zero after GameOver, which also notifies the UI, camera
 * and dummy.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour {

	public float speed;
	Vector3 playerAngle,previousAngle, currentAngle;
	public static float playerSpeed = .4f;
	bool _gameOver, _sound;
	public UIManager uIManager;
	public PlayerDummy playerDummy;
	Vector3 mousePos;
	public Camera secondryCamera,inputCamera;
	Transform ch1,ch2 ;
	AudioSource audioSource;
	public AudioClip[] clips;
	AudioClip obstaclebreak,stoneCollision;

	void Start () { 
		playerAngle = Vector3.zero;
		ch1 = transform.GetChild (3).transform;
		ch2 = transform.GetChild (4).transform;
		playerSpeed = Application.loadedLevelName == "home_page" ? .01f : .4f;
		audioSource = GetComponent<AudioSource> ();
		obstaclebreak = clips [0];
		stoneCollision = clips [1];
		_sound = false;
		// GetInt returns 0 for a missing key, so sound is on unless the stored value is nonzero.
		if (PlayerPrefs.GetInt ("sound") == 0) {
			_sound = true;
		} else {
			_sound = false;
		}
		StartCoroutine ("SpeedIE");
	}

	void Update () {
		if (_gameOver) {
			if(playerSpeed > .0005f){
				// Dividing by 1.06 per frame takes 0.4 below 0.0005 in about 115 frames, after
				// which it is set to 0.
				playerSpeed/=1.06f;
			}else{
				playerSpeed = 0;
			}
		}

		if (Input.GetKeyDown (KeyCode.LeftArrow) && !_gameOver) {
			playerAngle += Vector3.forward*30 ;
		}

		if (Input.GetKeyDown (KeyCode.RightArrow) && !_gameOver) {
			playerAngle += Vector3.back*30 ;
		}

		// A touch also comes as a click of button 0; the touch loop below takes it.
		if (Input.GetMouseButtonDown (0) && Input.touchCount == 0) {
			GetInput (Input.mousePosition);
		}

		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch (i);
			switch(touch.phase){
			case TouchPhase.Began:
				GetInput(new Vector3(touch.position.x, touch.position.y,0));
				break;
			}
		}
		// Halves the remaining gap each frame, so a 30-degree turn is within about 1 degree after
		// five frames.
		previousAngle = Vector3.Lerp (previousAngle, playerAngle, .5f);
		transform.localEulerAngles = previousAngle;
		ch1.localEulerAngles = new Vector3 (-90, 0, -Time.time * 80);
		ch2.localEulerAngles = new Vector3 (-90, 0, Time.time * 80);
	}

	public void GetInput(Vector3 mouseP){
		Vector2 mouPos;
		if (!_gameOver) {
			// Converts at depth 10 through the input camera; the Vector2 drops z, and the sign of
			// x picks the turn direction.
			mouPos = inputCamera.ScreenToWorldPoint (new Vector3 (mouseP.x, mouseP.y, 10));
			// Easing from the old target finishes any turn still in progress before the new one.
			previousAngle = playerAngle;
			if (mouPos.x > 0) {
				playerAngle += Vector3.back*30 ;
			} else {
				playerAngle += Vector3.forward*30;
			}
		}	
	}

	public void GameOver(){
		_gameOver = true;
		StartCoroutine ("GameOverIE");
		uIManager.GameOver ();
		Camera.main.GetComponent<CameraController> ().GameOver ();
		playerDummy.GameOver ();
	}

	public bool IsGameOver(){
		return _gameOver;
	}

	public void Spark(){
		transform.GetChild (5).gameObject.SetActive (true);
		transform.GetChild (6).gameObject.SetActive (true);
	}

	IEnumerator GameOverIE(){
		yield return new WaitForSeconds (0.2f);
		transform.GetChild (3).GetComponent<TrailRenderer> ().enabled = false;
		transform.GetChild (4).GetComponent<TrailRenderer> ().enabled = false;
	}

	public void ObstacleCollisionSound(){
		if (_sound) {
			audioSource.PlayOneShot (obstaclebreak);
		}
	}

	public void StoneCollisonSound(){
		if (_sound) {
			audioSource.PlayOneShot (stoneCollision);	
		}
	}

	IEnumerator SpeedIE(){
		// Restarts itself, so speed rises by 0.02 every 60 seconds while the coroutine keeps
		// running.
		yield return new WaitForSeconds (60);
		playerSpeed += .02f;
		StartCoroutine ("SpeedIE");
	}
}
