/*
 * Tests of the menus, input, music, score table and ads, each on a fresh scene from SceneTest.
 * Buttons are pressed by tapping the centre of their Rect through Example.Run. Results are read
 * from the status line, from Preferences and SoundManager, and from what the game prints to
 * standard error, which SceneTest gathers in log. Load builds the scene again over the same
 * PlayerPrefs folder, so it acts as a restart that shows what was saved.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class ScreenTests : SceneTest
{
	static GUIManager Gui { get { return GUIManager.Instance; } }

	[Fact]
	public void ButtonsWalkTheScreens()
	{
		Engine.Frame();
		// Before any tap only the main menu is shown, with Main's state printed before
		// LevelManager's.
		Assert.Equal("MENU LOAD | GUI_MainMenu", Example.Status());
		Assert.StartsWith("SETTINGS LOAD | GUI_Settings GUI_Settings_MUSICON", Tap(Gui.GUI_MainMenu_Settings));
		Assert.StartsWith("SETTINGS", Tap(Gui.GUI_Settings_Rate));
		// Application.OpenURL prints the link to standard error, so it turns up in log.
		Assert.Contains(Main.Instance.URL_RATE, log.ToString());
		Assert.StartsWith("TUTORIAL LOAD | GUI_Tutorial", Tap(Gui.GUI_Settings_Instruc));
		Assert.StartsWith("SETTINGS", Tap(Gui.GUI_TutorialButton));
		Assert.StartsWith("MENU", Tap(Gui.GUI_Settings_Back));
		Assert.StartsWith("SCORE LOAD | GUI_Score", Tap(Gui.GUI_MainMenu_Leaderboard));
		Assert.StartsWith("MENU", Example.Run("press Return"));
		Assert.StartsWith("GAME GAME", Tap(Gui.GUI_MainMenu_Start));
		// GUI_MenuReturn is a GUITexture, so its pixelInset gives the Rect to tap.
		Assert.StartsWith("MENU", Tap(Gui.GUI_MenuReturn.pixelInset));
		// Q is no KeyCode and wait has no number, so Run answers a complaint and runs no frame.
		Assert.StartsWith("?", Example.Run("press Q"));
		Assert.StartsWith("?", Example.Run("wait"));
	}

	[Fact]
	public void GameOverButtonsLeadToTheMenuOrANewRun()
	{
		StartRun();
		EndRun();
		// Try again is expected to show LOAD for one frame before the level's state becomes GAME.
		Assert.StartsWith("GAME LOAD", Tap(Gui.GUI_GameOver_TRYAGAIN));
		Assert.StartsWith("GAME GAME", Example.Run("wait 0.05"));
		EndRun();
		Assert.StartsWith("MENU", Tap(Gui.GUI_GameOver_Back));
	}

	[Fact]
	public void TouchCountsOnlyWhenItBeginsInsideAndMouseOnlyWithoutTouches()
	{
		Rect region = new Rect(500, 600, 100, 100);
		bool Touch(Vector2 at, TouchPhase phase)
		{
			// Each frame ends with Input.Clear, so every touch is judged on its own.
			Engine.Frame();
			Input.Tap(at, phase);
			return InputManager.Instance.GetTouchOn(region);
		}
		Assert.True(Touch(new Vector2(550, 650), TouchPhase.Began));
		Assert.False(Touch(new Vector2(550, 650), TouchPhase.Moved));
		// Worked edges: the region spans x 500 to 600 and y 600 to 700; x 500 is xMin and y 700 is
		// yMax, and both are expected to fall outside.
		Assert.False(Touch(new Vector2(500, 650), TouchPhase.Began));
		Assert.False(Touch(new Vector2(550, 700), TouchPhase.Began));
		// No frame has run since the last Tap, so a touch is still down and the click is expected
		// to be ignored; once the frame clears it, the same click counts.
		Input.Click(new Vector3(550, 650, 0));
		Assert.False(InputManager.Instance.GetTouchOn(region));
		Engine.Frame();
		Input.Click(new Vector3(550, 650, 0));
		Assert.True(InputManager.Instance.GetTouchOn(region));
	}

	[Fact]
	public void MusicFollowsTheStateAndTheSavedSetting()
	{
		Engine.Frame();
		SoundManager sound = SoundManager.Instance;
		Assert.True(sound.Menu.isPlaying);
		Tap(Gui.GUI_MainMenu_Start);
		Example.Run("wait 0.05");
		Assert.True(sound.Level.isPlaying);
		Assert.False(sound.Menu.isPlaying);
		Tap(Gui.GUI_MenuReturn.pixelInset);
		Tap(Gui.GUI_MainMenu_Settings);
		// Tapping the music button is expected to show its off picture; the next frame stops both
		// tracks.
		Assert.Contains("GUI_Settings_MUSICOFF", Tap(Gui.GUI_Settings_MUSICON.pixelInset));
		Assert.False(Preferences.Instance.musicEnabled);
		Example.Run("wait 0.05");
		Assert.False(sound.Menu.isPlaying || sound.Level.isPlaying);
		// Reading the folder again still gives music off, so the tap was saved.
		Load();
		Assert.False(Preferences.Instance.musicEnabled);
	}

	[Fact]
	public void RunsCoinsReachTheScoreTableAfterARestart()
	{
		StartRun().Coins = 42;
		// Starting from an empty table, both the run's coins and the total read 42.
		Assert.Contains("gameScore_GameOver=42 totalScore_GameOver=42", EndRun());
		Load();
		Engine.Frame();
		Assert.Equal(42, Preferences.Instance.totalScore);
		Assert.Contains("GUI_Score1=1 ... 42 GUI_Score2=2 ... 0", Tap(Gui.GUI_MainMenu_Leaderboard));
	}

	[Fact]
	public void ScoreTableKeepsTheBestFirstAndDropsTheLowest()
	{
		Preferences preferences = Preferences.Instance;
		// Worked table from zeros: 5 gives 5,0,0; 9 gives 9,5,0; 1 gives 9,5,1; 7 goes second and
		// pushes 5 over the 1; 6 takes third from 5. The total is 5+9+1+7+6 = 28.
		foreach (int coins in new[] { 5, 9, 1, 7, 6 })
			preferences.InsertScore(coins);
		Assert.Equal(new[] { 9, 7, 6 }, preferences.score);
		Assert.Equal(28, preferences.totalScore);
	}

	[Fact]
	public void TournamentGameEndsThroughTheTournamentReport()
	{
		// With singlePlayer false the end goes through NextPeer_OnDeath, which logs the score and
		// sets GAMEOVER.
		Main.Instance.singlePlayer = false;
		StartRun().Coins = 7;
		Assert.StartsWith("GAMEOVER", EndRun());
		Assert.Contains("score 7 reported", log.ToString());
		Assert.DoesNotContain("level_failed", log.ToString());
	}

	[Fact]
	public void StartAsksForAdsUnlessNoAdsWasBought()
	{
		Engine.Frame();
		// The first frame asks AdsAPI for the main_menu ads, which it prints.
		Assert.Contains("main_menu", log.ToString());
		Load();
		// The log is emptied after the reload, so only the frame with noadd set is checked.
		log.GetStringBuilder().Clear();
		Preferences.Instance.noadd = 1;
		Engine.Frame();
		Assert.DoesNotContain("ads", log.ToString());
	}

	[Theory]
	[InlineData(RuntimePlatform.IPhonePlayer, 0, true)]
	[InlineData(RuntimePlatform.IPhonePlayer, 1, false)]
	[InlineData(RuntimePlatform.WindowsEditor, 0, false)]
	[InlineData(RuntimePlatform.Android, 0, false)]
	public void FullScreenAdsOnlyOnTheIPhoneWithAds(RuntimePlatform platform, int noadd, bool shown)
	{
		Engine.Frame();
		log.GetStringBuilder().Clear();
		Application.platform = platform;
		Preferences.Instance.noadd = noadd;
		// Only IPhonePlayer with noadd 0 is expected to reach FLG_ShowAds, which prints tournament
		// ads.
		Main.Instance.CallAdFullScreen(1);
		Assert.Equal(shown, log.ToString().Contains("tournament ads"));
	}

	[Theory]
	[InlineData(true, 150)]
	[InlineData(false, 0)]
	public void VideoRewardRaisesAndSavesTheTotalOnSuccess(bool success, int saved)
	{
		Engine.Frame();
		Preferences.Instance.totalScore = 100;
		SoundManager.Instance.Menu.volume = 0.1f;
		// OnV4VCResult is private, so reflection calls it with success, a currency name and 50.
		typeof(Main).GetMethod("OnV4VCResult", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Main.Instance, new object[] { success, "coins", 50 });
		// Either way the menu music is expected back at 0.75 from the 0.1 set here.
		Assert.Equal(0.75f, SoundManager.Instance.Menu.volume);
		Load();
		// On success 100 + 50 = 150 is saved; on failure the 100 was never saved, so the restart
		// reads 0.
		Assert.Equal(saved, Preferences.Instance.totalScore);
	}
}
