/*
 * Pools background pieces along z: Awake creates 25 white then 5 black inactive children from the
 * prefab pair the flags pick, Start places 22, and NextBG reuses an inactive child for each next
 * unit of z.
 */
using UnityEngine;

public class BgPool : MonoBehaviour {

	public GameObject type_wh_6,type_wh_7, type_bl_6, type_bl_7, type_wh_home, type_bl_home;
	/// <summary>
	/// zIndex is the z for the next placed piece; zTemp counts pieces placed since the last black
	/// one.
	/// </summary>
	int noOf_wh =25, noOf_bl=5, ch, zIndex, zTemp;
	public bool _initialStart, _puzzle, _home;
	GameObject temp;

	void Awake () {
		if (_home) {
			for (int i = 0; i<noOf_wh; i++) {
				GameObject temp = Instantiate (type_wh_home, Vector3.zero, Quaternion.Euler (new Vector3 (0, 180, 15))) as GameObject;
				temp.SetActive (false);
				temp.transform.parent = transform;
			}
			for (int i = 0; i<noOf_bl; i++) {
				GameObject temp = Instantiate (type_bl_home, Vector3.zero, Quaternion.Euler (new Vector3 (0, 180, 15))) as GameObject;
				temp.SetActive (false);
				temp.transform.parent = transform;
			}
		} else if (_puzzle) {
			for (int i = 0; i<noOf_wh; i++) {
				GameObject temp = Instantiate (type_wh_7, Vector3.zero, Quaternion.Euler (new Vector3 (0, 180, 15))) as GameObject;
				temp.SetActive (false);
				temp.transform.parent = transform;
			}
			for (int i = 0; i<noOf_bl; i++) {
				GameObject temp = Instantiate (type_bl_7, Vector3.zero, Quaternion.Euler (new Vector3 (0, 180, 15))) as GameObject;
				temp.SetActive (false);
				temp.transform.parent = transform;
			}
		} else {
			for (int i = 0; i<noOf_wh; i++) {
				GameObject temp = Instantiate (type_wh_6, Vector3.zero, Quaternion.Euler (new Vector3 (0, 180, 15))) as GameObject;
				temp.SetActive (false);
				temp.transform.parent = transform;
			}
			for (int i = 0; i<noOf_bl; i++) {
				GameObject temp = Instantiate (type_bl_6, Vector3.zero, Quaternion.Euler (new Vector3 (0, 180, 15))) as GameObject;
				temp.SetActive (false);
				temp.transform.parent = transform;
			}
		}
	}

	void Start () {
		// Pieces start at z -9, or at 15 when _initialStart is set, so the 22 placed here run to z
		// 12 or 36.
		zIndex = -9;
		if (_initialStart) {
			zIndex = 15;
		}
		for (int i =0; i<22; i++) {
			NextBG();
		}
	}

	void Update () {
	    	
	}

	void StartPart (){
		for (int i=0; i<18; i++) {
			GameObject temp =  GetType_wh();
			temp.transform.position = new Vector3 (0,0,zIndex);
			temp.SetActive (true);
			zIndex++;
		}
	}

	public void NextBG(){
		// The float range cast to int gives 5, 6 or 7; black needs zIndex divisible by it and
		// zTemp above 3, so at least three whites separate blacks, e.g. zIndex 12, divisor 6,
		// zTemp 4 picks black.
		if( zIndex % (int)Random.Range (5.5f, 7.5f) == 0 && zTemp >3){
			temp = GetType_bl ();
			zTemp =0;
		}else{
			temp = GetType_wh();
		}
		temp.transform.position = new Vector3 (0,0,zIndex);
		temp.SetActive (true);
		zIndex++;
		zTemp++;
	}

	GameObject GetType_wh(){
		// Whites occupy child indices 0 to 24, the order Awake adds them; if none is inactive,
		// child 10 is taken and moved.
		int ch = 10;
		for (int i =0; i< noOf_wh; i++) {
			if(!transform.GetChild(i).gameObject.activeInHierarchy){
				ch = i;
				break;
			}
		}
		return transform.GetChild(ch).gameObject;
	}

	GameObject GetType_bl(){
		// If no black piece is free, the first black piece is reused.
		int ch =noOf_wh;
		for (int i =noOf_wh; i< noOf_wh+noOf_bl; i++) {
			if(!transform.GetChild(i).gameObject.activeInHierarchy){
				ch = i;
				break;
			}
		}
		return transform.GetChild(ch).gameObject;
	}
}
