using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the screen to a colour, loads a level and fades back. It lives on an object of its own
/// that survives the load; drawing the overlay is the renderer's part.
/// </summary>
public class AutoFade : MonoBehaviour {

	private static AutoFade fading;	// the fade that runs, if any
	public Color overlay;

	/// <summary>
	/// A call while a fade runs is ignored.
	/// </summary>
	public static void LoadLevel(int level, float fadeOutTime, float fadeInTime, Color color){
		if (fading != null) {
			return;
		}
		GameObject go = new GameObject ("AutoFade");
		DontDestroyOnLoad (go);
		fading = go.AddComponent<AutoFade> ();
		fading.StartCoroutine (fading.Fade (level, fadeOutTime, fadeInTime, color));
	}

	IEnumerator Fade(int level, float fadeOutTime, float fadeInTime, Color color){
		overlay = new Color (color.r, color.g, color.b, 0);
		// Alpha rises to 1 over fadeOutTime, the level loads, then it falls to 0 over fadeInTime.
		while (overlay.a < 1) {
			yield return null;
			overlay.a = Mathf.Clamp01 (overlay.a + Time.deltaTime / fadeOutTime);
		}
		Application.LoadLevel (level);
		while (overlay.a > 0) {
			yield return null;
			overlay.a = Mathf.Clamp01 (overlay.a - Time.deltaTime / fadeInTime);
		}
		Destroy (gameObject);
	}
}
