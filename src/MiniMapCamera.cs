using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]

public class MiniMapCamera : MonoBehaviour {

    GameObject Bus;
    // Use this for initialization
    IEnumerator Start () {
        // The Player-tagged object is looked up after 0.5 s. Until then Bus is null and Update
        // leaves the camera where it is.
        yield return new WaitForSeconds(0.5f);
        Bus = GameObject.FindGameObjectWithTag("Player");
    }
	
	// Update is called once per frame
	void Update () {
        if (Bus) {
            // Follows the bus on X and Z only and keeps the camera's own height.
            transform.position = new Vector3(Bus.transform.position.x, transform.position.y, Bus.transform.position.z);
        }
	}
}
