// The example: it does Unity's part for the scripts. It builds the scene, then carries out one
// command a line from standard input until quit, printing the state after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

Example.Build();
Engine.Frame();
Console.WriteLine(Example.Status());
string command;
while ((command = Console.ReadLine()) != null && command.Trim() != "quit")
	Console.WriteLine(Example.Run(command));

public static class Example
{
	static readonly List<GameObject> gui = new List<GameObject>();
	static GameObject gameOver;

	/// <summary>
	/// Builds the scene as the editor's scene and prefabs would, on the 640x960 screen of the
	/// Windows editor, and loads it: every behaviour wakes; the first frame starts them.
	/// </summary>
	public static void Build()
	{
		Screen.width = 640;
		Screen.height = 960;
		Application.platform = RuntimePlatform.WindowsEditor;
		Input.acceleration = new Vector3();
		gui.Clear();

		GameObject managers = new GameObject("Managers");
		List<GameObject> scene = new List<GameObject> { managers };
		managers.AddComponent<Preferences>();
		SoundManager sound = managers.AddComponent<SoundManager>();
		sound.Menu = managers.AddComponent<AudioSource>();
		sound.Level = managers.AddComponent<AudioSource>();
		sound.ShootFX = managers.AddComponent<AudioSource>();
		managers.AddComponent<InputManager>();
		managers.AddComponent<Main>().singlePlayer = true;

		// Every GUITexture, GUIText and object that GUIManager names gets an object of that name.
		GUIManager guiManager = managers.AddComponent<GUIManager>();
		foreach (FieldInfo field in typeof(GUIManager).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(f => f.FieldType != typeof(Rect)))
		{
			GameObject go = new GameObject(field.Name);
			scene.Add(go);
			if (field.FieldType == typeof(GameObject))
			{
				field.SetValue(guiManager, go);
				continue;
			}
			gui.Add(go);
			field.SetValue(guiManager, field.FieldType == typeof(GUIText) ? go.AddComponent<GUIText>() : go.AddComponent<GUITexture>());
		}
		gameOver = guiManager.GameOver;

		LevelManager level = managers.AddComponent<LevelManager>();
		GameObject bullet = new GameObject("Bullet");
		level.players = Enumerable.Range(0, 5).Select(i => Truck(i, bullet)).ToArray();
		level.enemys = new[] { "Car", "Bus", "Van" }.Select(name => new GameObject(name).AddComponent<Enemy>().gameObject).ToArray();
		level.add_clock = Pickup("Clock", PowerUp.PowerUpTypes.CLOCK);
		level.add_coin = Pickup("Coin", PowerUp.PowerUpTypes.COIN);
		level.add_zombie = new List<GameObject> { Pickup("Zombie", PowerUp.PowerUpTypes.ZOMBIE), Pickup("Runner", PowerUp.PowerUpTypes.ZOMBIE) };
		level.add_powerUp = new List<GameObject> { Pickup("Battery", PowerUp.PowerUpTypes.BATTERY) };
		level.callArray = new[] {
			new CallArray { enemy_position = new[] { -3f, 3f }, addcall_position = new[] { 0f } },
			new CallArray { enemy_position = new[] { 0f }, addcall_position = new[] { -3f, 3f } },
			new CallArray { enemy_position = new[] { -3f, 0f }, addcall_position = new[] { 3f } }
		};
		level.enemySpeedMin = 1f;
		level.enemySpeedMax = 1.5f;

		Engine.Load(scene);
	}

	static GameObject Truck(int index, GameObject bullet)
	{
		GameObject truck = new GameObject("Truck" + index);
		Player player = truck.AddComponent<Player>();
		player.controller = truck.AddComponent<CharacterController>();
		truck.AddComponent<Animation>();
		player.animationObject = truck;
		player.bulletPos = truck;
		player.bullet = bullet;
		player.CheckTime = 30;
		return truck;
	}

	static GameObject Pickup(string name, PowerUp.PowerUpTypes type)
	{
		PowerUp pickup = new GameObject(name).AddComponent<PowerUp>();
		pickup.type = type;
		return pickup.gameObject;
	}

	/// <summary>
	/// Carries out one command: tap X Y, press KEY, release KEY, tilt X or wait SECONDS.
	/// Answers the state, or a complaint for a wrong command.
	/// </summary>
	public static string Run(string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
		bool isKey = Enum.TryParse(words.ElementAtOrDefault(1), out KeyCode key) && words.Length == 2 && Enum.IsDefined(key);
		bool isNumbers = numbers.Length > 0 && !numbers.Any(float.IsNaN);
		switch (words.FirstOrDefault())
		{
		case "tap" when isNumbers && numbers.Length == 2:
			Input.Tap(new Vector2(numbers[0], numbers[1]));
			Engine.Frame();
			break;
		case "press" when isKey:
			Input.Press(key);
			Engine.Frame();
			break;
		case "release" when isKey:
			Input.Release(key);
			Engine.Frame();
			break;
		case "tilt" when isNumbers && numbers.Length == 1:
			Input.acceleration = new Vector3(numbers[0], 0, 0);
			break;
		case "wait" when isNumbers && numbers.Length == 1:
			for (int frames = (int)Math.Round(numbers[0] / Time.deltaTime); frames > 0; frames--)
				Engine.Frame();
			break;
		default:
			return "? not a command: " + command;
		}
		return Status();
	}

	/// <summary>
	/// Main's state, LevelManager's state, the GUI objects shown (with the text of each GUIText) and,
	/// during a run, its coins, fuel, the truck's x and the enemies and pickups in play.
	/// </summary>
	public static string Status()
	{
		string line = Main.Instance.mainstate + " " + LevelManager.Instance.levelstate + " |";
		foreach (GameObject go in gui)
		{
			Behaviour shown = go.GetComponent<Behaviour>();
			if (!shown.enabled || !go.activeSelf || (go.name.Contains("GameOver") && !gameOver.activeSelf))
				continue;
			line += " " + go.name + (shown is GUIText text ? "=" + text.text : "");
		}
		if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME)
			line += string.Format(CultureInfo.InvariantCulture, " | coins {0} fuel {1:0.00} x {2:0.00} enemies {3} pickups {4}",
				Player.Instance.Coins, Player.Instance.CheckTime, Player.Instance.transform.position.x,
				Engine.scene.Count(o => o.GetComponent<Enemy>()?.isActive == true),
				Engine.scene.Count(o => o.GetComponent<PowerUp>()?.isActive == true));
		return line;
	}
}
