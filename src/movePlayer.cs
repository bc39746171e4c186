/*
 * Drives one enemy. Each frame while the game is neither paused nor over, and this object is not
 * playing "Death - Forward", it turns the model toward the player about the vertical axis and
 * moves its Rigidbody forward. Within attackDist it sets its speed to zero, freezes the Rigidbody
 * and calls Attack every frame. Attack faces the target and plays the attack animation while the
 * player-target distance is between 10 and 100.
 */
using UnityEngine;

public class movePlayer : MonoBehaviour {

    public Transform player;
    public Transform model;
    public Transform target;
    public float speed;
    public AnimationClip moveAnim, attackAnim, upFromCrawl;
    public float localSpeed = 15.0f;
    public float attackDist = 5.0f;

    private float myTimer = 10.0f;

    void Start() {
        model.GetComponent<Animation>()[attackAnim.name].wrapMode = WrapMode.Loop;
        model.GetComponent<Animation>()[upFromCrawl.name].wrapMode = WrapMode.Once;
    }

    void Update() {
        if (!SimpleGUI.IsPause && !SimpleGUI.isGameOver && !GetComponent<Animation>().IsPlaying("Death - Forward")) {
            // Slowly turn the model to face the player
            model.rotation = Quaternion.Slerp(model.rotation,
              Quaternion.LookRotation(player.position - model.position),
              Time.deltaTime * 9);

            // Only rotate on the y axis
            model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);

            // Local forward scaled by localSpeed: at 15 and a 0.02 s frame the body moves 0.3
            // units.
            var moveDirection = model.TransformDirection(0, 0, localSpeed);
            GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position + moveDirection * Time.deltaTime);

            // If we are close enough, attack!
            if (Vector3.Distance(model.position, player.position) <= attackDist) {
                localSpeed = 0;
                Attack();
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            }
        }
    }


    void Attack() {
        Vector3 direction = target.position - transform.position;
        Quaternion rotation = Quaternion.LookRotation(direction * 2);
        rotation.x = 0;
        rotation.z = 0;
        transform.rotation = rotation;

        model.GetComponent<Animation>().Stop(moveAnim.name);
        model.GetComponent<Animation>()[attackAnim.name].speed = 1;
        if (Vector3.Distance(player.position, target.position) < 100 && Vector3.Distance(player.position, target.position) > 10) {

            if (transform.gameObject.name == "Alien_Generic2") {
                CapsuleCollider cap = transform.GetComponent<CapsuleCollider>();
                cap.height = .5f;
                cap.radius = .3f;
                // Only the object named Alien_Generic2 runs this countdown, and only while Attack
                // is called. From 10 to 9 s the rise from crawling plays, and from 9 to 6 s the
                // attack. After that neither is replayed, so the looping attack keeps running.
                myTimer = myTimer - Time.deltaTime;
                if (myTimer > 9 && myTimer < 10) {
                    model.GetComponent<Animation>().Play(upFromCrawl.name, PlayMode.StopAll);
                } else if (myTimer > 6 && myTimer < 9) {
                    model.GetComponent<Animation>().Play(attackAnim.name, PlayMode.StopAll);
                }
            } else
                model.GetComponent<Animation>().Play(attackAnim.name, PlayMode.StopAll);
        }
    }
}
