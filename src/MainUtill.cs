/*
 * Seeds default PlayerPrefs values the first time the game runs and serves the main menu: playing
 * click and purchase sounds, showing the settings and exit dialogs, opening store pages and
 * quitting. The coin and mission keys it creates are the ones LevelSelection reads. A static flag
 * lets other code ask for the purchase sound, which Update plays on the next frame.
 */
using UnityEngine;

[System.Serializable]
public class MainUtill : MonoBehaviour {

   
    /// <summary>
    /// Update resets the flag before playing, so any number of raises within one frame yield a
    /// single purchase sound.
    /// </summary>
    public static bool PlayBuySound = false;

    public AudioSource AS;
    public AudioClip[] ACC = new AudioClip[0];
    public GameObject BlackScreen;

    public GameObject Setting;
    public GameObject Exit;

    // Use this for initialization
    void Start () {
        
        // Each key below is written only when missing, so saved progress survives restarts; most
        // default to 0.
        if(PlayerPrefs.HasKey("Control")) {
            
        } else {
            PlayerPrefs.SetInt("Control", 0);
        }
        if (PlayerPrefs.HasKey("Sound")) {

        } else {
            PlayerPrefs.SetInt("Sound", 0);
        }
        if (PlayerPrefs.HasKey("VS")) {

        } else {
            PlayerPrefs.SetInt("VS", 0);
        }
        if (PlayerPrefs.HasKey("MS")) {

        } else {
            PlayerPrefs.SetInt("MS", 0);
        }

        if (PlayerPrefs.HasKey("ML")) {

        } else {
            PlayerPrefs.SetInt("ML", 0);
        }

        // V0L differs: both branches write 1, so it is set to 1 on every start whether or not it
        // was saved before.
        if (PlayerPrefs.HasKey("V0L")) {
            PlayerPrefs.SetInt("V0L", 1);
        } else {
            PlayerPrefs.SetInt("V0L", 1);
        }
        if (PlayerPrefs.HasKey("V1L")) {
            
        } else {
            PlayerPrefs.SetInt("V1L", 0);
        }
        if (PlayerPrefs.HasKey("V2L")) {

        } else {
            PlayerPrefs.SetInt("V2L", 0);
        }
        if (PlayerPrefs.HasKey("V3L")) {

        } else {
            PlayerPrefs.SetInt("V3L", 0);
        }
        if (PlayerPrefs.HasKey("V4L")) {

        } else {
            PlayerPrefs.SetInt("V4L", 0);
        }
        if (PlayerPrefs.HasKey("V5L")) {

        } else {
            PlayerPrefs.SetInt("V5L", 0);
        }
        if (PlayerPrefs.HasKey("V6L")) {

        } else {
            PlayerPrefs.SetInt("V6L", 0);
        }

        if (PlayerPrefs.HasKey("Mission")) {

        } else {
            PlayerPrefs.SetInt("Mission", 0);
        }

        if (PlayerPrefs.HasKey("PlayerCoins")) {

        } else {
            PlayerPrefs.SetInt("PlayerCoins", 0);
        }
    }

    // Update is called once per frame
    void Update () {
        if (MainUtill.PlayBuySound) {
            MainUtill.PlayBuySound = false;
            OnBuySound();
        }
    }
    
    public void DisableGameObject(GameObject Target) {
        Target.SetActive(false);
    }

    public void EnableGameObject(GameObject Target) {
        Target.SetActive(true);
    }


    public void OnClickExit() {
        Exit.SetActive(true);
    }

    public void OnClickSetting() {
        Setting.SetActive(true);
    }

    public void OnClickMoreGames() {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    public void OnClickRatesUs() {
        Application.OpenURL("market://details?id=com.samplestudio.offroadtourcoachbussimulator");
    }
    public void OnClickYes() {
        Application.Quit();
    }

    /// <summary>
    /// ACC must hold at least two clips: index 0 is the button click and index 1, used by
    /// OnBuySound, the purchase sound.
    /// </summary>
    public void OnBtnClickSound() {
        AS.clip = ACC[0];
        AS.Play();
    }

    public void OnBuySound() {
        AS.clip = ACC[1];
        AS.Play();
    }

}
