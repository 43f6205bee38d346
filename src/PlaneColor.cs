/*
 * Tints this plane's material. Once a second a random target colour is picked, and each frame the
 * material shows the halfway mix of its starting colour and that target.
 */
using UnityEngine;
using System.Collections;

public class PlaneColor : MonoBehaviour {
	private Vector3 startColor;
	private Vector3 nextColor;
	private Vector3 currentColor;
	private Material mat;
	private Color color;

	void Start() {
		mat = GetComponent<Renderer> ().material;
		color = mat.color;
	}

	// Starts again each time BottomPlanes hands the plane out.
	void OnEnable() {
		StartCoroutine ("NextColor");
	}

	void Update() {
		// The blend always starts from the colour saved in Start, so nothing accumulates: start
		// (1,0,0) and target (0,1,0.5) give (0.5,0.5,0.25).
		currentColor = Vector3.Lerp (new Vector3 (color.r, color.g, color.b), nextColor, 0.5f);
		mat.color = new Color (currentColor.x, currentColor.y, currentColor.z, 1f);
	}

	IEnumerator NextColor() {
		yield return new WaitForSeconds (1f);
		nextColor = new Vector3 (Random.value,Random.value,Random.value);
		StartCoroutine ("NextColor");
	}
}
