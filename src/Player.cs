using UnityEngine;

public class Player : MonoBehaviour {

    public float wheelAcceleration = 10.0f;
    public float torqueAcceleration = 32.0f;
    public float maxrotor = 10;
    public GameObject bullet;
    public GameObject bulletPos;
    /// <summary>
    /// Static reference to the most recent Player to run Awake, read through Instance so other
    /// scripts can reach the player without a lookup.
    /// </summary>
    static Player instance;
    public bool firing;
    public static Player Instance
    {
        get
        {
            return instance;
        }

    }    
    public CharacterController controller;
    public GameObject animationObject;

    /// <summary>
    /// Holds the Time.time of a pending delayed shot, or 0 when no shot is pending; Update uses 0
    /// as the "nothing queued" marker.
    /// </summary>
    float bulletanimtime;
    /// <summary>
    /// Countdown that drains every game frame, drops by 5 per ApplyDamage, and rises by 10 per
    /// AddClock up to a cap of 30.
    /// </summary>
    public float CheckTime = 0;
    Vector3 linearVector;

    void Awake()
    {
        instance = this;
        firing = false;
    }
    int _coins;
    public int Coins
    {
        get
        {
            return _coins;
        }
        set
        {
            _coins = value;
        }
    }
	// Use this for initialization
	void Start () {
        // Awake runs before Start, so Instance is already set here and the coin count starts at
        // zero.
        Player.Instance.Coins = 0;
        
	}
    /// <summary>
    /// Drains CheckTime by deltaTime divided by a rate chosen by doubleGas and playerIndex, so a
    /// larger divisor means a slower drain. For example, at 60 fps with doubleGas 1 and playerIndex
    /// 2, each frame takes 0.0167/3, which is one unit every 3 seconds. Without doubleGas the same
    /// index drains one unit every 1.5 seconds.
    /// </summary>
    void TimeCheck()
    {
        if (Preferences.Instance.doubleGas == 1)
        {
            if (Preferences.Instance.playerIndex == 1)
            {
                CheckTime -= Time.deltaTime / 2.5f;
            }
            else if (Preferences.Instance.playerIndex == 2)
            {
                CheckTime -= Time.deltaTime / 3f;
            }
            else if (Preferences.Instance.playerIndex == 3)
            {
                CheckTime -= Time.deltaTime / 3.5f;
            }
            else if (Preferences.Instance.playerIndex == 4)
            {
                CheckTime -= Time.deltaTime / 4f;
            }
            else
            {
                CheckTime -= Time.deltaTime / 2.0f;
            }
        }
        else
        {
            if (Preferences.Instance.playerIndex == 1)
            {
                CheckTime -= Time.deltaTime / 1.25f;
            }
            else if (Preferences.Instance.playerIndex == 2)
            {
                CheckTime -= Time.deltaTime / 1.5f;
            }
            else if (Preferences.Instance.playerIndex == 3)
            {
                CheckTime -= Time.deltaTime / 1.75f;
            }
            else if (Preferences.Instance.playerIndex == 4)
            {
                CheckTime -= Time.deltaTime / 2f;
            }
            else
            {
                CheckTime -= Time.deltaTime;
            }
        }
    }
    void PlayAnim()
    {
        animationObject.GetComponent<Animation>().PlayQueued("walk");
    }
	// Update is called once per frame
	void Update () {
        if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME)
        {
            // firing simply mirrors whether the fire animation is playing this frame.
            if (animationObject.GetComponent<Animation>().IsPlaying("standandfire"))
            {
                firing = true;
            }
            else
            {
                firing = false;
            }
            // Fires the delayed shot. A first press at t=10 only records the time, and the bullet
            // spawns once Time.time passes 10.35, after which the marker goes back to 0.
            if (Time.time - bulletanimtime > 0.35f && bulletanimtime!= 0)
            {
                bulletanimtime = 0;
                GameObject.Instantiate(bullet, bulletPos.transform.position, Quaternion.identity);
                SoundManager.Instance.Shoot();
            }
            if (Input.GetKeyDown(KeyCode.Space) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
            {
                animationObject.GetComponent<Animation>().Play("standandfire");
                // A second press while a shot is pending spawns a bullet at once and restarts the
                // 0.35 s delay, so that press produces two bullets.
                if (bulletanimtime != 0)
                {
                    SoundManager.Instance.Shoot();
                    bulletanimtime = Time.time;
                    GameObject.Instantiate(bullet, bulletPos.transform.position, Quaternion.identity);
                }
                else
                {
                    bulletanimtime = Time.time;
                }
            }
            // PlayQueued is called every frame, so walk resumes once standandfire finishes.
            PlayAnim();
            PlayCarSound();
            TimeCheck();
            linearVector = Vector3.zero;

            // A non-zero accelerometer value overrides the keys. Among the keys, right wins when
            // both are held.
            if (InputManager.Instance.GetAccelerometer() != 0)
            {
                Debug.Log("ASSIGNING ACCELERATION");
                linearVector.x = torqueAcceleration * InputManager.Instance.GetAccelerometer() * Time.deltaTime;
            }
            else
            {
                if (InputManager.Instance.GetRightPressed() == true)
                {
                    linearVector.x += torqueAcceleration * Time.deltaTime;
                }
                else if (InputManager.Instance.GetLeftPressed() == true)
                {
                    linearVector.x -= torqueAcceleration * Time.deltaTime;
                }
            }

            
            // linearVector is reset every frame, so gravity is applied as a fixed downward step
            // per frame and does not build up speed.
            linearVector.y += Physics.gravity.y * Time.deltaTime;

            // Dividing by torqueAcceleration*deltaTime recovers the raw input, which is ±1 for
            // keys. The yaw is therefore ±maxrotor/2, which is ±5 degrees with the defaults.
            transform.localRotation = Quaternion.Euler(0, (maxrotor / 2) * linearVector.x / (torqueAcceleration * Time.deltaTime), 0);
            controller.Move(linearVector);
        }
        else if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER)
        {
            StopCarSound();
            // Removes the whole player object once the level reaches game over.
            Destroy(gameObject);
        }




    }
    public void ApplyDamage()
    {
        // CheckTime has no lower bound here, so damage can push it below zero.
        CheckTime -= 5;
    }
    public void AddClock()
    {
       
        // For example, 25 becomes 35 and is then clamped to 30.
        CheckTime += 10;
        if (CheckTime > 30)
        {
            CheckTime = 30;
        }
    }
    public void AddCoin()
    {
        Coins++;
    }
    public void AddZombie()
    {
        // Each zombie is worth 25 coins, against 1 for AddCoin.
        Coins += 25;
    }
    public void PlayCarSound()
    {
    }
    public void StopCarSound()
    {
    }
}
