using UnityEngine;

/// <summary>
/// Enemy
///
/// - Out of play until Activate; LevelManager reuses the ones whose isActive is false.
/// - While the level runs it drives down the road toward the truck; reaching the truck costs it
///   fuel (ApplyDamage). Reaching or passing the truck, or the end of the run, takes it out of play.
/// </summary>
public class Enemy : MonoBehaviour
{
	// How close in x and z counts as reaching the truck.
	public const float reach = 1.5f;
	public bool isActive;
	float speed;

	public void Activate(Vector3 position, float speed)
	{
		transform.position = position;
		this.speed = speed;
		isActive = true;
	}

	void Update()
	{
		if (!isActive)
			return;
		int approach = Approach(transform, speed);
		if (approach == 1)
			Player.Instance.ApplyDamage();
		if (approach != 0)
			isActive = false;
	}

	/// <summary>
	/// Moves t toward the truck while the level is in GAME. Answers 1 when it reaches the truck, -1
	/// once it is behind the truck or the run is over, else 0. The road is flat, so y does not count.
	/// </summary>
	public static int Approach(Transform t, float speed)
	{
		if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER)
			return -1;
		if (LevelManager.Instance.levelstate != LevelManager.LevelStates.GAME)
			return 0;
		t.position = t.position + new Vector3(0, 0, -speed * Time.deltaTime);
		Vector3 truck = Player.Instance.transform.position;
		if (t.position.z < truck.z - reach)
			return -1;
		if (Mathf.Abs(t.position.x - truck.x) < reach && Mathf.Abs(t.position.z - truck.z) < reach)
			return 1;
		return 0;
	}
}
