/*
 * Lowers the shared SimpleGUI.playerHealth when tagged colliders enter this object's trigger, and
 * plays a hit sound at the camera for fireballs. Start sets that shared value back to 500, as
 * SimpleGUI.Start also does. OnGUI reads it together with SimpleGUI's state flags to size the bar.
 */
using UnityEngine;

/// <summary>
/// Lowers SimpleGUI's static health on contact and draws the same health bar as SimpleGUI. It
/// only draws while no menu is open.
/// </summary>
public class healthBar : MonoBehaviour {

    //newclock
    public Texture clockBG;
    public Texture clockFG;
    private float clockFGMaxWidth;

    public static float playerHealth = 500;
    float currentHealth;
    int INITIAL_HEALTH = 500;

    int btnHealthX;
    int btnHealthY;
    int btnHealthWidth;
    int btnHealthHeight;
    public AudioClip effecthitSound;

    float newBarWidth;

    public Camera cam;
    public static bool deathstop = true;


    // Use this for initialization
    void Start() {
        clockFGMaxWidth = clockFG.width;
        SimpleGUI.playerHealth = INITIAL_HEALTH;
        currentHealth = 102;
        btnHealthWidth = (int)(Screen.height * 0.332f);

        btnHealthHeight = (int)(Screen.height * 0.043f);
        btnHealthX = (int)(Screen.height * 1.1365f);
        btnHealthY = (int)(Screen.height * 0.03f);

        Time.timeScale = 1;
    }

    void Update() {
        print("health");

    }
    void OnGUI() {
        if (!SimpleGUI.IsPause && !SimpleGUI.isGameOver && !SimpleGUI.isLevelClear) {
            if (SimpleGUI.playerHealth == INITIAL_HEALTH)
                newBarWidth = SimpleGUI.playerHealth / INITIAL_HEALTH * btnHealthWidth / 1.23f;
            else {
                currentHealth = SimpleGUI.playerHealth;
                newBarWidth = currentHealth / INITIAL_HEALTH * btnHealthWidth / 1.23f; //Use the px width for this bar
            }
            if (SimpleGUI.playerHealth > 0) //if player is alive
            {
                //draw healthbar with newBarWidth
                GUI.DrawTexture(new Rect(Screen.width * 0.037f, Screen.height * 0.07f, newBarWidth, //newbarwidth
                                    btnHealthHeight - btnHealthHeight * 1.6f), clockFG);
            }

            //clock border
            GUI.DrawTexture(new Rect(Screen.width * .01f, Screen.height * .039f, btnHealthWidth, btnHealthHeight), clockBG);
        }
    }

    /// <summary>
    /// Each tag check is separate and an object has one tag, so one entry costs 10 (Player, hand,
    /// hit_head) or 30 (Fireball). From 500, fifty 10-point hits reach exactly 0, which SimpleGUI
    /// does not treat as game over; the fifty-first hit does.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.GetComponent<Collider>().tag == "Player") {
            SimpleGUI.playerHealth = SimpleGUI.playerHealth - 10;
        }
        if (other.gameObject.tag == "hand") {
            SimpleGUI.playerHealth = SimpleGUI.playerHealth - 10;
        }

        if (other.gameObject.tag == "hit_head") {
            SimpleGUI.playerHealth = SimpleGUI.playerHealth - 10;
        }

        if (other.gameObject.tag == "Fireball") {
            SimpleGUI.playerHealth = SimpleGUI.playerHealth - 30;
            if (Application.loadedLevelName == "Level01") {
                // In the scene named Level01 the sound waits 0.4 s; in any other scene it plays at
                // once.
                Invoke("playSound", .4f);
            } else {
                AudioSource.PlayClipAtPoint(effecthitSound, cam.transform.position);
            }
        }
    }

    void playSound() {
        AudioSource.PlayClipAtPoint(effecthitSound, cam.transform.position);
    }

}
