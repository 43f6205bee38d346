/*
 * Pools child planes and, on a repeating timer, reactivates one at random 40 units ahead of the
 * camera in one of three tilted lanes. GenerateNext retires planes that are behind the camera,
 * asks GenrateNext for an inactive child and places it. It then reschedules itself after interwal
 * seconds until the player controller reports game over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BottomPlanes : MonoBehaviour {

    GameObject[] childs;

    public PlayerController playerController;

    public float interwal, offset;

    int randomNo, currentNo, camPos;

    int startObj;

	void Start () {
        // Only the array's length, which equals the child count, is used, as the range for random
        // child indices.
        childs = new GameObject[transform.childCount]; 
        randomNo = Random.Range(0, childs.Length);
        currentNo = randomNo;
        StartCoroutine("GenerateNext");
    }

    IEnumerator GenerateNext()
    {
        camPos = (int) Camera.main.transform.position.z + 40;

        // Random.Range(1, 3) on ints gives 1 or 2, so the lane index currentNo % 3 changes between
        // consecutive planes; for example, 4 becomes 5 or 6, giving lane 2 or 0 instead of 1.
        currentNo = currentNo + Random.Range(1, 3);

        // Planes that have passed behind the camera go back to the pool.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).position.z < Camera.main.transform.position.z - 10)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        randomNo = GenrateNext();


        transform.GetChild(randomNo).gameObject.SetActive(true);

        switch (currentNo % 3)
        {
            case 0:
                transform.GetChild(randomNo).transform.localPosition = new Vector3(-0.42f, -1.56f, camPos);
                transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0, 0, -15);
                break;
            case 1:
                transform.GetChild(randomNo).transform.localPosition = new Vector3(0.9f, -1.35f, camPos);
                transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0, 0, 36);
                break;
            case 2:
                transform.GetChild(randomNo).transform.localPosition = new Vector3(-1.47f, -0.67f, camPos);
                transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0, 0, -66);
                break;
            default:
                transform.GetChild(randomNo).transform.localPosition = new Vector3(0.9f, -1.35f, camPos);
                transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0, 0, 36);
                break;
        }

        yield return new WaitForSeconds(interwal);
        if (!playerController.IsGameOver())
        {
            StartCoroutine("GenerateNext");
        }
    }

    /// <summary>
    /// Redraws random child indices until it finds an inactive one, so it returns only while at
    /// least one child is inactive.
    /// </summary>
    public  int GenrateNext()
    {
        while (true)
        {
            if (transform.GetChild(randomNo).gameObject.activeInHierarchy)
            {
                randomNo = Random.Range(0, childs.Length);
            }
            else
            {
                break;
            }
        }
        return randomNo;
    }
}
