/*
 * Detects when the bus is parked at a stop by tracking four wheel markers tagged RL, RR, FL and FR
 * through trigger events. Once all four are inside, a coroutine waits 3 seconds, then takes
 * control away, opens the doors and tells the stop's LevelHandler to move its passengers; 15
 * seconds later control returns and the doors close. Leaving any marker before the 3 seconds end
 * cancels the wait, and objects tagged pas that touch the trigger are deactivated.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ParkingStop : MonoBehaviour
{

    public static bool CarParked = false;
    public bool FL, FR, RL, RR;

    bool isCRRunning;

    float timecal;
    float count = 5;

    private IEnumerator parkingCR;
    private bool picked;
    GameObject currentvehical;

    RCC_CarControllerV3 rccV3;
    Animator anim;

    LevelHandler levelHander;
    // Use this for initialization
    void Start()
    {
        rccV3 = this.GetComponent<RCC_CarControllerV3>();
        // Needs a scene object named Doors with an Animator, and an RCC_CarControllerV3 on this
        // same object.
        anim = GameObject.Find("Doors").GetComponent<Animator>();
        currentvehical = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {

    }

    void RunOthers()
    {
        rccV3.canControl = false;
        anim.SetBool("OpenDoor", true);
        levelHander = GameObject.FindGameObjectWithTag("BusStop").GetComponent<LevelHandler>();
        levelHander.MovePassangers();
        // isCRRunning stays true after this, so a new parking can begin only after an exit event
        // resets it and all four markers are entered again.
        RL = false;
        RR = false;
        FL = false;
        FR = false;
    }

    void SetDefault()
    {
        rccV3.canControl = true;
        anim.SetBool("OpenDoor", false);
    }

    IEnumerator ParkingTime()
    {
        yield return new WaitForSeconds(3f);
        RunOthers();
        Debug.Log("BUs Parked");

        // Started as its own coroutine, so stopping parkingCR later doesn't cancel the 15-second
        // wait before control returns.
        StartCoroutine(LoadPassangers());

    }

    IEnumerator LoadPassangers()
    {
        yield return new WaitForSeconds(15f);
        SetDefault();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "RL")
        {
            RL = true;
            Debug.Log("RL");
        }
        if (other.gameObject.tag == "RR")
        {
            RR = true;
            Debug.Log("RR");
        }
        if (other.gameObject.tag == "FL")
        {
            FL = true;
            Debug.Log("FL");
        }
        if (other.gameObject.tag == "FR")
        {
            FR = true;
            Debug.Log("FsR");
        }
        if (RL && RR && FL && FR && !isCRRunning)
        {
            print("Yes");
            parkingCR = ParkingTime();
            StartCoroutine(parkingCR);
            isCRRunning = true;
        }

        if (other.gameObject.tag == "pas")
        {
            other.gameObject.SetActive(false);
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "RL")
        {
            RL = false;
        }
        if (other.gameObject.tag == "RR")
        {
            RR = false;
        }
        if (other.gameObject.tag == "FL")
        {
            FL = false;
        }
        if (other.gameObject.tag == "FR")
        {
            FR = false;
        }
        if (!RL || !RR || !FL || !FR)
        {
            if (isCRRunning)
            {
                isCRRunning = false;
                StopCoroutine(parkingCR);
            }
        }
    }
}
