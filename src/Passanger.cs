using UnityEngine;
[System.Serializable]

public class Passanger : MonoBehaviour {

    public bool movePassanger;

	// Update is called once per frame
	void Update () {
        // Once this passenger is told to move, every walker (moveTowards) starts.
        if (movePassanger) {
            moveTowards.startWalk = true;
        }
	}
}
