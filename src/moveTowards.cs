/*
 * Each frame it moves ballEffect toward target by at most speed units per second, never past it,
 * and destroys this object half a second after it enters a trigger tagged wall.
 */
using UnityEngine;

public class moveTowards : MonoBehaviour {
    public Transform target;
    public float speed;
    public GameObject ballEffect;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        float step = speed * Time.deltaTime;
        ballEffect.transform.position = Vector3.MoveTowards(ballEffect.transform.position, target.position, step);
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "wall") {
            Destroy(gameObject, .5f);
        }
    }
}
