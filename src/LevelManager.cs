/*
 * Drives one run of the game while Main is in its GAME state: LOAD resets the timers and spawns
 * the selected player, GAME places enemies, zombies, clocks, power-ups and coins on timers and
 * checks for the end of the run, and GAMEOVER hands back to LOAD. Awake pre-builds four enemies
 * and two clocks, which CreateArray and CallClockOn reuse through isActive before instantiating
 * more. A layout in callArray is chosen by CreateArray, and the add-on timer then spawns along
 * that same layout. Spawn gaps shrink and enemy speed grows with the natural log of the player's
 * coin count.
 */
using UnityEngine;
using System.Collections.Generic;
public class LevelManager : MonoBehaviour {
	public float spawndistance = 20.0f;
	public const float EulerNumber = 2.7182817f;
	private static LevelManager instance;
	/// <summary>
	/// Only Update changes this, and only while Main is in GAME; LOAD and GAMEOVER each last a
	/// single frame.
	/// </summary>
	public LevelStates levelstate;
	public enum LevelStates{
		LOAD,
		GAME,
		GAMEOVER
	}
	public static LevelManager Instance {
		get { return instance; }
	}
	private GameObject player;
	public GameObject[] players;
	public GameObject[] enemys;
	public GameObject add_clock;
	public List<GameObject> add_powerUp;
	public List<GameObject> add_zombie;
	public GameObject add_coin;
	/// <summary>
	/// Spawn layouts: enemy_position and addcall_position hold x offsets, and every spawn from them
	/// sits at z = spawndistance.
	/// </summary>
	public CallArray[] callArray;
	public float spawntimed;
	public float spawntimer;
	public float sptimed;
	public float sptimer;
	private float coinTimeStart;
	private float powUpTimeStart;
	private float powUpTime;
	private float powerUpExtraTime;
	/// <summary>
	/// Index of the last chosen layout, set by CreateArray or by the low-time clock drop; the
	/// add-on timer reads it.
	/// </summary>
	private int randomarray;
	private int randomenemy;
	private int lastarray;
	private int lastenemy;
	private int addcall;
	private int addon;
	/// <summary>
	/// i, index, position and hasCreated are shared scratch fields written by Update, CallAddOn,
	/// CallClockOn and CreateArray.
	/// </summary>
	private int i;
	private int index;
	private float speed;
	private Vector3 position;
	private bool hasCreated;
	private bool overClock;
	public bool battery;
	public float batteryStartTime;
	public float enemySpeedMin;
	public float enemySpeedMax;
	List<Enemy> enemyPool;
	List<PowerUp> zombies;
	List<PowerUp> clocks;
	List<PowerUp> addOnClocks;
	void Awake(){
		coinTimeStart=Time.time;
		addon=0;
		addcall=0;
		overClock=false;
		instance = this;
		position=new Vector3(50,0,0);
		enemyPool=new List<Enemy>();
		zombies=new List<PowerUp>();
		clocks=new List<PowerUp>();
		addOnClocks=new List<PowerUp>();
		for(int i=0;i<4;i++)
		{
			// A roll equal to the previous one is bumped by one and wraps, so with three prefabs
			// and lastenemy 2 a roll of 2 becomes 0; lastenemy starts at 0, so a first roll of 0
			// becomes 1.
			randomenemy = Random.Range (0,enemys.Length);
			if(randomenemy==lastenemy)
			{
				randomenemy++;
				if(randomenemy==enemys.Length)
				{
					randomenemy=0;
				}
			}
			lastenemy = randomenemy;
			// Parked at x 150 until CreateArray activates them.
			enemyPool.Add((Instantiate(enemys[randomenemy],new Vector3(position.x+100,position.y,position.z), Quaternion.identity) as GameObject).GetComponent<Enemy>());
		}
		for(index=0;index<2;index++)
		{
			clocks.Add((Instantiate(add_clock,position, Quaternion.identity) as GameObject).GetComponent<PowerUp>());
		}
	}
	void Start () {
		levelstate = LevelStates.LOAD;
		Debug.Log("TRUCK NO :"+Preferences.Instance.playerIndex);
		player=players[Preferences.Instance.playerIndex];
	}

	void Update () {
		if(Main.Instance.mainstate==Main.MainStates.GAME){
			switch(levelstate){
			case LevelStates.LOAD:
				powUpTimeStart = Time.time;
				// Integer Random.Range excludes its maximum, so the first power-up waits 10 to 19
				// whole seconds.
				powUpTime = Random.Range (10, 20);
				spawntimed = 0.0f;
				spawntimer = 2.0f;
				sptimed = 0.0f;
				sptimer = 1.0f;
				Instantiate (player, new Vector3 (0, 0, -6), Quaternion.identity);
				levelstate = LevelStates.GAME;
				break;
			case LevelStates.GAME:
				// A batteryStartTime of 0 means no battery is running; otherwise the battery turns
				// off once batterytime seconds have passed.
				if(Time.time - batteryStartTime >= Preferences.Instance.batterytime && batteryStartTime != 0){
					battery=false;
					batteryStartTime=0;
				}
				if (Time.time - powUpTimeStart > powUpTime && add_powerUp.Count != 0) {
					Instantiate (add_powerUp [Random.Range (0, add_powerUp.Count)], position, Quaternion.identity);
					// Each drop adds 1 to 4 seconds to every later gap: after extras of 3 and 2,
					// the next wait is drawn from 25 to 35 seconds.
					powerUpExtraTime += Random.Range (1, 5);
					powUpTimeStart = Time.time;
					powUpTime = Random.Range (20.0f + powerUpExtraTime, 30.0f + powerUpExtraTime);
				}	if (Time.time - coinTimeStart > 3.0f) {
					// position is the field that CreateArray overwrites, so after the first wave
					// coins and power-ups appear at the last enemy spot rather than at (50,0,0).
					Instantiate (add_coin, position, Quaternion.identity);
					coinTimeStart = Time.time;
				}
				spawntimed+=Time.deltaTime;
				if(spawntimed>=spawntimer)
				{
					// Spawns zombies along the layout chosen by the latest CreateArray or clock
					// drop.
					if(callArray[randomarray].addcall_position.Length>0)
					{
						for(i =0;i<callArray[randomarray].addcall_position.Length;i++)
						{
							CallAddOn(new Vector3(callArray[randomarray].addcall_position[i],0,spawndistance));
						}
					}
					spawntimed=0.0f;
				}
				sptimed+=Time.deltaTime;
				if(sptimed>=sptimer)
				{
					CreateArray();
					// Half of spawntimer's formula: at 0 coins the gap is 1.125 s, and at 50 coins
					// ln 2 gives (2.25 - 0.277) / 2 ≈ 0.99 s.
					sptimer = ((2.25f - 0.40f*Mathf.Log(1 + Player.Instance.Coins / 50.0f, EulerNumber))/2);
					sptimed=0;
				}
				if(Player.Instance.CheckTime<=-1)
				{
					levelstate = LevelStates.GAMEOVER;
					Preferences.Instance.InsertScore (Player.Instance.Coins);
					Preferences.Instance.SaveConfigs();
					if(!Main.Instance.singlePlayer){
						NextPeerManager.NextPeer_OnDeath(Player.Instance.Coins);
					}else{
						if(Preferences.Instance.noadd!=1)
						{
							AdsAPI.Instance.ShowAllAds("level_failed");
						}
						Main.Instance.mainstate = Main.MainStates.GAMEOVER;
					}
				}else if(!overClock&&Player.Instance.CheckTime<=3)
				{
					// overClock latches after one clock is dropped and is cleared only once
					// CheckTime rises above 3, so each low-time stretch gets at most one clock.
					randomarray = Random.Range (0,callArray.Length);
					// A layout with no add-on positions drops no clock; the next frame picks again.
					if(callArray[randomarray].addcall_position.Length>0)
					{
						overClock=true;
						i =  Random.Range(0,callArray[randomarray].addcall_position.Length);
						CallClockOn(new Vector3(callArray[randomarray].addcall_position[i],0,spawndistance));
					}
				}else if(Player.Instance.CheckTime>3)
				{
					overClock=false;
				}
				break;
			case LevelStates.GAMEOVER:
				// Reached only while Main is back in GAME, so try-again or a multiplayer death
				// starts a fresh LOAD with a new player.
				levelstate = LevelStates.LOAD;
				break;
			}
		}
	}
	public void UpdatePlayer() {
		// Re-reads the selection so the next LOAD spawns the new prefab.
		player = players [Preferences.Instance.playerIndex];
	}

	/// <summary>
	/// Every third call advances addon. At 12 an extra add-on is placed and the count resets. When
	/// addon is 0, 5 or 10, a clock from the addOnClocks pool is placed instead.
	/// </summary>
	public void CallAddOn(Vector3 position)
	{
		addcall++;
		zombies.Add ((Instantiate(add_zombie[Random.Range(0,add_zombie.Count)],position, Quaternion.identity) as GameObject).GetComponent<PowerUp>());
		if(addcall>=3)
		{
			if(addon>=12)
			{
				zombies.Add ((Instantiate(add_zombie[Random.Range(0,add_zombie.Count)],position, Quaternion.identity) as GameObject).GetComponent<PowerUp>());
				addon=0;
			}else if(addon%5==0)
			{
				// addOnClocks starts empty, so the first clock placed here is instantiated.
				hasCreated=false;
				for(index=0;index<addOnClocks.Count;index++)
				{
					if(!addOnClocks[index].isActive)
					{
						addOnClocks[index].Activate(position);
						hasCreated=true;
						break;
					}
				}
				if(!hasCreated)
				{
					addOnClocks.Add((Instantiate(add_clock,position, Quaternion.identity) as GameObject).GetComponent<PowerUp>());
					index = addOnClocks.Count-1;
					addOnClocks[index].Activate(position);
				}
			}
			addcall=0;
			addon++;
		}
	}
	public void CallClockOn(Vector3 position)
	{
		// Reuses the first inactive clock from the pool Awake filled with two, and instantiates
		// and keeps a new one only when all are active.
		hasCreated=false;
		for(index=0;index<clocks.Count;index++)
		{
			if(!clocks[index].isActive)
			{
				clocks[index].Activate(position);
				hasCreated=true;
				break;
			}
		}
		if(!hasCreated)
		{
			clocks.Add((Instantiate(add_clock,position, Quaternion.identity) as GameObject).GetComponent<PowerUp>());
			index = clocks.Count-1;
			clocks[index].Activate(position);
		}
	}
	public void CreateArray()
	{
		randomarray = Random.Range (0,callArray.Length);
		// Same repeat-avoiding bump as the enemy roll, so two waves in a row never share a layout
		// unless there is only one.
		if(randomarray==lastarray)
		{
			randomarray++;
			if(randomarray==callArray.Length)
			{
				randomarray=0;
			}
		}
		lastarray = randomarray;
		if(callArray[randomarray].enemy_position.Length>0)
		{

			for(i =0;i<callArray[randomarray].enemy_position.Length;i++)
			{
				randomenemy = Random.Range (0,enemys.Length);
				if(randomenemy==lastenemy)
				{
					randomenemy++;
					if(randomenemy==enemys.Length)
					{
						randomenemy=0;
					}
				}
				lastenemy = randomenemy;
				hasCreated=false;
				// At 0 coins the base speed is 4, and at 50 coins it is 4 + 3·ln 2 ≈ 6.08, each
				// scaled by a random factor between enemySpeedMin and enemySpeedMax.
				speed = (4 + 3*Mathf.Log(1 + Player.Instance.Coins / 50.0f, EulerNumber)) * Random.Range (enemySpeedMin,enemySpeedMax);
				position = new Vector3(callArray[randomarray].enemy_position[i],0,spawndistance);
				int j=0;
				for(index=0;index<enemyPool.Count;index++)
				{
					// Probes random slots enemyPool.Count times, so an inactive enemy can be missed.
					// In that case a new one is instantiated and the pool grows.
					j=Random.Range (0,enemyPool.Count);
					if(!enemyPool[j].isActive)
					{
						enemyPool[j].Activate(position,speed);
						hasCreated=true;
						break;
					}
				}
				if(!hasCreated)
				{
					// Only new instances use the prefab rolled above; a reused pool entry keeps
					// its own type.
					enemyPool.Add((Instantiate(enemys[randomenemy],position, Quaternion.identity) as GameObject).GetComponent<Enemy>());
					index = enemyPool.Count-1;
					enemyPool[index].Activate(position,speed);
				}

				// Sets the add-on gap from the coin count: 2.25 s at 0 coins, about 1.97 s at 50.
				spawntimer = 2.25f - 0.40f*Mathf.Log ( 1 + Player.Instance.Coins / 50.0f, EulerNumber);
			}
		}
	}
}
