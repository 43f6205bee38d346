/*
 * Moves three background pieces toward the camera every frame and recycles whichever has passed
 * behind it to the far end, giving an endless strip. Start also sets the shared player speed by
 * scene, and on the home page the strip spins.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BasePath : MonoBehaviour {

    List<Transform> backgroundPart;
    Transform firstChild, lastChild;
    float width, angle=0;
	
    public LayerMask mymask;
    private bool _homePage = false;

	// Use this for initialization
	void Start () {
        Application.targetFrameRate = 30;
        backgroundPart = new List<Transform> ();
        for(int i = 0; i < 3; i ++){
            Transform child = transform.GetChild(i);
            if(child.GetComponent<Renderer>()!= null){
                backgroundPart.Add(child);
            }
        }
        // Piece length along z, measured once on child 0 and used as the spacing for every
        // recycled piece.
        width = transform.GetChild(0).GetComponent<Renderer>().bounds.max.z - transform.GetChild(0).GetComponent<Renderer>().bounds.min.z;
        // Sorting by z puts the nearest piece first, which the check in Update relies on.
        backgroundPart =  backgroundPart.OrderBy(t => t.position.z).ToList();
        firstChild = backgroundPart.FirstOrDefault();

        if (Application.loadedLevelName == "home_page") {
            _homePage = true;
            PlayerController.playerSpeed = 0.1f;
        } else {
            PlayerController.playerSpeed = 0.4f;
        }
	}

    void Update () 
    {
        firstChild = backgroundPart.FirstOrDefault();
        for(int i = 0 ; i < 3 ; i ++)
        {
            backgroundPart[i].position += Vector3.back * PlayerController.playerSpeed;
        }
        // When the front piece is more than 16 units behind the camera it moves past the last one;
        // for example, width 20 with the last piece at z 40 puts it at z 60. Moving it to the list
        // end keeps the list sorted by z.
        if(firstChild.position.z < Camera.main.transform.position.z - 16 )
        {
            lastChild = backgroundPart.LastOrDefault();
            firstChild.position = new Vector3(0, 0, lastChild.position.z +width);
            backgroundPart.Remove(firstChild);
            backgroundPart.Add(firstChild);
        }

        if (_homePage) {
            angle -= Time.deltaTime * 10f;
            transform.localEulerAngles = new Vector3(0, 0, angle);
        }

    }
}
