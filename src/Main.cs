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
		// -1 is SleepTimeout.NeverSleep, which keeps the screen on during play.
		Screen.sleepTimeout=-1;
		if(Application.platform==RuntimePlatform.Android)
		{
			// Android uses a larger orthographic size so more of the road is visible.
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

		// A noadd value of 1 turns off every ad call here.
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

	/// <summary>
	/// A successful reward is added to totalScore and saved at once. Menu volume is restored in
	/// both branches.
	/// </summary>
	void OnV4VCResult (bool success, string name, int amount)
	{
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
		switch (mainstate) {
		case MainStates.MENU:
				SoundManager.Instance.PlayMenu();
				break;
		case MainStates.SETTINGS:
				SoundManager.Instance.PlayMenu ();
				break;
		case MainStates.TUTORIAL:
				break;
		case MainStates.GAME:
				SoundManager.Instance.PlayLevel ();
				break;
		case MainStates.GAMEOVER:
				SoundManager.Instance.PlayMenu ();
				break;
		}
	}

	public void CallAdFullScreen (int adNumber)
	{
		// No ads are shown when ads are disabled or when running in the Windows editor. Only the
		// iPhone player reaches the Nextpeer call.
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
		// This always reports false, so callers always take the non-Game Center path.
		return false;
	}


}
