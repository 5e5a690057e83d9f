/*
 * Handles one menu panel's transitions. When enabled it restores normal time scale and fades the
 * shared black screen out; its Next and Back buttons fade the screen in, show the target panel and
 * hide this one 0.1 seconds later. Start calls initialize(true) on a shared singleton and logs the
 * saved V1L value.
 */
using UnityEngine;
[System.Serializable]

public class PanalController : MonoBehaviour {

    public GameObject Current;
    public GameObject Next;
    public GameObject Back;
    public GameObject BlackScreen;


    void OnEnable() {
        // Restores normal time so the scaled-time Invoke below fires after 0.25 seconds.
        Time.timeScale = 1;
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0f, 0.25f);
        Invoke("DisableBlackScreen", 0.25f);
    }

    void DisableBlackScreen() {
        BlackScreen.SetActive(false);
    }

    // Use this for initialization
    void Start () {
        ConsoliAds.Instance.initialize(true);
        print("V1L");
        print(PlayerPrefs.GetInt("V1L"));
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnClickNext() {
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1f, 0.25f);

        Next.SetActive(true);
        // Current stays active for 0.1 seconds after Next is shown, so no frame has neither panel
        // active.
        Invoke("DisableCurrent", 0.1f);

    }

    public void DisableCurrent() {
        Current.SetActive(false);
    }

    public void OnClickBack() {
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1f, 0.25f);

        Back.SetActive(true);
        Invoke("DisableCurrent", 0.1f);
    }

    public void OnClickExit() {
        
    }

    public void OnSetting() {
        
    }

    public void OnClickMoreGames() {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }
    public void OnClickRatesUs() {
        Application.OpenURL("market://details?id=com.samplestudio.offroadtourcoachbussimulator");
    }
}
