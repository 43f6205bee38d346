using UnityEngine;

public class BottomPlane : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // Same per-frame step as the background, keeping floor and scenery in step.
        transform.position += Vector3.back * PlayerController.playerSpeed;
    }

}
