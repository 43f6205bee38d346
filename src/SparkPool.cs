/*
 * Activates children in turn per call, wrapping back to the first.
 */
using UnityEngine;

public class SparkPool : MonoBehaviour {
	int i;

	public void GetSpark() {
		transform.GetChild(i).gameObject.SetActive(true);
		i++;
		i = i% transform.childCount;
	}

}
