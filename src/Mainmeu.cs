/*
 * Draws the main menu with immediate-mode GUI as one of four views: a quit dialog, the main
 * buttons, a help screen or a settings panel. The flags isQuit, help and setting choose the view,
 * and mainButtons gates all drawing. Start turns the "MusicOn" and "SoundOn" preferences into
 * "True" or "False", sets the listener volume and asks AdsManager for a banner and an
 * interstitial. Update maps Escape onto the flags. OnGUI reads the flags each frame, and its
 * buttons change them or save preferences at once.
 */
using UnityEngine;
using UnityEngine.UI;


public class Mainmeu : MonoBehaviour
{


	public GUISkin skin;
	public Texture Logo;
	
	public Texture texQuit;
	public Texture settingtex;
	bool setting;
	public Texture okTex;
	public Texture backTex;
	public Texture yes;
	public Texture no;
	public Texture soundtext;
	public Texture musictext;
	public GameObject bgmusic;
	/// <summary>
	/// Static, so the dialog state is shared by every instance and outlives this object.
	/// </summary>
	public static bool isQuit = false;
	public static int skybox;
	public static int directionallight;
	public bool mainButtons = true;

	bool help ;
	public Texture helptex ;

	Rect rectTryMe;

	public static bool playBtnAdShow = true;
	// Use this for initialization
	void Start ()
	{
		// Square at the bottom-left corner whose side is 25.6% of screen height, e.g. 1080 pixels
		// high gives side 276.48 at y 803.52.
		rectTryMe = new Rect(0,Screen.height-Screen.height * 0.256f,Screen.height * 0.256f,Screen.height * 0.256f);

		AdsManager.SharedObject().ShowBanner ();
		AdsManager.SharedObject().ShowAdmobInterstitial ();				
		
		// An unset key reads as an empty string, so on first run music defaults to on.
		if (PlayerPrefs.GetString("MusicOn")==string.Empty)
		{
			PlayerPrefs.SetString("MusicOn","True");
		}


		// Any value other than "False" is rewritten as "True", so the exact comparisons in OnGUI
		// only ever meet these two strings.
		if(PlayerPrefs.GetString("MusicOn")== "False")
		{
			PlayerPrefs.SetString( "MusicOn", "False");
			PlayerPrefs.Save();

			AudioListener.volume=0f;

		}else
		{
			PlayerPrefs.SetString( "MusicOn", "True");
			PlayerPrefs.Save();

			AudioListener.volume=1;
		}
		
		if(PlayerPrefs.GetString("SoundOn")== "False")
		{
			PlayerPrefs.SetString( "SoundOn", "False");
			PlayerPrefs.Save();
		}else
		{
			PlayerPrefs.SetString( "SoundOn", "True");
			PlayerPrefs.Save();
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{


		// Escape closes the top view first: help, then settings. With neither open, it toggles the
		// quit dialog and requests a Unity Ads video if mainButtons is set, and otherwise only
		// sets mainButtons again.
		if(Input.GetKeyUp(KeyCode.Escape))
		{

			if(!help && !setting)
			{
				if(mainButtons)
				{
				isQuit = !isQuit;


				
				AdsManager.SharedObject ().ShowUnityADS ();

				}else
				{
					mainButtons = true;
				}
			}else if(help)
			{
				help = !help;
			}else if(setting)
			{
				setting = !setting;
			}
		
		}
		
	}
	
	public void OnGUI()
	{
		if (mainButtons) 
		{
			if(skin)
				GUI.skin = skin;
			
			
			// The quit dialog replaces every other view while isQuit holds.
			if (isQuit)
			{
				GUI.DrawTexture(new Rect(Screen.width * 0.2f,Screen.height * 0.15f,Screen.width * 0.6f,Screen.height * 0.7f),texQuit);
				
				// Buttons have empty content, so their look comes only from the indexed custom
				// style of the skin.
				if (GUI.Button(new Rect(Screen.width * 0.3f,Screen.height * 0.45f,Screen.width * 0.17f,Screen.height * 0.15f),"",skin.customStyles[19]))
				{

					Application.Quit();
				}			
				if (GUI.Button(new Rect(Screen.width * 0.55f,Screen.height * 0.45f,Screen.width * 0.17f,Screen.height * 0.15f), "", skin.customStyles[20]))
				{


					isQuit = false;
					
				}
				
			}
			else
			{
			// The main buttons appear only with no overlay open, while help and settings are drawn
			// by their own checks below.
			if(!setting && !help)
			{

				GUI.DrawTexture(new Rect(Screen.width * 0.01f,Screen.height * 0.13f,Screen.width * 0.57f,Screen.height *0.33f),Logo);
						
				
				
				// Height is taken from screen width to keep the shape, e.g. 1920 wide gives 460.8
				// by 192.
				if (GUI.Button(new Rect(Screen.width * 0.3f,Screen.height * 0.8f,Screen.width * 0.24f,Screen.width * 0.1f), "", skin.customStyles[10]))
				{

					Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
					

				}
				if (GUI.Button(new Rect(Screen.width * 0,Screen.height * 0.8f,Screen.width * 0.24f,Screen.width * 0.1f),"", skin.customStyles[11]))
				{


					SocialNetworks.ShareURL("Modern Sniper Kill Shot","https://play.google.com/store/apps/developer?id=Example+Studio");

					
				}
				
				if (GUI.Button(new Rect(Screen.width * 0,Screen.height * 0.63f,Screen.width * 0.24f,Screen.width * 0.1f),"", skin.customStyles[12]))
				{


					setting = true;
					
				}
				
				if (GUI.Button(new Rect(Screen.width * 0.3f,Screen.height * 0.63f,Screen.width * 0.24f,Screen.width *0.1f),"", skin.customStyles[13]))
				{
					help = true;
					
				}

				if (GUI.Button(new Rect(Screen.width * 0.7f,Screen.height * 0.85f,Screen.width * 0.25f, Screen.width * 0.09f), "", skin.customStyles[14]))
				{

					// The spinner starts before the synchronous level load, so it shows while the
					// load blocks.
					Load ();

					Application.LoadLevel ("Level01");
				}
				
				
			}
			if(help)
			{
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),helptex);
				if (GUI.Button(new Rect(Screen.width * 0.15f,Screen.height * 0.78f,Screen.width * 0.15f,Screen.height * 0.2f), "", skin.customStyles[21]))
				{
					help = false;

					
				}

			}
			if(setting)
			{
				GUI.DrawTexture(new Rect(Screen.width * 0.2f,Screen.height * 0.15f,Screen.width * 0.6f,Screen.height * 0.7f),settingtex);
				
				GUI.DrawTexture(new Rect(Screen.width * 0.25f,Screen.height * 0.41f,Screen.width * 0.25f,Screen.height * 0.1f),soundtext);
				GUI.DrawTexture(new Rect(Screen.width * 0.25f,Screen.height * 0.61f,Screen.width * 0.25f,Screen.height * 0.1f),musictext);
				
				
				// The button shows the current state, and clicking saves the opposite value, so
				// the next OnGUI pass draws the other style.
				if( PlayerPrefs.GetString("SoundOn") == "True" )
				{
					if (GUI.Button(new Rect(Screen.width * 0.58f,Screen.height * 0.4f,Screen.height * 0.22f,Screen.height * 0.1f),"",skin.customStyles[17]))
					{
						PlayerPrefs.SetString("SoundOn","False");
						PlayerPrefs.Save();
						
					}
				}else 
				{
					if (GUI.Button(new Rect(Screen.width * 0.58f,Screen.height * 0.4f,Screen.height * 0.22f,Screen.height * 0.1f), "",skin.customStyles[18]))
					{
						PlayerPrefs.SetString("SoundOn","True");
						PlayerPrefs.Save();
						
					}
				}

				if( PlayerPrefs.GetString("MusicOn") == "True" )
				{
					if (GUI.Button(new Rect(Screen.width * 0.58f,Screen.height * 0.6f,Screen.height * 0.22f,Screen.height * 0.1f),"",skin.customStyles[15]))
					{	
						// Pausing the listener silences all audio, not only music.
						AudioListener.pause = true;
						PlayerPrefs.SetString("MusicOn","False");
						PlayerPrefs.Save();

						
					}
				}else 
				{
					if (GUI.Button(new Rect(Screen.width * 0.58f,Screen.height * 0.6f,Screen.height * 0.22f,Screen.height * 0.1f),"",skin.customStyles[16]))
					{
						AudioListener.pause = false;
						// Restores full volume, undoing the zero that Start sets when music was
						// saved as off.
						AudioListener.volume = 1;

						PlayerPrefs.SetString("MusicOn","True");
						PlayerPrefs.Save();
					
						
					}
				}


				if (GUI.Button(new Rect(Screen.width * 0.75f,Screen.height * 0.15f,Screen.height * 0.35f,Screen.height * 0.1f),okTex , skin.customStyles[0]))
				{
					setting = false;
				}

				// Changes the label style of the active skin, so the alignment stays after the
				// panel closes.
				GUI.skin.label.alignment = TextAnchor.MiddleCenter;


			}
			}
		}

		
	}

	void Load ()
	{
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();
	}



	
}
