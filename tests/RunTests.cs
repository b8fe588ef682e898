/*
 * Tests of a run in the example scene, each on a fresh scene that SceneTest loads. Most start with
 * StartRun, which parks the truck at x 100 so that nothing reaches it unless a test puts something
 * there. They then pass time with Example.Run("wait S"), which runs S / 0.05 frames. They find
 * enemies and pickups by scanning Engine.scene for Enemy and PowerUp components, and check fuel
 * (CheckTime), coins and isActive. A copy made by Instantiate joins the scene only at the end of a
 * frame, which sets how long some waits must be.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : SceneTest
{
	[Fact]
	public void RunFromTheMenuPlaysUntilFuelRunsOut()
	{
		Engine.Frame();
		// Tap aims at the centre of the start button's Rect; a single frame is expected to bring
		// both Main and LevelManager to GAME.
		Assert.StartsWith("GAME GAME | GUI_Coin GUI_MenuReturn", Tap(GUIManager.Instance.GUI_MainMenu_Start));
		GameObject truck = Player.Instance.gameObject;
		Assert.Contains(truck, Engine.scene);
		Assert.Equal(30, Player.Instance.CheckTime);

		// Five seconds are 100 frames; the regex expects at least one enemy in play.
		string playing = Example.Run("wait 5");
		Assert.Matches(@"enemies [1-9]", playing);
		// At x 100 no enemy comes within reach (1.5) in x, so the run ends only when fuel runs
		// out; the 42 coins are then looked for in the score table.
		Player.Instance.transform.position = new Vector3(100, 0, -6);
		Player.Instance.Coins = 42;
		// Thirty seconds outlast the roughly 25 of fuel left at 1 a second; in GAMEOVER,
		// Enemy.Approach answers -1, so every enemy leaves play.
		Assert.StartsWith("GAMEOVER GAMEOVER | GUI_GameOver", Example.Run("wait 30"));
		Assert.DoesNotContain(truck, Engine.scene);
		Assert.DoesNotContain(Engine.scene, o => o.GetComponent<Enemy>()?.isActive == true);
		Assert.Equal(42, Preferences.Instance.score[0]);
		Assert.Contains("level_failed", log.ToString());
	}

	[Fact]
	public void EnemyThatReachesTheTruckTakesFiveAndOneThatPassesLeaves()
	{
		Player player = StartRun();
		Vector3 at = player.transform.position;
		// Only idle enemies are taken, so that Activate does not seize one LevelManager is already
		// driving.
		Enemy[] enemies = Engine.scene.Select(o => o.GetComponent<Enemy>()).Where(e => e != null && !e.isActive).Take(2).ToArray();
		player.CheckTime = 20;
		// Worked case: the first enemy is 0.5 ahead and level in x, so it is in reach in the first
		// frame and costs 5. The second, 5 off in x at speed 20, moves 1 a frame: to level, then 1
		// behind, then 2 behind, past the 1.5 limit, and leaves. The 4 frames also drain 0.2 at
		// truck 0's rate.
		enemies[0].Activate(new Vector3(at.x, 0, at.z + 0.5f), 1);
		enemies[1].Activate(new Vector3(at.x + 5, 0, at.z + 1), 20);
		Example.Run("wait 0.2");
		Assert.Equal(20 - 5 - 0.2f, player.CheckTime, 3);
		Assert.False(enemies[0].isActive);
		Assert.False(enemies[1].isActive);
	}

	[Fact]
	public void EachPickupGivesItsKindAndLeaves()
	{
		Player player = StartRun();
		LevelManager level = LevelManager.Instance;
		PowerUp Drop(GameObject prefab)
		{
			Vector3 at = player.transform.position;
			// The copy joins at the end of the first frame of wait 0.1; the second frame updates
			// it, and at 0.5 ahead it is already within reach.
			PowerUp pickup = ((GameObject)Object.Instantiate(prefab, new Vector3(at.x, 0, at.z + 0.5f), Quaternion.identity)).GetComponent<PowerUp>();
			Example.Run("wait 0.1");
			Assert.False(pickup.isActive);
			return pickup;
		}
		Drop(level.add_coin);
		Assert.Equal(1, player.Coins);
		Drop(level.add_zombie[0]);
		// A zombie is expected to be worth 25 coins.
		Assert.Equal(26, player.Coins);
		player.CheckTime = 10;
		Drop(level.add_clock);
		// A clock is expected to add 10; the range allows for the drain of two frames.
		Assert.InRange(player.CheckTime, 19.8f, 20f);
		player.CheckTime = 25;
		Drop(level.add_clock);
		// From 25 the clock is expected to stop at 30.
		Assert.Equal(30, player.CheckTime);
		Preferences.Instance.batterytime = 1;
		Drop(level.add_powerUp[0]);
		Assert.True(level.battery);
		Example.Run("wait 1.1");
		Assert.False(level.battery);
	}

	[Fact]
	public void PickupBehindTheTruckLeavesAndIsReused()
	{
		StartRun();
		// Clocks are gathered before the wait, so the count at the end shows that CallClockOn
		// reused one rather than making a copy.
		PowerUp[] clocks = Engine.scene.Select(o => o.GetComponent<PowerUp>()).Where(p => p != null && p.type == PowerUp.PowerUpTypes.CLOCK).ToArray();
		Example.Run("wait 2");
		Assert.All(clocks, c => Assert.False(c.isActive));
		LevelManager.Instance.CallClockOn(new Vector3(3, 0, 20));
		Example.Run("wait 0.05");
		// One frame is enough, since a reused clock is already in the scene.
		Assert.Single(clocks, c => c.isActive && c.transform.position.x == 3);
		Assert.Equal(clocks.Length, Engine.scene.Count(o => o.GetComponent<PowerUp>()?.type == PowerUp.PowerUpTypes.CLOCK));
	}

	[Theory]
	[InlineData(0, 0, 1f)]
	[InlineData(2, 0, 1 / 1.5f)]
	[InlineData(2, 1, 1 / 3f)]
	public void FuelDrainsByTheTrucksFactorHalvedWithDoubleGas(int truck, int doubleGas, float perSecond)
	{
		Player player = StartRun();
		Preferences.Instance.playerIndex = truck;
		Preferences.Instance.doubleGas = doubleGas;
		player.CheckTime = 20;
		// Worked rates over 20 frames: truck 0 drains 1 a second and truck 2 drains 1/1.5, about
		// 0.667; doubleGas halves that to 1/3.
		Example.Run("wait 1");
		Assert.Equal(20 - perSecond, player.CheckTime, 3);
	}

	[Fact]
	public void TruckSteersByKeysAndTiltAndFires()
	{
		Player player = StartRun();
		float x = player.transform.position.x;
		// A press holds only for the frame it runs, so a truck still moving through the wait shows
		// the key stays held until release.
		Example.Run("press RightArrow");
		Example.Run("wait 0.5");
		Assert.True(player.transform.position.x > x);
		x = player.transform.position.x;
		Example.Run("release RightArrow");
		Example.Run("press A");
		Example.Run("wait 0.5");
		Assert.True(player.transform.position.x < x);
		x = player.transform.position.x;
		// A tilt goes before the held key.
		Example.Run("tilt 0.5");
		Example.Run("wait 0.5");
		Assert.True(player.transform.position.x > x);

		Example.Run("press Space");
		// A copy made during a frame would join at that frame's end, yet no shot is there yet; it
		// is expected within 0.4 s. Copies keep the prefab's name, Bullet.
		Assert.DoesNotContain(Engine.scene, o => o.name == "Bullet");
		Example.Run("wait 0.4");
		Assert.Contains(Engine.scene, o => o.name == "Bullet");
		Assert.True(SoundManager.Instance.ShootFX.isPlaying);
	}

	[Fact]
	public void EveryZombieAndPowerUpKindComesInALongRun()
	{
		Player player = StartRun();
		// A second entry shows whether the random pick reaches past the first; the int
		// Random.Range leaves out its max.
		LevelManager.Instance.add_powerUp.Add(new GameObject("Spare").AddComponent<PowerUp>().gameObject);
		for (int second = 0; second < 600; second++)
		{
			// Refilling each second keeps one run going for 600 seconds, so the rarer picks have
			// time to come.
			player.CheckTime = 30;
			Example.Run("wait 1");
		}
		Assert.Contains(Engine.scene, o => o.name == "Runner");
		Assert.Contains(Engine.scene, o => o.name == "Spare");
	}

	[Fact]
	public void LowFuelDropsAClockOnceALayoutHasAddOnPositions()
	{
		Player player = StartRun();
		CallArray[] layouts = LevelManager.Instance.callArray;
		float[][] positions = layouts.Select(l => l.addcall_position).ToArray();
		foreach (CallArray layout in layouts)
			layout.addcall_position = new float[0];
		player.CheckTime = 3.1f;
		Example.Run("wait 0.5");
		// z above 15 tells a newly dropped clock from clocks near the truck at z -6.
		bool Dropped() => Engine.scene.Any(o => o.GetComponent<PowerUp>() is PowerUp p && p.type == PowerUp.PowerUpTypes.CLOCK && p.isActive && p.transform.position.z > 15);
		Assert.False(Dropped());
		for (int l = 0; l < layouts.Length; l++)
			layouts[l].addcall_position = positions[l];
		// One frame after the positions return, a clock is expected, so low fuel keeps asking
		// rather than dropping once.
		Example.Run("wait 0.05");
		Assert.True(Dropped());
	}
}
