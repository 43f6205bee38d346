/*
 * Once the camera comes within one unit, hides this piece and asks the parent BgPool for the next.
 */
using UnityEngine;

public class BgObject : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
		if (Camera.main.transform.position.z + 1 > transform.position.z) {
			gameObject.SetActive(false);
			transform.parent.GetComponent<BgPool>().NextBG();
		}
	}
}
