/*
 * Keeps an endless floor under the camera: Start lays five cube copies ten units apart, and Update
 * moves the rearmost one ten units past the front one, keeping the list in z order.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class BGScript : MonoBehaviour {

	public GameObject cube;
	List<Transform> backgroundPart;
	Transform firstChild;
	Transform lastChild;

	void Start () {
		for (int i = 0;i < 5; i++) {
			GameObject temp = Instantiate (cube, Vector3.forward*i*10+Vector3.down*8+Vector3.back*2, Quaternion.identity) as GameObject;
			temp.SetActive (true);
			temp.transform.parent = transform;
		}
		backgroundPart = new List<Transform> ();
		for (int i = 0; i < transform.childCount; ++i) {
			Transform child = transform.GetChild (i);
			if (child.GetComponent<Renderer>() != null) {
				backgroundPart.Add (child);
			}
		}
		backgroundPart = backgroundPart.OrderBy (t=>t.position.z).ToList ();
		firstChild = backgroundPart.FirstOrDefault ();
	}
	
	// Update is called once per frame
	void Update () {
		firstChild = backgroundPart.FirstOrDefault ();
		// Copies sit at z -2, 8, 18, 28 and 38; with the camera at z 4 the limit is -1, so the
		// piece at -2 moves to 48.
		if (firstChild.position.z < Camera.main.transform.position.z - 5) {
			lastChild = backgroundPart.LastOrDefault ();
			firstChild.position = new Vector3 (0, -8, lastChild.position.z + 10);
			backgroundPart.Remove (firstChild);
			backgroundPart.Add (firstChild);
		}
	}
	
}
