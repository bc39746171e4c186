/*
 * Update chases the player until the model is within attackDist, then stops it, freezes its
 * Rigidbody and calls Attack every frame. Attack starts a 0.5 s repeat of Anim when Player1 lies
 * in its distance band and cancels it otherwise. Each Anim tick logs, spawns a short muzzle flash,
 * raycasts up to 2000 units toward Player1 and, on a Player-tagged hit, logs again and takes 1.5
 * from SimpleGUI.playerHealth. tempspeed restores the speed that attack range zeroes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EnemyAI3 : MonoBehaviour {
	//Static

	public static bool isEnemyHitPlayer = false;
	/// <summary>
	/// Each enemy's own flag, set while its firing repeat runs.
	/// </summary>
	public bool isAttackAnimationStart = false;
	public static float currentHealth = 0;
	public static bool startEnemyPlayerAttack = false;

	//External

	public Transform player;
	public Transform target;
	public Transform model;
	public GameObject muzzelFlash;
	public GameObject muzzelFlashPosition;
	public AnimationClip moveAnim;
	public AnimationClip attackAnim;
	public AnimationClip dieAnim;
	public AnimationClip idleAnim;

	//Internal

	private float tempspeed;
	private bool isEnemyHit = false;
	private bool isEnemyRun = false;
	private int randomHit;

	//Speed

	public float localSpeed = 9f;
	private float damage = 0.5f;
	private float attackDist = 5f;
	private float midDist = 27f;

	private Vector3 fwd;
	private RaycastHit hit;

	public Quaternion rotation;

	void Start () {
		// Stores the starting speed so it can be restored after attack range sets localSpeed to 0.
		tempspeed = localSpeed;
		model.GetComponent<Animation> () [moveAnim.name].wrapMode = WrapMode.Loop;
		model.GetComponent<Animation> () [attackAnim.name].wrapMode = WrapMode.Once;
		model.GetComponent<Animation> () [idleAnim.name].wrapMode = WrapMode.Once;
		// Layers here are idle 15, move 9 and attack 10, though Attack drops the attack clip to
		// layer 1 on each call.
		model.GetComponent<Animation> () [idleAnim.name].layer = 15;
		model.GetComponent<Animation> () [moveAnim.name].layer = 9;
		model.GetComponent<Animation> () [attackAnim.name].layer = 10;
	}

	void Update () {

		//Run Near

		if (Vector3.Distance (model.position, player.position) > attackDist) {
			// During a clip named Death the model doesn't steer or move; only the attack clip is
			// stopped.
			if (model.GetComponent<Animation> ().IsPlaying ("Death")) {
				model.GetComponent<Animation> ().Stop (attackAnim.name);
			} else {

				EnemyAI3.isEnemyHitPlayer = false;
				// deltaTime * 9 makes each 0.02 s frame close about 18% of the angle to the
				// player.
				model.rotation = Quaternion.Slerp (model.rotation, Quaternion.LookRotation (player.position - model.position), Time.deltaTime * 9f);
				model.eulerAngles = new Vector3 (0f, model.eulerAngles.y, 0f);
				// The vector has length localSpeed along the model's forward, so 9 at 0.02 s moves
				// 0.18 units. The first frame out of range moves nothing, since localSpeed is
				// restored only later in that frame.
				fwd = model.TransformDirection (0.0f, 0.0f, localSpeed);
				GetComponent<Rigidbody> ().MovePosition (GetComponent<Rigidbody> ().position + (fwd * Time.deltaTime));
				if (!model.GetComponent<Animation> ().IsPlaying ("Death")) {
					model.GetComponent<Animation> ().Play (moveAnim.name);
				}

			}
			if (!isEnemyRun) {
				isEnemyRun = true;
				// isEnemyRun is never reset, so this fires once per component.
				Invoke ("EnemyRun", 0.1f);
			}
		}

		//Attack

		if (Vector3.Distance (model.position, player.position) <= attackDist) {
			localSpeed = 0;
			Attack ();
			// Frozen in attack range; the else branch frees it once the player is out of range.
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
		} else {
			localSpeed = tempspeed;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
		}
	}

	void idle(){
		model.GetComponent<Animation> ().Stop (moveAnim.name);
		model.GetComponent<Animation> ().Play (idleAnim.name);
	}

	void Attack () {

		target = GameObject.Find ("Player1").transform; //Find Player

		Vector3 dir = target.position - transform.position;
		// Scaling by 2 keeps the direction, and zeroing x and z keeps the turn about the vertical
		// axis.
		Quaternion rotation = Quaternion.LookRotation (dir*2);
		rotation.x = 0;
		rotation.z = 0;
		transform.rotation = rotation;

		model.GetComponent<Animation> ().Stop (moveAnim.name);
		model.GetComponent<Animation> () [attackAnim.name].speed = 0.7f;

		//Rifle

		if (Vector3.Distance (player.position, target.position) < 3500 && Vector3.Distance (player.position, target.position) > 10) {
			if (!model.GetComponent<Animation> ().IsPlaying ("Death")) {
				model.GetComponent<Animation> ().Play (attackAnim.name, PlayMode.StopAll);
			if (model.GetComponent<Animation> ().IsPlaying (attackAnim.name) && !isAttackAnimationStart) {
					// Anim runs every 0.5 s until the else branch below cancels it, and Anim
					// checks the clip itself.
					InvokeRepeating ("Anim", 0f, 0.5f);
					isAttackAnimationStart = true;
				}
			}
		} else{
			if (!model.GetComponent<Animation> ().IsPlaying ("Death")) {
				model.GetComponent<Animation> ().Play (idleAnim.name, PlayMode.StopAll);
				isAttackAnimationStart = false;
				CancelInvoke ("Anim");
			}
		}

		model.GetComponent<Animation> () [attackAnim.name].layer = 1; 

	}

	void EnemyHitPlayer(){
		// The int overload excludes 2, so randomHit is 0 or 1.
		randomHit = Random.Range(0,2);
	}
	void EnemyRun(){
	}

	void Anim(){
		// Logs on every 0.5 s tick, including ticks when the attack clip isn't playing and nothing
		// fires.
		print ("attack");
		if(model.GetComponent<Animation> ().IsPlaying (attackAnim.name)){
			GameObject flash = (GameObject)Instantiate (muzzelFlash, muzzelFlashPosition.transform.position, muzzelFlashPosition.transform.rotation);
			Destroy (flash, 0.07f);
			Vector3 direction = GameObject.Find("Player1").transform.position - transform.position;


			// Unlike the 3500 firing band, the ray reaches only 2000 units, and it stops at the
			// first collider, so cover blocks the 1.5 damage.
			if (Physics.Raycast(transform.position, direction, out hit,2000)){

				if(hit.collider.tag=="Player"){
					print ("hit");
					SimpleGUI.playerHealth -= 1.5f;

					// Used only to draw the debug shot and its reflection off the hit surface.
					Vector3 pos = hit.point - transform.position;
					Vector3 reflect = Vector3.Reflect(pos, hit.normal);

					Debug.DrawLine(transform.position,hit.point,Color.red);
					Debug.DrawRay(hit.point, reflect, Color.green);
				}
			}


		}


	}
}
