/*
 * Sizes GUI textures and touch regions from the screen size and switches which ones show according
 * to the main game state. Awake registers the singleton and calls CalculeRects once, so the layout
 * keeps the screen size seen at startup. Every frame, Update first hides everything through Reset
 * and then enables only the elements for Main.Instance.mainstate. It also turns the road and fuel
 * objects on or off. The Rect regions are not drawn here; they are computed and exposed as public
 * screen-pixel areas.
 */
using UnityEngine;

/// <summary>
/// GUIManager
/// Singleton
/// 
/// - GUI_MainMenu; the active GUI for the Main Menu State.
/// - GUI_MainMenu_Start; touch region for the Start button.
/// - GUI_MainMenu_Settings; touch region for the Settings button.
/// - GUI_Score; the active GUI for the Score State.
/// - GUI_Tutorial; the active GUI for the Tutorial State.
/// - GameOver; the active GUI for the GameOver State.
/// </summary>
public class GUIManager : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake, so it is null until then, and a later instance's Awake replaces it.
	/// </summary>
	static GUIManager instance;
	public static GUIManager Instance{get{return instance;}}
	
	public GUITexture GUI_MainMenu;
	public GUITexture GUI_MainMenu_L;
	/// <summary>
	/// These regions are overwritten in CalculeRects, so any inspector value would be lost; they
	/// are hidden from the inspector.
	/// </summary>
	[HideInInspector]
	public Rect GUI_MainMenu_Start;
	[HideInInspector]
	public Rect GUI_MainMenu_Settings;
	[HideInInspector]
	public Rect GUI_MainMenu_More;
	[HideInInspector]
	public Rect GUI_MainMenu_Leaderboard;
	[HideInInspector]
	public Rect GUI_Settings_Rate;
	[HideInInspector]
	public Rect GUI_Settings_Instruc;
	[HideInInspector]
	public Rect GUI_Settings_Back;
	[HideInInspector]
	public Rect GUI_GameOver_Back;
	[HideInInspector]
	public Rect GUI_GameOver_TRYAGAIN;
	/// <summary>
	/// This field is not hidden, yet CalculeRects still overwrites it at Awake.
	/// </summary>
	public Rect GUI_TutorialButton; 

	public GUITexture GUI_Settings;
	public GUITexture GUI_Settings_FXON;
	public GUITexture GUI_Settings_FXOFF;
	public GUITexture GUI_Settings_MUSICON;
	public GUITexture GUI_Settings_MUSICOFF;
	public GUITexture GUI_Settings_Tutorial;

	public GUITexture GUI_Score;
	
	public GUITexture GUI_Tutorial;

	public GameObject GameOver;
	public GUITexture GUI_GameOver;
	public GUITexture GUI_GameOver_RESULT_BACKGROUND;
	public GUITexture GUI_GameOver_MAIN_MENU_BTN;
	public GUITexture GUI_GameOver_TRYAGAIN_BTN;
	public GUIText gameScore_GameOver;
	public GUIText totalScore_GameOver;

	public GUITexture GUI_Coin;
	public GUITexture GUI_MenuReturn;
	public GUIText GUI_GXCoin;

	public GUIText GUI_Score1;
	public GUIText GUI_Score2;
	public GUIText GUI_Score3;

	public GameObject road;
	public GameObject fuel;
	
	void Awake()
	{
		instance = this;
		CalculeRects();
	}
	
	void CalculeRects()
	{		
		GUI_MainMenu.pixelInset =  new Rect(0,0,Screen.width,Screen.height);
		GUI_MainMenu_L.pixelInset = GUI_MainMenu.pixelInset;
		
		// Reference layout size; pixel sizes become ratios of it. For a 640x960 screen, the Start
		// button is 640*(200/640)*0.65 = 130 wide and 960*(150/960)*0.65 = 97.5 high.
		const float baseW = 640f;
		const float baseH = 960f;
		//Main Menu
		//2 new botton
		float rW2 = 200f/baseW;
		float rH2 = 150f/baseH;

		// The four menu regions share one x at 17.5% of the width and step down by 7.5% of the
		// height, from 30% to 7.5%. Start is 0.65 of the base height; the others are 0.5.
		GUI_MainMenu_Start = new Rect(Screen.width*0.175f, Screen.height*0.3f, Screen.width*rW2*0.65f, Screen.height*rH2*0.65f);
		GUI_MainMenu_Settings = new Rect(Screen.width*0.175f, Screen.height*0.225f, Screen.width*rW2*0.65f, Screen.height*rH2*0.5f);
		GUI_MainMenu_More = new Rect(Screen.width*0.175f, Screen.height*0.15f, Screen.width*rW2*0.65f, Screen.height*rH2*0.5f);
		GUI_MainMenu_Leaderboard = new Rect(Screen.width*0.175f, Screen.height*0.075f, Screen.width*rW2*0.65f, Screen.height*rH2*0.5f);

		//Settings
		GUI_Settings.pixelInset = new Rect(GUI_MainMenu.pixelInset);

		//tutorial
		GUI_Tutorial.pixelInset = new Rect(GUI_MainMenu.pixelInset);
		// Covers the upper 80% of the screen. On a 960-high screen, y starts at 192 and the height
		// of 768 reaches the top.
		GUI_TutorialButton = new Rect(GUI_MainMenu.pixelInset.x, GUI_MainMenu.pixelInset.y + GUI_MainMenu.pixelInset.height*0.2f, GUI_MainMenu.pixelInset.width, GUI_MainMenu.pixelInset.height*0.8f);


		//GameOver
		GUI_GameOver.pixelInset = new Rect(Screen.width*(-0.25f), Screen.height*(-0.1f), (Screen.width/2), (Screen.height*0.1f));
		// Centred backdrop from -0.4W to +0.4W and from -0.225H to +0.225H.
		GUI_GameOver_RESULT_BACKGROUND.pixelInset = new Rect(Screen.width*(-0.4f),Screen.height*(-0.225f) ,Screen.width*0.8f, Screen.height*0.45f);
		// Try-again lies right of centre, from 0.025W to 0.475W; the main-menu button mirrors it
		// on the left.
		GUI_GameOver_TRYAGAIN_BTN.pixelInset = new Rect(Screen.width*0.025f, Screen.height*-0.05f, Screen.width*0.45f, Screen.height*0.1f);
		GUI_GameOver_MAIN_MENU_BTN.pixelInset = new Rect(Screen.width*(-0.475f), Screen.height*(-0.05f), Screen.width*0.45f, Screen.height*0.1f);
		// Unlike the insets above, these touch regions use absolute screen coordinates: the left
		// and right halves of a strip near the bottom.
		GUI_GameOver_Back = new Rect(Screen.width*0.05f, Screen.height*0.05f, Screen.width*0.4f, Screen.height*0.1f);
		GUI_GameOver_TRYAGAIN = new Rect(Screen.width*0.55f, Screen.height*0.05f, Screen.width*0.4f, Screen.height*0.1f);
		
		//Score
		GUI_Score.pixelInset = new Rect(GUI_MainMenu.pixelInset);

		//Settings
		float rFXONY = 500f/baseH;

		// On and off share one rect, so Update shows exactly one of them in place of the other.
		GUI_Settings_MUSICON.pixelInset = new Rect(Screen.width*0.325f, Screen.height*0.375f, Screen.width*0.35f, Screen.height*0.04f);
		GUI_Settings_MUSICOFF.pixelInset = new Rect(GUI_Settings_MUSICON.pixelInset);
		
		// Same x and size as the music toggle, at 500/960 of the height; on a 960 screen that
		// gives y=500, against 360 for music.
		GUI_Settings_FXON.pixelInset =  new Rect(GUI_Settings_MUSICON.pixelInset.x,Screen.height*rFXONY, GUI_Settings_MUSICON.pixelInset.width, GUI_Settings_MUSICON.pixelInset.height);
		GUI_Settings_FXOFF.pixelInset = new Rect(GUI_Settings_FXON.pixelInset);

		//New botton
		float rW5 = 340f/baseW;
		float rH5 = 70f/baseH;
		// The settings regions share a size of 340/640 of the width by 70/960 of the height. They
		// are stacked from top to bottom as Instruc (30%), Rate (22.5%) and Back (15%).
		GUI_Settings_Rate = new Rect(Screen.width*0.325f, Screen.height*0.225f, Screen.width*rW5, Screen.height*rH5);
		
		GUI_Settings_Instruc = new Rect(Screen.width*0.325f, Screen.height*0.3f, GUI_Settings_Rate.width,GUI_Settings_Rate.height);
		
		GUI_Settings_Back = new Rect(Screen.width*0.325f, Screen.height*0.15f, GUI_Settings_Rate.width,GUI_Settings_Rate.height);

		//Coin

		float rCW = 0.125f;
		// Both dimensions come from the height, with the top flush to the screen top. On a 960
		// screen this gives 120x60 at y=900.
		GUI_Coin.pixelInset = new Rect(Screen.width*0.01f, Screen.height-Screen.height*rCW/2f, Screen.height*rCW, Screen.height*rCW/2f);
		// The coin count sits right of the icon with a gap of 1% of the width, at 85% of the
		// icon's height.
		GUI_GXCoin.pixelOffset = new Vector2(GUI_Coin.pixelInset.xMax + Screen.width*0.01f , GUI_Coin.pixelInset.y + GUI_Coin.pixelInset.height*0.85f);

		// Bottom-right corner, half the More region's size, with a margin of 0.5% of the width.
		GUI_MenuReturn.pixelInset = new Rect(Screen.width-Screen.width*0.005f-(GUI_MainMenu_More.width/2), 0f, (GUI_MainMenu_More.width/2), (GUI_MainMenu_More.height/2));

		//Score
		float rSW = 300f/baseW;
		float rStart = 580f/baseH;
		float rSStep = 420f/baseH;
		float rSStep2 = 500f/baseH;

		// All three lines share one x; rank 1 is highest at 580/960, then 500 and 420.
		GUI_Score1.pixelOffset = new Vector2(Screen.width*rSW, Screen.height*rStart);
		GUI_Score2.pixelOffset = new Vector2(Screen.width*rSW, Screen.height*rSStep2);
		GUI_Score3.pixelOffset = new Vector2(Screen.width*rSW, Screen.height*rSStep);
	}

	void Reset()
	{
		GUI_MainMenu.enabled = false;
		GUI_MainMenu_L.enabled = false;
		GUI_Tutorial.enabled = false;
		GUI_Settings.enabled = false;

		GUI_Settings_FXON.enabled = false;
		GUI_Settings_FXOFF.enabled = false;
		GUI_Settings_MUSICON.enabled = false;
		GUI_Settings_MUSICOFF.enabled = false;
		GUI_Settings_Tutorial.enabled = false;
		
		GUI_Coin.enabled = false;
		GUI_GXCoin.enabled = false;
		GUI_MenuReturn.enabled = false;
		GameOver.SetActive(false);

		GUI_Score.enabled = false;

		GUI_Score1.enabled = false;
		GUI_Score2.enabled = false;
		GUI_Score3.enabled = false;
	}
	
	void Update()
	{
		// Hiding first keeps only the current state's elements visible; a state with no branch
		// below shows none of them.
		Reset();
		//Main Menu
		if(Main.Instance.mainstate == Main.MainStates.MENU)
		{
			road.SetActive(false);
			fuel.SetActive(false);
			// Both menu textures use the same inset; the Game Center check only picks which one is
			// shown.
			if (Main.Instance.isGameCenterEnabled())
			{
				GUI_MainMenu_L.enabled = true;
			}
			else 
			{
				GUI_MainMenu.enabled = true;
			}
		}
		else if(Main.Instance.mainstate == Main.MainStates.SETTINGS)
		{
			GUI_Settings.enabled = true;
			road.SetActive(false);
			fuel.SetActive(false);
			// Only the music toggle is shown here; the FX textures stay disabled from Reset.
			if(Preferences.Instance.musicEnabled)
				GUI_Settings_MUSICON.enabled = true;
			else
				GUI_Settings_MUSICOFF.enabled = true;
		}
		else if(Main.Instance.mainstate == Main.MainStates.TUTORIAL)
		{
			GUI_Tutorial.enabled = true;
			fuel.SetActive(false);
		}else if(Main.Instance.mainstate == Main.MainStates.GAME)
		{
			road.SetActive(true);
			fuel.SetActive(true);
			GUI_Coin.enabled = true;
			GUI_GXCoin.enabled = true;
			// Outside the level's GAME state the text is not refreshed and keeps its last value.
			if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME)
			{
				GUI_GXCoin.text = ""+Player.Instance.Coins;
			}
			GUI_MenuReturn.enabled = true;
			Debug.Log ("4");
		}
		else if(Main.Instance.mainstate == Main.MainStates.GAMEOVER)
		{
			GameOver.SetActive(true);
			fuel.SetActive(false);
			totalScore_GameOver.text = ""+Preferences.Instance.totalScore;
			gameScore_GameOver.text = ""+Player.Instance.Coins;
			// Checked every GAMEOVER frame, so the flag is cleared as soon as this state is seen.
			if (NextPeerManager.gameStart)
			{
				NextPeerManager.gameStart = false;
			}
		}
		else if(Main.Instance.mainstate == Main.MainStates.SCORE)
		{
			fuel.SetActive(false);
			GUI_Score.enabled = true;
			GUI_Score1.enabled = true;
			GUI_Score2.enabled = true;
			GUI_Score3.enabled = true;
			// The score array needs at least three entries, or indexing throws.
			GUI_Score1.text = "1 ... "+ Preferences.Instance.score[0];
			GUI_Score2.text = "2 ... "+ Preferences.Instance.score[1];
			GUI_Score3.text = "3 ... "+ Preferences.Instance.score[2];

		}
	}
}
