/*
 * Runs the top-level screen flow. Awake registers the singleton and sizes the camera for the
 * platform, and Start may show ads and opens the menu. Each frame, Update plays the matching music
 * and turns touches on GUIManager rects into mainstate changes. LevelManager runs the level only
 * while mainstate is GAME and sets GAMEOVER itself. A rewarded-video result adds its amount to
 * totalScore.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
	private static Main instance;
	public string URL_RATE = "https://itunes.apple.com/us/app/assault-on-zombie-highway/idYOUR_APP_ID?ls=1&mt=8"; 
	public MainStates mainstate;
	public enum MainStates
	{
		MENU,
		SELECTION,
		GAME,
		SETTINGS,
		TUTORIAL,
		GAMEOVER,
		SCORE
	}
	private bool gameCenter;
	public bool singlePlayer;
	public static Main Instance {
		get { return instance; }
	}

	void Awake ()
	{
		instance = this;
		// Keeps the screen on during play.
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		if(Application.platform==RuntimePlatform.Android)
		{
			// A larger orthographic size shows more of the world: 12 on Android, 10 on every other
			// platform.
			Camera.mainCamera.orthographicSize = 12;
		}else if(Application.platform==RuntimePlatform.IPhonePlayer)
		{
			Camera.mainCamera.orthographicSize = 10;
		}else
		{
			Camera.mainCamera.orthographicSize = 10;
		}
	}

	void Start ()
	{

		// Ads are skipped when noadd is 1.
		if (Preferences.Instance.noadd != 1) {
			AdsAPI.Instance.ShowAllAds ("main_menu");
			NextPeerManager.FLG_ShowAds();
			NextPeerManager.FLG_ShowAds();
			NextPeerManager.FLG_ShowAds();
		}
		mainstate= MainStates.MENU;
	}

	void OnVideoStarted ()
	{
	}


	void OnVideoFinished ()
	{
		Debug.Log ("OnVideoFinished");
	}

	void OnV4VCResult (bool success, string name, int amount)
	{
		// On success the amount is added to totalScore and saved at once; both branches set menu
		// music volume to 0.75.
		if (success) {
			Debug.Log ("OnVideoFinished");
			Debug.LogWarning ("V4VC SUCCESS: " + amount + " " + name);
			Preferences.Instance.totalScore += amount;
			Preferences.Instance.SaveConfigs ();
			SoundManager.Instance.Menu.volume = 0.75f;
		} else {
			Debug.LogWarning ("V4VC FAILED!");
			SoundManager.Instance.Menu.volume = 0.75f;
		}
	}

	void Update ()
	{
		GUIManager gui = GUIManager.Instance;
		InputManager input = InputManager.Instance;
		switch (mainstate) {
		case MainStates.MENU:
				SoundManager.Instance.PlayMenu();
				// The else-if chain lets at most one button act per frame, and the first match in
				// order wins.
				if (input.GetTouchOn (gui.GUI_MainMenu_Start))
					mainstate = MainStates.GAME;
				else if (input.GetTouchOn (gui.GUI_MainMenu_Settings))
					mainstate = MainStates.SETTINGS;
				else if (input.GetTouchOn (gui.GUI_MainMenu_Leaderboard))
					mainstate = MainStates.SCORE;
				break;
		case MainStates.SETTINGS:
				SoundManager.Instance.PlayMenu ();
				if (input.GetTouchOn (gui.GUI_Settings_Rate))
					Application.OpenURL (URL_RATE);
				else if (input.GetTouchOn (gui.GUI_Settings_Instruc))
					mainstate = MainStates.TUTORIAL;
				else if (input.GetTouchOn (gui.GUI_Settings_Back))
					mainstate = MainStates.MENU;
				else if (input.GetTouchOn (gui.GUI_Settings_MUSICON.pixelInset)) {
					// MUSICON and MUSICOFF share one rect.
					Preferences.Instance.musicEnabled = !Preferences.Instance.musicEnabled;
					Preferences.Instance.SaveConfigs ();
				}
				break;
		case MainStates.TUTORIAL:
				if (input.GetTouchOn (gui.GUI_TutorialButton))
					mainstate = MainStates.SETTINGS;
				break;
		case MainStates.GAME:
				SoundManager.Instance.PlayLevel ();
				// Leaving for MENU does not reset the level: LevelManager pauses in its current
				// state and resumes there when Start is touched.
				if (input.GetTouchOn (gui.GUI_MenuReturn.pixelInset))
					mainstate = MainStates.MENU;
				break;
		case MainStates.GAMEOVER:
				SoundManager.Instance.PlayMenu ();
				if (input.GetTouchOn (gui.GUI_GameOver_Back))
					mainstate = MainStates.MENU;
				else if (input.GetTouchOn (gui.GUI_GameOver_TRYAGAIN))
					mainstate = MainStates.GAME;
				break;
		case MainStates.SCORE:
				if (input.GetAnyTouch ())
					mainstate = MainStates.MENU;
				break;
		}
	}

	public void CallAdFullScreen (int adNumber)
	{
		// Returns early when noadd is 1 or in the Windows editor; only the iPhone player sets the
		// ad flag.
		if (Preferences.Instance.noadd == 1)
			return;
		if (Application.platform == RuntimePlatform.WindowsEditor)
			return;
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			NextPeerManager.FLG_ShowAds();
		}
	}

	public bool isGameCenterEnabled ()
	{
		return false;
	}


}
