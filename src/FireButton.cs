/*
 * Runs a touch-driven rifle: it keeps a 30-round magazine, draws the ammo counter, fire and reload
 * buttons, and resolves each shot with a raycast. Update reads touches on the fire area, spends
 * rounds through Shoot and clears the static checkhitmul flag. The next OnGUI pass sees the flag,
 * resets it and calls checkhit, which plays the fire effects, raycasts and reacts to what was hit.
 * Reloading follows the M16_reload animation: while it plays, Update queues Reload, whose
 * isReloading flag lets a later frame refill the magazine, and BacktoGun restores the magazine
 * models.
 */
using UnityEngine;

public class FireButton : MonoBehaviour
{
	public GUISkin skin;
	/// <summary>
	/// Fire area tested against touch positions, rebuilt in OnGUI; touch positions count y from the
	/// screen bottom, so a y of 1% of the height puts it in the bottom-right corner.
	/// </summary>
	Rect rect;

	public static bool fireClicked;
	public GameObject Bullets;
	public Camera NormalCamera;
	public int BulletNum = 1;
	public int Spread;

	public Transform player;

	public Texture fire;
	public Texture fireSelect;
	public Texture Zoomtex;
	public Texture bulletTexture;
	public Texture reloadBtn;
	bool isReloading=false;
	/// <summary>
	/// Set by Shoot when it actually took a round, so checkhit still fires the shot that emptied
	/// the magazine; checkhit clears it.
	/// </summary>
	bool roundSpent;
	 GunHanddle gunhandle;
	public static bool checkhit1=true;
	 /// <summary>
	 /// Cleared by Update to request a shot; OnGUI sets it back to true and runs checkhit, so each
	 /// request is resolved once.
	 /// </summary>
	 public static bool checkhitmul=true;
	 private GameObject bloodEffect;
	 private GameObject muzzleEffect;
	private RaycastHit hit;
	private Ray ray;
	private GameObject concreteEffect;
	public GameObject prefabConcrete;
	public GameObject BulletHitGround;
	public GameObject cube;
	public GameObject prefebBlood;
	public GameObject muzzleFlash;
	public GameObject Bulletpack1;
	public GameObject Bulletpack2;
	public AudioClip FireSound;
	public AudioClip playerhitenemy;
	public AudioClip bullethitstoneSound;
	public AudioClip ReloadSound;
	Vector3 temp;
	public Camera cam;
	int ammo;

	public float LifeTimeBullet=5f;

public GameObject hitObject;
public GameObject attack_Sound;


	void Awake()
	{
		gunhandle= GetComponent(typeof(GunHanddle)) as GunHanddle;
	}
	// Use this for initialization
	void Start () {
		ammo = 30;
		checkhitmul=true;

		Time.timeScale = 1;
		// Ammo label size scales with screen width: a 1920-pixel-wide screen gives 96.
		skin.customStyles[1].fontSize = (int)(Screen.width * 0.05f);

		isReloading = false;
	}
	
	// Update is called once per frame
	void Update () {
			// True on every frame the reload animation plays, so a Reload is queued each of those
			// frames; the refill needs the animation still playing on the frame after Reload has
			// set isReloading.
			if(player.GetComponent<Animation>().IsPlaying("M16_reload"))
		{

			GameObject.Find("FPSCamera").GetComponent<Camera>().fieldOfView = 55;
			Invoke ("Reload", 0.8f);
			if(isReloading){
				ammo = 30;
				isReloading=false;
			}
			}
			if (!player.GetComponent<Animation>().IsPlaying("M16_reload")) {
			GameObject.Find("FPS_m16_01").GetComponent<Animation>().CrossFade ("M16_idle",0.5f,PlayMode.StopAll);
		}
		if (GameObject.Find("AS_ActionCamera").GetComponent<Camera>().enabled==false) {
		for (int fingerIndex = 0; fingerIndex < Input.touchCount; fingerIndex++) {
			Touch touch = Input.GetTouch (fingerIndex);
			if (rect.Contains (touch.position)) {
				// A fresh touch fires at once and drops any queued shot, so the 0.2-second repeat
				// below restarts from this tap.
				if (Input.GetTouch(fingerIndex).phase == TouchPhase.Began) {
					Shoot();
					checkhitmul=false;
					CancelInvoke("Shoot");
				}
			}
				// While a finger stays on the fire area, a Shoot is queued whenever none is
				// pending, giving one round every 0.2 seconds, and each queueing asks OnGUI for
				// one checkhit.
				if (rect.Contains(Input.GetTouch(fingerIndex).position) && !IsInvoking("Shoot")) 
			{
					checkhitmul=false;
					Invoke ("Shoot",0.2f);
				
			}
			// Lifting any finger, inside the area or not, stops the repeat.
			if(touch.phase == TouchPhase.Ended)
			{
				CancelInvoke("Shoot");
			}
		}
		}
	}
	
	void OnGUI() 
	{
		GUI.skin = skin;
		if ((SimpleGUI.IsPause==false)&&(SimpleGUI.isGameOver==false)&&(SimpleGUI.isLevelClear==false)) 
		{
			GUI.DrawTexture(new Rect((Screen.width*0.84f),(Screen.height*0.03f),(Screen.width*0.082f),(Screen.width*0.082f)*(128f/168f)),bulletTexture);
			GUI.Label (new Rect (Screen.width * 0.93f, Screen.height * 0.04f, Screen.width * 0.14f, Screen.width * 0.14f), "" + ammo,skin.customStyles[1]);
			if (ammo < 1) {
				if (GUI.Button(new Rect(Screen.width-Screen.width*0.15f,Screen.height-Screen.width*0.31f,(Screen.width * 0.15f),(Screen.width * 0.15f)),reloadBtn,skin.customStyles[0]))
					{
					// The reload button does nothing while BacktoGun is pending, so a new reload
					// waits until the magazine models are swapped back.
					if(IsInvoking("BacktoGun")==false){					
					GetComponent<AudioSource>().PlayOneShot(ReloadSound);
					player.GetComponent<Animation>().Play("M16_reload",PlayMode.StopAll);}
				}
			}
			if (GameObject.Find("AS_ActionCamera").GetComponent<Camera>().enabled==false) {
			rect=new Rect((Screen.width*0.84f),(Screen.height*0.01f),(Screen.width*0.12f),(Screen.width*0.12f));
			// The selected fire texture is drawn only in the pass that resolves a shot; clicking
			// the plain button does nothing, as firing comes from the touch loop.
			if(checkhitmul==false)
			{
				checkhitmul=true;
				GUI.DrawTexture(new Rect((Screen.width*0.85f),(Screen.height*0.76f),(Screen.width*0.12f),(Screen.width*0.15f)),fireSelect);
				checkhit();
			}
			else if(GUI.Button(new Rect((Screen.width-(Screen.width*0.15f)),(Screen.height-Screen.width*0.15f),(Screen.width*0.15f),(Screen.width*0.15f)),fire,skin.customStyles[0])) 
			{
			}
		}

			// In the Windows editor, holding left Control spends a round and resolves a shot on
			// each OnGUI call.
			if (Application.platform == RuntimePlatform.WindowsEditor && GameObject.Find("AS_ActionCamera").GetComponent<Camera>().enabled==false) 
			{
				// If the left Control key is held, fire.
				if (Input.GetKey (KeyCode.LeftControl)) {
					fireClicked = true;
					Shoot ();
					checkhit();
				} 
			}
	}
}
	void checkhit(){
		print("hitting enemy");
		// A tap spends its round in Shoot before this runs, so the last round still fires.
		if (ammo>0 || roundSpent) 
		{
			roundSpent = false;
			// The ray starts from the cube's pose and is replaced by a screen-centre ray from the
			// main camera when the FPS camera is on; hits past 300 units get no reaction.
			ray.origin = cube.transform.position;
			ray.direction = cube.transform.forward;
			player.GetComponent<Animation>()["M16_fire"].layer = 11;
			if(!player.GetComponent<Animation>().IsPlaying("M16_reload"))
			{
				player.GetComponent<Animation>().Play("M16_fire",PlayMode.StopAll);
				AudioSource.PlayClipAtPoint (FireSound, cam.transform.position);
				muzzleFlash.gameObject.SetActive (true);
				
				Invoke ("EffectFalse", 0.1f);
				Destroy(muzzleEffect,0.1f);

				if (GameObject.Find("FPSCamera").GetComponent<Camera>().enabled==true) {
					ray = Camera.main.ViewportPointToRay (new Vector3 (0.5f, 0.5f, 0));
				}
				if (Physics.Raycast(ray, out hit,300)) 
				{	
					Debug.DrawLine(cube.transform.position, hit.point, Color.blue);
					#region Enemy hit

					// hitObject holds only the latest hit, and ScriptOn destroys whatever it holds
					// when it runs, 0.75 seconds here and 0.7 for the name match below.
					if(hit.transform.gameObject.tag == "Enemy")
					{
						hit.transform.root.GetComponent<Animation>().Stop("Run_Rifle");
						AudioSource.PlayClipAtPoint(playerhitenemy, cam.transform.position);
						GetComponent<AudioSource>().PlayOneShot(playerhitenemy,2.0f);
						hit.transform.root.GetComponent<Animation>().CrossFade("Death",0.2f,PlayMode.StopAll);
						hitObject=hit.transform.gameObject;
						if(hit.transform.gameObject!=null)
						{
							Invoke("ScriptOn",0.75f);
						}
					}
					#endregion

					#region Alien_Generic3 hit
					 if(hit.transform.gameObject.name == "Alien_Generic3")
					{
						hit.transform.root.GetComponent<Animation>().Stop("Run");
						AudioSource.PlayClipAtPoint(playerhitenemy, cam.transform.position);
						GetComponent<AudioSource>().PlayOneShot(playerhitenemy,2.0f);
					 hit.transform.root.GetComponent<Animation>().CrossFade("Hit Right",0.2f,PlayMode.StopAll);
						hitObject=hit.transform.gameObject;
						if(hit.transform.gameObject!=null)
						{
							Invoke("ScriptOn",0.7f);
						}
					}
					#endregion

					// Projectiles spawn only when the ray hit something. Integer Random.Range
					// excludes its upper bound, so Spread 10 adds -0.010 to 0.009 per axis to the
					// camera's forward vector.
					for (int i=0; i<BulletNum;i++){
					if (Bullets) { // If the projectile object is assigned...
							Vector3 pos = NormalCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height/2, 0));
							// Create a projectile copy from the assigned object.
							GameObject bullet = (GameObject)Instantiate(Bullets,pos, NormalCamera.gameObject.transform.rotation);
		                    // Aim the created projectile with a small random spread.
							 bullet.transform.forward = NormalCamera.transform.forward + new Vector3 (Random.Range (-Spread, Spread), Random.Range (-Spread, Spread), Random.Range (-Spread, Spread)) * 0.001f;
							
							 Destroy(bullet,LifeTimeBullet);
					}					
					}

					// Destroyed Unity objects compare equal to null, so this also turns off
					// attack_Sound once ScriptOn has removed the last hit enemy.
					if(hitObject==null){
						attack_Sound.gameObject.SetActive(false);	
					}
					
					if (hit.collider.tag == "Rocks") 
					{
						concreteEffect = Instantiate(prefabConcrete, hit.point, transform.rotation) as GameObject;
						Destroy(concreteEffect, 0.3f);
						GetComponent<AudioSource>().PlayOneShot(bullethitstoneSound);
				
					}
					else if (hit.collider.tag == "Ground") 
					{
						concreteEffect = Instantiate(BulletHitGround, hit.point, transform.rotation) as GameObject;
						Destroy(concreteEffect,0.3f);
						GetComponent<AudioSource>().PlayOneShot(bullethitstoneSound);
					}
					
					else if (hit.collider.tag == "Fireball") 
					{
						Destroy(hit.collider.gameObject);

					}

				}
			}
		}
	}

	void Reload(){
		Bulletpack1.gameObject.SetActive (false);
		Bulletpack2.gameObject.SetActive (true);
		Invoke("BacktoGun",1.6f);
		isReloading = true;
	}

	/// <summary>
	/// Cancelling stops the Reload calls Update queued on later frames, which would otherwise swap
	/// the models again.
	/// </summary>
	void BacktoGun () {
		
		CancelInvoke("Reload");
		Bulletpack1.gameObject.SetActive (true);
		Bulletpack2.gameObject.SetActive (false);
	}

	void EffectFalse()
	{
		muzzleFlash.gameObject.SetActive (false);
	}

	// Takes the hit enemy out of play once its hit animation has run.
	void ScriptOn()
	{
		// Destroys the hit object's whole root, so the entire enemy goes, not only the collider
		// that was hit.
		Destroy (hitObject.transform.root.gameObject);
	}


	/// <summary>
	/// Only spends a round, never below zero and not during reload, and notes whether it did; the
	/// hit itself is handled in checkhit.
	/// </summary>
	void Shoot(){

			if(!player.GetComponent<Animation>().IsPlaying("M16_reload"))
			{
				// With 1 round left this sets roundSpent and leaves 0, so the following checkhit
				// fires; with 0 left nothing is spent and checkhit does nothing.
				roundSpent = ammo > 0;
				if(ammo >0)
					ammo = ammo - 1;
					}
	}
}
