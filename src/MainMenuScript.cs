/*
 * Runs the main menu: Start shows a top banner ad and normalises the music and sound preferences,
 * Update maps Escape to the quit dialog and applies the SoundOff preference to global volume, and
 * OnGUI draws the panels chosen by the isMenu, isHelp, isSetting and isQuit flags. Those flags are
 * the state shared between Update and OnGUI; a button click changes them and the next frame draws
 * the new panel. Play destroys the banner before loading scene 1.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class MainMenuScript : MonoBehaviour {
		
		public GUISkin AllButtons;
		public Texture ExitDailogBG;
		public Texture SettingDailogBG;
		public Texture HelpImage;
		public Texture BackgroundMenu;
		[HideInInspector]
		public  bool  isQuit=false;
		[HideInInspector]
		public  bool  isMenu=true;
		[HideInInspector]
		public  bool  isHelp=false;
		[HideInInspector]
		public  bool  isSetting=false;
		
		BannerView banner;
		
		/// <summary>
		/// Screen size is read once when the component is created; every GUI rect below is a
		/// fraction of these two values.
		/// </summary>
		private float SW=Screen.width;
		private float SH=Screen.height;
		
		void Start () {
		
				Time.timeScale=1;

				// RequestBanner must run first, since banner is null until it creates the view.
				RequestBanner ();

				banner.Show();

				// Any stored value other than "False", including an unset key, is rewritten as
				// "True", so the key always ends up holding one of two strings.
				if(PlayerPrefs.GetString("MusicOn")=="False")
				{
					PlayerPrefs.SetString("MusicOn","False");
					PlayerPrefs.Save();
				}
				else 
				{
					PlayerPrefs.SetString("MusicOn","True");
					PlayerPrefs.Save();
				}
				if(PlayerPrefs.GetString("SoundOn")=="False")
				{
					PlayerPrefs.SetString("SoundOn","False");
					PlayerPrefs.Save();
				}
				else 
				{
					PlayerPrefs.SetString("SoundOn","True");
					PlayerPrefs.Save();
				}
		}
		
		private void RequestBanner()
		
		{
				string adUnitId = "YOUR_AD_UNIT_ID";
				
				// Create a 320x50 banner at the top of the screen.
				banner = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
				
				// Create an empty ad request.
				AdRequest request = new AdRequest.Builder().Build();
			
				// Load the banner with the request.
				banner.LoadAd(request);
		}
		void Update(){
			
				// Escape with neither help nor settings open toggles between menu and quit dialog;
				// with either open it closes both and returns to the menu.
				if(Input.GetKeyDown (KeyCode.Escape) &&  (isHelp==false) && (isSetting==false)){
					isQuit=!isQuit;
					isMenu = !isMenu;
				}
				 else if(Input.GetKeyDown (KeyCode.Escape)){
						isSetting=false;
						isHelp=false;
						isMenu = true;
				}
				// SoundOff 1 mutes and 0 unmutes all audio; any other value leaves the volume as
				// it is.
				if(PlayerPrefs.GetInt("SoundOff")==1)
				{
					 AudioListener.volume=0;
				}
				else if(PlayerPrefs.GetInt("SoundOff")==0)
				{
					 AudioListener.volume=1;
				}
		}
		void OnGUI(){
		
				GUI.skin = AllButtons;
			
				if(isHelp){
					
						GUI.DrawTexture(new Rect(0,0,SW,SH),HelpImage);
						if(GUI.Button(new Rect(SW*0.85f,SH*0.05f,SH*0.2f,SH*0.14f) ,"" ,AllButtons.customStyles[17])){

									isHelp=false;
									isMenu = true;
						}
				}
			
				if(isSetting){
					
						if(GUI.Button(new Rect(SW*0.85f,SH*0.05f,SH*0.2f,SH*0.14f) ,"" ,AllButtons.customStyles[17])){
					
									isSetting=false;
									isMenu = true;
						}

				}
			
				if(isMenu){
					
						GUI.DrawTexture(new Rect(0,0,SW,SH),BackgroundMenu);

						// Example on a 1280x720 screen: this button sits at x 422.4, y 273.6 with
						// size 416 by 72; the rest of the column steps down by 0.12 of the height.
						if(GUI.Button(new Rect(SW*0.33f,SH*0.38f,SW*0.325f,SH*0.1f) ,"" ,AllButtons.customStyles[0])){
							    banner.Destroy();
								Application.LoadLevel(1);
						}
					
						if(GUI.Button(new Rect(SW*0.33f,SH*0.50f,SW*0.325f,SH*0.1f) ,"" ,AllButtons.customStyles[1])){
					
								isHelp=true;
								isMenu = false;
						}
						if(GUI.Button(new Rect(SW*0.33f,SH*0.62f,SW*0.325f,SH*0.1f) ,"" ,AllButtons.customStyles[2])){
							Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
						}
						if(GUI.Button(new Rect(SW*0.33f,SH*0.74f,SW*0.325f,SH*0.1f) ,"" ,AllButtons.customStyles[3])){
							Application.OpenURL("http://www.facebook.com/sharer.php?u='https://play.google.com/store/apps/details?id=com.examplestudio.motorcycle.ride.Thriller");
						}
						if(PlayerPrefs.GetInt("SoundOff")==0)
						{
								// Width and height both use SW, so the sound toggle stays square;
								// its style and the value it writes swap with the stored state.
								if(GUI.Button(new Rect(SW*0.88f,SH*0.07f,SW*0.075f,SW*0.075f) ,"" ,AllButtons.customStyles[7])){
									PlayerPrefs.SetInt("SoundOff",1);
									PlayerPrefs.Save();
									Debug.Log("*");
								}	
						}
						else
						{
								if(GUI.Button(new Rect(SW*0.88f,SH*0.07f,SW*0.075f,SW*0.075f) ,"" ,AllButtons.customStyles[6])){
									PlayerPrefs.SetInt("SoundOff",0);
									PlayerPrefs.Save();
									Debug.Log("-");
								}	
						}
				}
				if(isQuit)
				{
						// Clearing isMenu every frame keeps the menu panel from drawing on the
						// following frames while the dialog is open.
						isMenu = false;
						GUI.DrawTexture(new Rect(0,0,SW,SH),BackgroundMenu);
						GUI.DrawTexture(new Rect(SW*0.305f,SW*0.05f,SW*0.375f,SW*0.517f),ExitDailogBG);
						if(GUI.Button(new Rect(SW*0.33f,SH*0.4f,SW*0.325f,SH*0.1f) ,"" ,AllButtons.customStyles[4])){
							 	Application.Quit();
						}
						if(GUI.Button(new Rect(SW*0.33f,SH*0.6f,SW*0.325f,SH*0.1f) ,"" ,AllButtons.customStyles[5])){
							 	isQuit = false;
								isMenu = true;
						}
				}
		}
	}
