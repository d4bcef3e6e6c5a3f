/*
 * Controls the player's ship in the flying stage. Each frame it reads the joystick and arrow keys
 * into a clamped position, derives a tilt for the ship and camera from how far it moved, adds
 * score and drains life once per second. Collisions arrive through CrashToObstacle and
 * CrashToFense, which change life and slow or stop the ScrollMap on _MainController. Space fires
 * through AttackShip with a cooldown, and Z spends a shield charge. When life drops below 1,
 * PlayerRetire runs once and loads GameOver after half a second unless the stage is cleared.
 */
using UnityEngine;
using System.Collections;

public class ShipController : PlayerController
{
    private const int MAX_HEALTH = 5;
    private const int MOVE_WIDTH = 8;
    /// <summary>
    /// LEFT and RIGHT serve both as direction flags and as per-frame keyboard step multipliers, so
    /// a held key moves xPos by 2 * keboardSens.
    /// </summary>
    private const int LEFT = -2;
    private int barrelDir = LEFT;
    private const int RIGHT = 2;
    private const float UP_HEIGHT = 9f;

    public Transform movObj;
    public GameObject atkObj;
    public Transform rollObj;
    public float keboardSens;
    public float joystickSens;

    public float joystikcYSens;

    private float xPos;
    private float yPos;

    private float b4x;
    private float dx;
    /// <summary>
    /// rx and ry are the tilt decay per frame; maxX and maxY cap the tilt.
    /// </summary>
    private float rx = 0.3f;
    private float maxX = 3f;

    private float b4y;
    private float dy;
    private float ry = 0.3f;
    private float maxY = 3f;

    public GameObject bullet;
    public GameObject shieldEff;
    public ParticleSystem gunEff;
    public float shieldDur;

    public GameObject explosion1;
    public GameObject explosion2;
    public GameObject explosion3;

    public Transform mainCam;
    private bool isStop = false;

	void Awake ()
    {
        Screen.SetResolution(1280, 720, true);
        Application.targetFrameRate = 20;//25~30적정

        // cp is the _MainController object holding UIStage and ScrollMap, and every later UI and
        // speed call goes through it.
        cp = GameObject.Find("_MainController");
        cp.GetComponent<UIStage>().SetScore(0);
        PlayerPrefs.SetInt("lastestPlay", 3);
        // Score carries over from the stored Player Score value rather than starting at zero.
        score_ = PlayerPrefs.GetInt("Player Score");
        Time.timeScale = 1;
        PlayerPrefs.SetInt("StopGame", 0);
        
        curLife_ = initLife_;
        cp.GetComponent<UIStage>().SetEnergyNew(curLife_);
    }
	void Update ()
    {
        // The score is saved at the start of the frame, so the stored value trails the in-memory
        // one by one frame's gain.
        PlayerPrefs.SetInt ("Player Score", score_);
        if (curLife_ > 0)
        {
            if (joystick.IsFingerDown())
            {
                xPos += joystick.position.x * joystickSens;
                yPos += joystick.position.y * joystikcYSens;
            }
            // The sign of the joystick's x sets the roll direction every frame, even with no
            // finger down; arrow keys then override it.
            if (joystick.position.x > 0)
                barrelDir = RIGHT;
            else
                barrelDir = LEFT;
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                xPos += LEFT * keboardSens;
                barrelDir = LEFT;
            }
            if (Input.GetKey(KeyCode.RightArrow))
            {
                xPos += RIGHT * keboardSens;
                barrelDir = RIGHT;
            }
            if (Input.GetKey(KeyCode.UpArrow))
                yPos += 1f * keboardSens;
            if (Input.GetKey(KeyCode.DownArrow))
                yPos += -1f * keboardSens;

            if (Input.GetKey(KeyCode.Space))
            {
                AttackShip();
            }
            if (Input.GetKey(KeyCode.Z))
            {
                DoABarrelRoll();
            }
        }

        // 움직임 제한
        if (yPos > UP_HEIGHT)
        {
            // Position is kept within 0 to 9 vertically and -16 to 16 horizontally.
            yPos = UP_HEIGHT;
        }
        if (yPos < 0)
        {

            yPos = 0;
        }
        if (xPos > MOVE_WIDTH * 2)
        {
            xPos = MOVE_WIDTH * 2;
        }
        if (xPos < -MOVE_WIDTH * 2)
        {
            xPos = -MOVE_WIDTH * 2;
        }



        // 3축 기울기 적용
        b4x = movObj.position.x;
        b4y = movObj.position.y;
        
        // The two writes set x and then y while keeping the other axis, so the ship's world z is
        // always set to 0.
        movObj.position = Vector3.right * xPos + Vector3.up * movObj.position.y;
        movObj.position = Vector3.right * movObj.position.x + Vector3.up * yPos;

        // dx and dy gain three times the opposite of this frame's movement, decay by 0.3 per
        // frame, snap to 0 inside ±0.15 and are capped at ±3; moving right by 1 unit gives -3 +
        // 0.3 = -2.7.
        dx += (b4x - movObj.position.x) * 3f;
        dy += (b4y - movObj.position.y) * 3f;
        
        if (dx > 0.15f)
        {
            dx += -rx;
        }
        else if (dx < -0.15f)
        {
            dx += rx;
        }
        else
        {
            dx = 0;
        }
        if (dy > 0.15f)
        {
            dy += -ry;
        }
        else if (dy < -0.15f)
        {
            dy += ry;
        }
        else
        {
            dy = 0;
        }
        if (dx > maxX)
            dx = maxX;
        if (dx < -maxX)
            dx = -maxX;

        if (dy > maxY)
            dy = maxY;
        if (dy < -maxY)
            dy = -maxY;

        // Roll is 15 degrees per unit of dx, so the cap gives 45 degrees; pitch is 3 degrees per
        // unit of dy, so at most 9.
        movObj.localEulerAngles = Vector3.right * dy * 3f + Vector3.forward * dx * 15;
        // The camera keeps a 15 degree base pitch and follows the tilt with smaller yaw and roll
        // in the opposite sense.
        mainCam.localEulerAngles = Vector3.right * 15f + Vector3.right * dy + Vector3.up * -dx * 1.5f + Vector3.forward * -dx;



        // 생명력 변화
        oldTime_ += Time.deltaTime;
        // Score stops once the player retires or StopGame is set; at 20 frames a second deltaTime
        // is 0.05, so each frame adds 5 after truncation to int.
        if (isStop == false && PlayerPrefs.GetInt("StopGame") == 0)
        {
            score_ += (int)(100f * Time.deltaTime);
        }

        cp.GetComponent<UIStage>().SetScore(score_);
        Debug.Log (oldTime_);

        // Once more than a second has built up, the timer resets and life changes by subLife_, so
        // the drain happens per second rather than per frame.
        if (oldTime_ > 1)
        {
			Debug.Log ("step3-1 in");
            oldTime_ = 0;
            curLife_ += subLife_;
			Debug.Log (curLife_);
            cp.GetComponent<UIStage>().SetEnergyNew(curLife_);

            // The warning only fires while life is above 0 and below 100; AudioState 2 swaps the
            // sound for vibration.
            if (curLife_ < 100 && curLife_ > 0)
            {
                cp.GetComponent<UIStage>().SetWarningSign();
				if(PlayerPrefs.GetInt("AudioState") != 2)
                	AudioSource.PlayClipAtPoint(warningAudioClip, new Vector3(1, 1, 1));
				else
					Handheld.Vibrate();
            }
        }
        if (curLife_ < 1)
        {
            PlayerRetire();
        }
    }

    void CrashToObstacle(GameObject obj)
    {
        // After stage clear, or while shielded, hits cost no life and leave the speed unchanged.
        if (stage.stageClear == true)
        {
            return;
        }
        if (onShield == true)
        {
            return; 
        }
        curLife_ += crash_;
        
        Hashtable tableSet = new Hashtable();
        tableSet.Add("x", 0.5f);
        tableSet.Add("time", 0.3f);
        iTween.ShakePosition(GameObject.Find("MainCam"), tableSet);
        // The map drops to 30 percent speed and climbs back by 0.02 per step.
        cp.GetComponent<ScrollMap>().DeAccSpeed(0.3f, 0.02f);

        cp.GetComponent<UIStage>().SetEnergyNew(curLife_);

        if (curLife_ < 1)
        {
            PlayerRetire();
        }
    }

    private void PlayerRetire()
    {
        // isStop makes this run only once, and it also stops score gain even when the stage is
        // cleared and no scene change follows.
        if (isStop == true)
        {
            return;
        }
        isStop = true;
        if (stage.stageClear == true)
        {
            return;
        }
        StartCoroutine(MoveToMain ());
    }
    IEnumerator MoveToMain ()
    {
        // WaitForSeconds uses scaled time, so this delay depends on Time.timeScale.
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("GameOver");
	}

    private void StartCrashToFense()
    {
        StartCoroutine(GenCrashToFense());
    }
    IEnumerator GenCrashToFense()
    {
        // Three explosions appear at the ship 0.5 seconds apart, and each is removed after one
        // second.
        yield return new WaitForSeconds(0.01f);
        GameObject created = Instantiate(explosion1) as GameObject;
        created.transform.position = transform.position;
        Destroy(created, 1f);
        yield return new WaitForSeconds(0.5f);

        GameObject created2 = Instantiate(explosion2) as GameObject;
        created2.transform.position = transform.position;
        Destroy(created2, 1f);
        yield return new WaitForSeconds(0.5f);

        GameObject created3 = Instantiate(explosion3) as GameObject;
        created3.transform.position = transform.position;
        Destroy(created3, 1f);
    }

    private void CrashToFense()
    {
        curLife_ = 0;//바로 게임 오버된다.
        StartCrashToFense();
        // BreakSpeed(0) stops the map and cancels any recovery left from earlier hits.
        cp.GetComponent<ScrollMap>().BreakSpeed(0f);
        // Update would also call PlayerRetire on the next frame; the isStop guard keeps the game
        // over from being scheduled twice.
        PlayerRetire();
        
    }





    public void AttackShip()
    {
        // Holding Space calls this every frame, and onAttack limits it to one shot per cycle.
        if (onAttack)
            return;
        
        Debug.Log("AttackShip start");
        StopCoroutine("cAttackShip");
        // Starting and stopping by name lets StopCoroutine find the running instance.
        StartCoroutine("cAttackShip");

    }
    IEnumerator cAttackShip()
    {
        onAttack = true;
        
        if (PlayerPrefs.GetInt("AudioState") != 2)
        	AudioSource.PlayClipAtPoint(gunAudioClip, new Vector3(1, 1, 1));

        if (gunEff)
        {
            gunEff.Play();
        }
        // The bullet spawns after the one-second muzzle effect, and a 0.3 second cooldown follows,
        // so shots come at most every 1.3 seconds.
        yield return new WaitForSeconds(1f);
        gunEff.Stop();
        gunEff.Clear();

        GameObject created = Instantiate(bullet) as GameObject;
        created.transform.position = atkObj.transform.position;
        // The bullet takes the ship's current tilt as its local rotation.
        created.transform.localEulerAngles = movObj.transform.localEulerAngles;

        Destroy(created, 2f);
        yield return new WaitForSeconds(0.3f);
        onAttack = false;
    }


    public void DoABarrelRoll()
    {
        Debug.Log("DoABarrelRoll start");

        // Z only raises a shield: it needs at least one charge and does nothing while a shield is
        // already up.
        if (curShield < 1)
            return;

        if(onShield == false)
            StartCoroutine(SetShield());
    }
    IEnumerator cDoABarrelRoll()
    {
        float spd = 15f;
        onShield = true;
        // 몸통 회전은 전부 별도로 수행한다.(돌기 시작한 방향으로 계속 회전)
        if (barrelDir < 0)
        {
            while(GetEulerAngle(rollObj.localEulerAngles.z ) <= 0 && GetEulerAngle(rollObj.localEulerAngles.z) > -180)
            {
                rollObj.localEulerAngles -= (Vector3.forward )* spd;
                yield return null;
            }
            while (GetEulerAngle(rollObj.localEulerAngles.z ) <= 180 && GetEulerAngle(rollObj.localEulerAngles.z) >= 0)
            {
                rollObj.localEulerAngles -= (Vector3.forward) * spd;
                yield return null;
            }
        }
        else
        {
            while (GetEulerAngle(rollObj.localEulerAngles.z ) < 180f && GetEulerAngle(rollObj.localEulerAngles.z) >= 0)
            {
                rollObj.localEulerAngles += (Vector3.forward) * spd;
                yield return null;
            }
            while (GetEulerAngle(rollObj.localEulerAngles.z) < 0 && GetEulerAngle(rollObj.localEulerAngles.z) > -180)
            {
                rollObj.localEulerAngles += (Vector3.forward) * spd;
                yield return null;
            }
        }


        onShield = false;
        rollObj.localEulerAngles = Vector3.up * -180; //구를 후 방향을 바꾸지 않는다
    }
    IEnumerator SetShield()
    {
        // One charge is spent up front; for shieldDur seconds onShield is set, and CrashToObstacle
        // ignores hits.
        curShield--;
        onShield = true;
        shieldEff.SetActive(true);
        if (PlayerPrefs.GetInt("AudioState") != 2)
            AudioSource.PlayClipAtPoint(ShieldAudioClip, new Vector3(1, 1, 1));
        else Handheld.Vibrate();
        yield return new WaitForSeconds(shieldDur);
        onShield = false;
        shieldEff.SetActive(false);
        Debug.Log("SetShield end");

    }
    private float GetEulerAngle(float a)
    {
        if (a < 180)
            return a;
        else
            return 180 - a;
    }

}
