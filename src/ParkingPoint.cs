/*
 * Scrolls the renderer's main texture vertically at scrollSpeed units per second, and runs a
 * parkingTime-second timer while an object tagged Trailer is inside the trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]

public class ParkingPoint : MonoBehaviour {
    public Renderer rend;
    public float scrollSpeed = 0.5f;

    private float parkingTime = 3f;

    // Use this for initialization
    void Start () {
        
    }

    // Update is called once per frame
    void Update() {
        float offset = Time.time * scrollSpeed;
        rend.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
    }

    void OnTriggerEnter(Collider col) {
        if (col.gameObject.tag == "Trailer") {
            // Started by name so the name-based StopCoroutine in OnTriggerExit can stop it.
            StartCoroutine("ParkingTime");
        }
    }
    void OnTriggerExit(Collider col) {
        if (col.gameObject.tag == "Trailer") {
            StopCoroutine("ParkingTime");
        }
    }

    IEnumerator ParkingTime() {
        yield return new WaitForSeconds(parkingTime);     
    }
    
}
