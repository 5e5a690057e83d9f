/*
 * Spawns the first bus-stop prefab at the first position marker on start; MovePassangers sets
 * movePassanger on every passenger's Passanger component, then deactivates that spawned stop.
 */
using UnityEngine;
[System.Serializable]

public class LevelHandler : MonoBehaviour {

    private GameObject currentBusStop;
    public GameObject[] passangers = new GameObject[5];
    public GameObject[] busStops = new GameObject[0];
    public GameObject[] busStopsPositions = new GameObject[0];

	// Use this for initialization
	void Start () {
        // Only element 0 of each array is used, so both need at least one entry.
        currentBusStop = Instantiate(busStops[0], busStopsPositions[0].transform.position, busStopsPositions[0].transform.rotation);
    }

    public void MovePassangers()
    {
        for (int i = 0; i < passangers.Length; i++)
        {
            passangers[i].GetComponent<Passanger>().movePassanger = true;
        }
        currentBusStop.SetActive(false);
    }
}
