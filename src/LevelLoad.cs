/*
 * Level2Load loads the scene named in LevelName through Application.LoadLevel.
 */
using UnityEngine;

public class LevelLoad : MonoBehaviour {

	public string LevelName;

	void Start () {
	
	}

	void Update () {
	
	}

	public void Level2Load(){
		Application.LoadLevel(LevelName);
	}
}
