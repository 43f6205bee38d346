using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

/// <summary>
/// Serves both the home page and the play scene, and _playScene, set in Awake from the loaded scene
/// name, decides which parts run.
/// </summary>
public class UIManager : MonoBehaviour {

	public int PID;
	public int CID;

	public GameObject game_over;
	public GameObject yourScore;
	public GameObject yourScoreData;
	public GameObject maxScoreOb;


	public GameObject sound_on;
	public GameObject sound_off;

	public GameObject exit;

	public GameObject menu; // Is used for info panel, exit panel also
	public GameObject exit_button;

	public GameObject info; //Info Tap;
	public GameObject help; //Help Tap;


	#region PLAY GAME

	private int maxScore;
	private int scene; // The screen or ground we are playing
	private int sound; 
	private int alpha;
	private int score;

	public UILabel scoreUIL;

	public UISprite[] sprites;
	public AudioSource audioSource;
	public AudioListener audioListener;


	// Is helpfull just in AutoFading
	private AutoFade autoFade;

	//Scenes were all 3
	public Material[] skyBoxes;
	
	//Ambient Light List All Were in Light Color
	public Color[] ambientColors;

	// Fog COlor Related
	public Color[] fogColors;
	
	private Skybox skyBox;

	private bool _playScene; // Off on the home page, the scene where the info, play, setting apper by default
	#endregion
	
	#region PLAY SCENE

	// Get the score from PlayerDummy
	private PlayerDummy playerDummy;
	public PlayerController playerController;

	// It sprite preview to choose from
	public UISprite sceneSprite; 
	#endregion
	#region MOTION VECTORS


	//
	// Motions vectors used for movement of panels
	//
	private Vector3 v = Vector3.zero;
	private Vector3 v0 = Vector3.zero;
	private Vector3 v1 = Vector3.zero;
	private Vector3 otherPos = new Vector3(0, 0, 0);

	private Vector3 help_0_pos;
	private Vector3 help_1_pos;
	
	#endregion

	// URLS useful for clicking on kongregate and other advertisments 
	private string rateItURL;
	private string moreGameURL;




	//------------------------
	//
	// METHODS
	//
	//------------------------ 

	// 
	void Start ()  {
		audioListener.enabled = true;
		moreGameURL = "http://www.kongregate.com/games/examplestudio/";
		rateItURL = "http://www.kongregate.com/games/examplestudio/";

		// A missing key reads as 0, so help runs on first launch only, and storing 5 marks it as
		// seen.
		if (PlayerPrefs.GetInt("firstTime") != 5){
			HelpTap();
			PlayerPrefs.SetInt("firstTime", 5);
		}
	}

	//---------------------------
	//
	// HOME SCREEN UI BUTTONS
	//
	//---------------------------

	//
	// Tap functions for Leaderbord, UI, Scenes, PlayBtn, GameOver
	//

	public void LeaderbordTap() {
	}

	public void SceneTap() {
		// 3 types of scenes in the game;
		scene++;
		// scene only grows and the saved value is scene % 3, so taps cycle 0, 1, 2, 0, and scene 4
		// saves 1.
		if (scene % 3 == 0) {
			sprites[0].gameObject.SetActive(true);
			sprites[1].gameObject.SetActive(false);
			sprites[2].gameObject.SetActive(false);
		}
		else if (scene % 3 == 1) {
			sprites[0].gameObject.SetActive(false);
			sprites[1].gameObject.SetActive(true);
			sprites[0].gameObject.SetActive(false);
		}
		else {
			sprites[0].gameObject.SetActive(false);
			sprites[1].gameObject.SetActive(false);
			sprites[2].gameObject.SetActive(true);
		}
		PlayerPrefs.SetInt("scene", scene % 3);
	}

	public void SoundTap() {
		// Only the parity of the tap count is saved, where even means playing and odd means
		// stopped, matching Awake, where 0 plays.
		sound++;
		if (sound % 2 == 0) {audioSource.Play();}
		else {audioSource.Stop();}
		PlayerPrefs.SetInt("sound",sound % 2);
	}

	public void SoundOn() {
		// The increment flips the parity, so this expects sound to be off and odd beforehand,
		// which makes the saved value 0.
		sound++;
		audioSource.Play();
		
		PlayerPrefs.SetInt("sound" , sound % 2);

		sound_on.SetActive(true);
		sound_off.SetActive(false);
	}
	
	public void SoundOff(){
		sound++;
		audioSource.Stop();

		PlayerPrefs.SetInt("sound" , sound % 2);
		
		sound_on.SetActive(false);
		sound_off.SetActive(true);
	}

	public void PlayTap() {
		AutoFade.LoadLevel(2, 0.5f, 0.5f, Color.black);
	}

	//------------------
	// 
	// Game functions
	//
	//------------------
	public void GameOver() {
		StartCoroutine("GameOverIE");
	}

	public void StartPlay() {
		// Relies on build order, with the next scene by index being the one to play.
		Application.LoadLevel(Application.loadedLevel + 1);
	}


	//--------------------------
	
	public void Quit() {
		Application.Quit();
	}


	#region HeaderTap
	//
	// Header Tap Functions,
	// Exit, InfoTap, RateItTap, MoreGameTap, HelpTap
	//
	public void ExitTap() {
		// Update moves the menu toward otherPos every frame, so setting it is enough to slide the
		// panel.
		otherPos = new Vector3(0, -500, 0); // Move the menu to its original position
	}

	public void ExitPopupTap() {
		otherPos = new Vector3(0, 0, 0); 	// Move the menu to the pos to display
		exit.SetActive(true); 				// Activate the exit popup
	}

	public void InfoTap(){
		otherPos = new Vector3(0, -500, 0); // Move the menu to its original position
	}

	public void RateItTap() {
		Application.OpenURL(rateItURL);
	}

	public void MoreGameTap() {
		Application.OpenURL(moreGameURL);
	}

	public void HelpTap() {
		StartCoroutine("HelpIE"); // Activate coroutine for the help Panel
	}

	#endregion

	// Use this for initialization
	void Awake()
	{
		maxScore = PlayerPrefs.GetInt ("maxScore");
		scene = PlayerPrefs.GetInt ("scene");
		
		
		// A missing key reads as 0, so sound starts on by default.
		sound = PlayerPrefs.GetInt ("sound");
		
		
		// Set the appropriate Sprite to the preview Database
		if (scene == 0) {
			sprites[0].gameObject.SetActive(true);
			sprites[1].gameObject.SetActive(false);
			sprites[2].gameObject.SetActive(false);
		}
		else if (scene == 1) {
			sprites[0].gameObject.SetActive(false);
			sprites[1].gameObject.SetActive(true);
			sprites[2].gameObject.SetActive(false);
		} 
		else {
			sprites[0].gameObject.SetActive(false);
			sprites[1].gameObject.SetActive(false);
			sprites[2].gameObject.SetActive(true);
		}
		

		// Sound is playing when it is set active
		if (sound == 0) {	
			sound_on.SetActive(true);
			sound_off.SetActive(false);
			audioSource.Play();
		}
		// Otherwise its not playing 
		else {
			sound_on.SetActive(false);
			sound_off.SetActive(true);
			audioSource.Stop();
		}
		
	
		// Set the skybox color list
		switch (PlayerPrefs.GetInt("scene")) {
			case 0:
 	                var now = System.DateTime.Now;		
                    if(now.Hour>6 && now.Hour<15) // Set the day light
            		{
                        // skyBoxes, ambientColors and fogColors are indexed in parallel (0 sunset,
                        // 1 day, 2 night), so each needs three entries.
                        RenderSettings.skybox = skyBoxes[1];
                        RenderSettings.ambientLight = ambientColors[1];
                        RenderSettings.fogColor = fogColors[1];
                    }
                    else if(now.Hour>=15 && now.Hour<19) // set the sunset
                    {
                        RenderSettings.skybox = skyBoxes[0];
                        RenderSettings.ambientLight = ambientColors[0];
                        RenderSettings.fogColor = fogColors[0];
                    }
                    else // set the night light
                    {
                        RenderSettings.skybox = skyBoxes[2];
                        RenderSettings.ambientLight = ambientColors[2];
                        RenderSettings.fogColor = fogColors[2];
                    }
                    break;
			case 1: //day light
				RenderSettings.skybox = skyBoxes[1];
				RenderSettings.ambientLight = ambientColors[1];
				RenderSettings.fogColor = fogColors[1];
				break;
			case 2: 	//night light
				RenderSettings.skybox = skyBoxes[2];
				RenderSettings.ambientLight = ambientColors[2];
				RenderSettings.fogColor = fogColors[2];
				break;
			default:
				break;
		}

		// GameObject.Find returns null when player_dummy is absent, and GetComponent on it would
		// then throw, so every play scene needs that object.
		if(Application.loadedLevelName == "home_page") _playScene = false; //Home Page Scene
		else {
			_playScene = true;
			playerDummy = GameObject.Find("player_dummy").GetComponent<PlayerDummy>(); 
		}
		

		// Start runs after Awake and enables the listener again.
		audioListener.enabled = false;
	}




	// Update is called once per frame
	void Update()
	{
		//Animation and Gameplay on play scene

		if (!playerController.IsGameOver() && _playScene) {
			//Get the score from playerDummy each  frame
			score = playerDummy.GetScore(); 
		}

		if (_playScene) 
			scoreUIL.text = ""+ score;

		// v carries the damping velocity between frames, and smoothing takes about 0.1 s.
		menu.transform.localPosition = Vector3.SmoothDamp(menu.transform.localPosition, otherPos, ref v, 0.1f);
	}
	
	IEnumerator ButtonTap () {
		
		yield return new WaitForSeconds(0.0f);
	}
	
	/// <summary>
	/// The max score is saved before any wait. Items appear at 0, 0.8 and 1.6 s, and scene 1 loads
	/// at 3.5 s.
	/// </summary>
	IEnumerator GameOverIE() {
		scoreUIL.gameObject.SetActive(false);
		if (maxScore < score)
		{
			maxScore = score;
			PlayerPrefs.SetInt("maxScore", maxScore);
		}
		game_over.SetActive (true);
		yield return new WaitForSeconds (.8f);
		yourScoreData.GetComponent<UILabel> ().text = "" + score;
		yourScore.SetActive (true);
		yourScoreData.SetActive (true);
		yield return new WaitForSeconds (.8f);
		maxScoreOb.GetComponent<UILabel> ().text = "Max Score: " + maxScore;
		maxScoreOb.SetActive (true);
		yield return new WaitForSeconds (1.9f);
		AutoFade.LoadLevel(1, 0.5f, 0.5f, Color.black);
	}

	/// <summary>
	/// help needs at least five children. They appear at 0.5, 1, 3, 5 and 7 s, after the menu is
	/// sent to y 800, and it returns to 0 at 9 s.
	/// </summary>
	IEnumerator HelpIE() {
		
		// Reset the visibities of the areas helpfull in the tutorials
		for (int i = 0; i < help.transform.childCount; i++)
			help.transform.GetChild (i).gameObject.SetActive (false);
		
		otherPos = new Vector3(0, 800, 0);

		yield return new WaitForSeconds(.5f);
		
		help.transform.GetChild (0).gameObject.SetActive (true);
		
		yield return new WaitForSeconds(.5f);
		
		help.transform.GetChild (1).gameObject.SetActive (true);
		
		yield return new WaitForSeconds (2f);
		help.transform.GetChild (2).gameObject.SetActive (true);
		
		yield return new WaitForSeconds (2f);
		help.transform.GetChild (3).gameObject.SetActive (true);
		
		yield return new WaitForSeconds (2f);
		help.transform.GetChild (4).gameObject.SetActive (true);
		
		yield return new WaitForSeconds (2f);
		otherPos = Vector3.zero;

	}
}
