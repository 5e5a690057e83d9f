/*
 * Drives the mission-selection screen. It reads the saved coin count and highest unlocked mission
 * from PlayerPrefs, pops the mission buttons in with LeanTween scale tweens, and locks every
 * button past the unlocked one. Next and Back swap this panel for another behind a black screen
 * that fades in, while OnEnable fades that screen back out and deactivates it once the 0.25-second
 * tween ends. Right and Left page between two sets of ten buttons, and choosing a mission stores
 * its number under "MS" before loading the "DayTime" scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LevelSelection : MonoBehaviour {

    public GameObject Current;
    public GameObject Next;
    public GameObject Back;
    public GameObject BlackScreen;
    /// <summary>
    /// Needs at least 20 entries, since Start and the paging methods index up to 19; each button's
    /// child at index 1 is hidden once its mission is unlocked.
    /// </summary>
    public GameObject[] Buttons = new GameObject[0];
    public GameObject loading;
    public GameObject Panel1;
    public GameObject Panel2;

    int PlayerCoin;
    public Text userCoin;

    void OnEnable() {
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0f, 0.25f);
        // The Invoke delay matches the fade length, so the overlay is turned off only after it has
        // become transparent.
        Invoke("DisableBlackScreen", 0.25f);

        PlayerCoin = PlayerPrefs.GetInt("PlayerCoins");
        userCoin.text = PlayerCoin.ToString();

        // Both tween loops are issued in the same frame with no wait between them, unlike Start,
        // which waits 0.2 seconds before growing the buttons.
        for (int i = 0; i < Buttons.Length; i++) {
            LeanTween.scale(Buttons[i], new Vector3(0f, 0f, 0f), 0.2f);
        }
        for (int i = 0; i < Buttons.Length; i++) {
            LeanTween.scale(Buttons[i], new Vector3(1f, 1f, 1f), 0.2f);
        }
    }

    void DisableBlackScreen() {
        BlackScreen.SetActive(false);
    }

    //Mission
    int missionUnlocked;
    IEnumerator Start() {
        PlayerCoin = PlayerPrefs.GetInt("PlayerCoins");
        userCoin.text = PlayerCoin.ToString();

        // Index of the highest mission the player may start; 0 leaves only the first button open.
        missionUnlocked = PlayerPrefs.GetInt("Mission");

        for (int i = 0; i < Buttons.Length; i++) {
            LeanTween.scale(Buttons[i], new Vector3(0f, 0f, 0f), 0.2f);
        }
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < Buttons.Length; i++) {
            LeanTween.scale(Buttons[i], new Vector3(1f, 1f, 1f), 0.2f);
        }
        // Counts down from the last button to just past the unlocked one and disables its Button
        // component; with missionUnlocked = 3, buttons 19 down to 4 stop responding.
        for (int i = 19; i > missionUnlocked; i--) {
            Buttons[i].GetComponent<UnityEngine.UI.Button>().enabled = false;
        }
        // Hides child 1 on each unlocked button, 0 through missionUnlocked inclusive, so with 3 it
        // runs for buttons 0, 1, 2 and 3.
        for (int i = 0; i < missionUnlocked + 1; i++) {
            Buttons[i].transform.GetChild(1).gameObject.SetActive(false);
        }

    }

    void Update() {

    }
    /// <summary>
    /// Hides this panel at once, turns the black screen back on and fades it to opaque over 0.25
    /// seconds, then shows Next.
    /// </summary>
    public void OnClickNext() {
        Current.SetActive(false);
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1f, 0.25f);
        Next.SetActive(true);

    }
    public void OnClickBack() {
        Current.SetActive(false);
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1f, 0.25f);
        Back.SetActive(true);
    }
    /// <summary>
    /// Shrinks every button, then grows only buttons 10 to 19, the second page, so the first page's
    /// buttons stay at zero scale.
    /// </summary>
    public void OnClickRight() {
        Panel1.SetActive(false);
        for (int i = 0; i < Buttons.Length; i++) {
            LeanTween.scale(Buttons[i], new Vector3(0f, 0f, 0f), 0.2f);
        }
        Panel2.SetActive(true);
        for (int i = 10; i < 20; i++) {
            LeanTween.scale(Buttons[i], new Vector3(1f, 1f, 1f), 0.2f);
        }
    }
    /// <summary>
    /// Mirror of OnClickRight: after shrinking every button it grows only buttons 0 to 9.
    /// </summary>
    public void OnClickLeft() {
        Panel2.SetActive(false);
        for (int i = 0; i < Buttons.Length; i++) {
            LeanTween.scale(Buttons[i], new Vector3(0f, 0f, 0f), 0.2f);
        }
        Panel1.SetActive(true);
        for (int i = 0; i < 10; i++) {
            LeanTween.scale(Buttons[i], new Vector3(1f, 1f, 1f), 0.2f);
        }
    }

    /// <summary>
    /// Each branch for "0" through "19" shows the loading overlay, saves that number under "MS" and
    /// loads the "DayTime" scene by name; any other string does nothing.
    /// </summary>
    public void OnClickPlayMission(string mission) {
        if (mission == "0") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 0);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "1") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 1);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "2") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 2);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "3") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 3);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "4") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 4);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "5") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 5);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "6") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 6);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "7") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 7);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "8") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 8);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "9") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 9);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "10") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 10);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "11") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 11);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "12") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 12);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "13") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 13);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "14") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 14);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "15") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 15);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "16") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 16);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "17") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 17);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "18") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 18);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "19") {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 19);
            Application.LoadLevel("DayTime");
        }
    }
}
