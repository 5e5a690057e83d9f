using UnityEngine;
[System.Serializable]

public class ManController : MonoBehaviour {

    public AudioSource As;
    public AudioClip[] AC = new AudioClip[0];

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// On touching the Player-tagged object, plays a random clip and moves this object far out of
    /// the play area instead of deactivating it.
    /// </summary>
    void OnCollisionEnter(Collision Col) {
        
        if (Col.gameObject.tag == "Player") {
            // The integer Random.Range excludes its maximum, so any index of AC can be picked. AC
            // must not be empty.
            As.clip = AC[Random.Range(0, AC.Length)];
            As.Play();
            this.transform.position = new Vector3(50000, 50000, 50000);
        }
    }
}
