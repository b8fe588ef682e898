using UnityEngine;

/// <summary>
/// PowerUp
///
/// - The clock, coin, zombie and battery pickups; type is set in each prefab.
/// - In play from the moment it is made; Activate puts it back in play. It moves toward the truck
///   as an Enemy does and gives its kind when it reaches it.
/// </summary>
public class PowerUp : MonoBehaviour
{
	public enum PowerUpTypes
	{
		CLOCK,
		COIN,
		ZOMBIE,
		BATTERY
	}
	public PowerUpTypes type;
	public float speed = 6f;
	public bool isActive = true;

	public void Activate(Vector3 position)
	{
		transform.position = position;
		isActive = true;
	}

	void Update()
	{
		if (!isActive)
			return;
		int approach = Enemy.Approach(transform, speed);
		if (approach == 1)
			Give();
		if (approach != 0)
			isActive = false;
	}

	void Give()
	{
		switch (type) {
		case PowerUpTypes.CLOCK:
				Player.Instance.AddClock();
				break;
		case PowerUpTypes.COIN:
				Player.Instance.AddCoin();
				break;
		case PowerUpTypes.ZOMBIE:
				Player.Instance.AddZombie();
				break;
		case PowerUpTypes.BATTERY:
				// LevelManager ends the battery after Preferences.batterytime.
				LevelManager.Instance.battery = true;
				LevelManager.Instance.batteryStartTime = Time.time;
				break;
		}
	}
}
