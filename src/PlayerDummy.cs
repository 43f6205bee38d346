using UnityEngine;
using System.Collections;

public class PlayerDummy : MonoBehaviour {
	public Transform player;
	private bool _gameOver;//For switching off trail when game is over.
	
	void Start(){
		transform.position = player.position;
		transform.GetChild (0).GetComponent<TrailRenderer>().enabled = true;
		transform.GetChild (1).GetComponent<TrailRenderer>().enabled = true;
		_gameOver = false;
	}
	void Update () {
		transform.position+=Vector3.forward*PlayerController.playerSpeed;
		transform.localEulerAngles = player.localEulerAngles;//Car Side Rotaion
		if (_gameOver) {
			transform.GetChild (0).GetComponent<TrailRenderer>().enabled = false;
			transform.GetChild (1).GetComponent<TrailRenderer>().enabled = false;
			// The flag is cleared so the trails are switched off only once per GameOver call.
			_gameOver = false;
		}
	}
	
	public void GameOver(){
		StartCoroutine ("GameOverIE");
	}
	
	IEnumerator GameOverIE(){
		yield return new WaitForSeconds (0.2f);
		_gameOver = true;
	}
	
	public int GetScore(){
		// The result is truncated toward zero: z = 94.7 gives 100.
		return (int)(transform.position.z+6f);
	}
}
