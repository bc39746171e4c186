/*
 * Loads the MainMenu scene asynchronously two seconds after start, keeps the screen awake, and
 * quits on Escape.
 */
using UnityEngine;

public class SpalshScreen : MonoBehaviour {

    public GameObject logo;

    // Use this for initialization
    void Start() {
        Invoke("loadMenuLevel", 2f);

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void loadMenuLevel() {
        Application.LoadLevelAsync("MainMenu");
    }

    // Update is called once per frame
    void Update() {
        // A press skips the wait; the IsInvoking check makes a held press load only once.
        if (Input.GetKey(KeyCode.Mouse0) && IsInvoking("loadMenuLevel")) {
            CancelInvoke("loadMenuLevel");
            loadMenuLevel();
        }
        if (Input.GetKey(KeyCode.Escape)) {
            Application.Quit();
        }

    }
}
