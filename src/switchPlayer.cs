/*
 * Hands control from an intro camera to the player: it turns off cam3 and turns on the player,
 * every non-null alien and the health box. Once started, this swap repeats every frame.
 */
using UnityEngine;

public class switchPlayer : MonoBehaviour {
    public GameObject cam3;
    public GameObject player;
    float myTimer;
    public GameObject[] aliens;
    public GameObject healthBox;
    // Use this for initialization
    void Start() {
        myTimer = 7.4f;
    }

    // Update is called once per frame
    void Update() {
        // An empty or "True" FirstTime first waits out 7.4 s of frame time, then stores "False",
        // so later runs swap on the first frame. With 0.02 s frames the countdown takes about 370
        // frames.
        if (PlayerPrefs.GetString("FirstTime") == string.Empty || PlayerPrefs.GetString("FirstTime") == "True") {
            if (myTimer >= 0.02) {
                myTimer = myTimer - Time.deltaTime;
            } else {
                cam3.gameObject.SetActive(false);
                player.gameObject.SetActive(true);
                foreach (GameObject alien in aliens) { //spawn enemies
                    if (alien != null)
                        alien.SetActive(true);
                }
                if (healthBox != null) //healthbar
                    healthBox.gameObject.SetActive(true);
                PlayerPrefs.SetString("FirstTime", "False");
                PlayerPrefs.Save();
            }
        } else {
            cam3.gameObject.SetActive(false);
            player.gameObject.SetActive(true);
            foreach (GameObject alien in aliens) { //spawn enemies
                if (alien != null)
                    alien.SetActive(true);
            }
            if (healthBox != null) //healthbar
                healthBox.gameObject.SetActive(true);
        }
    }
}
