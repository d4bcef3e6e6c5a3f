/*
 * Drives the player ship each frame: joystick and arrow-key input add into xPos and yPos, which
 * are clamped to MOVE_WIDTH and the height limits and then written to movObj. Coroutines raise
 * timed animation flags for attack, damage, guard, jump and avoid, and Update picks one state by a
 * fixed priority, passing it to the AnimationPlayer only when the name changes. Score and life are
 * saved to PlayerPrefs every frame and pushed to the UIStage on the object found as
 * _MainController. Life below 1 leads through PlayerRetire to the GameOver scene. A curve begins
 * with SetTurnLeft or SetTurnRight, which move and tilt the ship until EndCurvePlayer clears
 * onCurve.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CaineController : PlayerController {
    /// <summary>
    /// Written to PlayerPrefs under "lastestPlay" in Awake.
    /// </summary>
    public int StageNum;    //used for check lastest stage, for continue
    /// <summary>
    /// LEFT and RIGHT are signs multiplied into keyboard steps; CURVE_LEFT and CURVE_RIGHT are the
    /// directions matched in Update, where -1 marks curve input as already taken.
    /// </summary>
    const int LEFT = -1, RIGHT = 1;
    const int CURVE_LEFT = 0, CURVE_RIGHT = 1;
    const string ANI_ATTACK = "Attack", ANI_AVOID = "Avoid", ANI_DAMAGE = "Damage", ANI_DIE = "Die";
    const string ANI_GUARD = "Guard", ANI_JUMP = "Jump", ANI_MOVE = "Move", ANI_TURN = "Turn";
    /// <summary>
    /// AddOption appends the side suffixes, so the base "Move" becomes "Move;Left"; the two turn
    /// states already carry their side and skip AddOption.
    /// </summary>
    const string ANI_OPTION_RIGHT = ";Right", ANI_OPTION_LEFT = ";Left", ANI_OPTION_STRAIGHT = ";Straight", ANI_TURN_LEFT = "Turn;Left", ANI_TURN_RIGHT = "Turn;Right";
    public float MOVE_WIDTH;    //Horizontal move value
    public float JUMP_HEIGHT;   //Vertical move value
    //*******   Animation State   ********//
    private bool onAnimated;
    private bool aniAttack;
    private bool aniAvoid;
    private bool aniDamage;
    private bool aniDie;
    private bool aniGuard;
    private bool aniJump;
    private bool aniMove;
    private bool aniTurn;               // not used now
    private bool aniJustGuard;
    private bool aniTurnLeft;
    private bool aniTurnRight;
    private bool aniOptionRight;
    private bool aniOptionLeft;
    private bool aniOptionStraight;
    private bool isStop;                //prevent overlapped 'die'	
    // ****** player move(not background) **********//
    public Transform movObj;
    public Transform rotObj;
    public GameObject atkObj;
    private float xPos, yPos;
    private float dY, b4Y;              // to determine jump animate up-down
    private bool onJump;                // prevent overlapped 'action'
    // ********* shot bullet ****************//
    public GameObject bullet;
    // ********* shield Ui **********//
    public GameObject shieldEff;
    public GameObject GuardEff;
    public float shieldDur;             // shield keep time
// ******   player retire & level continue **********//
    public bool continueLevel;
    public bool isLevelTwo;
    // ******** curving or interval *********/
    private bool readyToCurve;          // 차선 변경 가능 상태
    private bool completeCurve;         // 차선 변경 완료
    private bool onCurve;
    /// <summary>
    /// Lower clamp for yPos, used only when JUMP_HEIGHT is negative; otherwise the floor is 0.
    /// </summary>
    float JUMP_HEIGHT_LOW = -11f;       // 내려가는 점프 값
    // ********  Animation management  **********//
    // 이벤트 발생 시 Ani 에게 전달해서 그대로 실행한다.
    public AnimationPlayer Ani;
    /// <summary>
    /// The last requested state; ChangeAnimatedState compares each new request against it to decide
    /// whether to replay.
    /// </summary>
    private string aniState = ANI_MOVE + ";Straight";   //ex(Move;Left) default state 'Move;Straight'
    private float aniSpd = 1f;        // animation speed
    private float aniCrsSpd = .5f;    // cross speed
    // ********  Joystick, Keyboard control *********//
    float joystickSens = .35f;        // sensitivity of joystick input
    float joystickYSens = .5f;
    float keboardSens = .3f;
    // ********* car gimmick management ********** //
    private bool incReboundCenter;
    // ********   * Directing Rolling Code *   ******//
    public Transform[] rightPath;
    public Transform[] leftPath;
    public SmoothLookAtCsStage01 camOption;
    public Camera cam;
    /// <summary>
    /// Starts at LEFT (-1), which matches neither CURVE_LEFT nor CURVE_RIGHT, so no curve input
    /// counts until SetReadyToCurve sets a direction.
    /// </summary>
    private int curveDir = LEFT;   // direction
    private float rotSpd = 2f;     // rotation speed
    //yyy Awake yyy//
    //(static private int, because of 'nullreference exception' for 'thisScript' variable 'Start()')//
    static private int initLifeType1_ = 600;
    static private int initLifeType2_ = 800;
    void Awake () {
    // cp must be found here before the UIStage and OtherFunction calls further down in Awake.
    Screen.SetResolution(1280, 720, true);
    Application.targetFrameRate = 20;
    cp = GameObject.Find("_MainController");
    PlayerPrefs.SetInt("lastestPlay", StageNum);
		//due to polished stage vespa position, this value makes ship decend smoothly~!!
        if(JUMP_HEIGHT < 0){ yPos = JUMP_HEIGHT -1f -4f; }
        else { yPos = JUMP_HEIGHT - 4f; }
		// The yPos set just above starts 4 below JUMP_HEIGHT, or 5 below when JUMP_HEIGHT is
		// negative (5 gives 1, -2 gives -7). b4Y records the current height so that the first dY
		// in Update compares against a real position.
		b4Y = movObj.position.y;
    // Update writes score_ back to this key every frame, so the score carries over between scenes.
    score_ = PlayerPrefs.GetInt("Player Score");
        // player HP init & load //
    if(isLevelTwo){
            // On level two with continueLevel, life resumes from "Init Life", which Update saves
            // every frame; other level-two starts get the full 800, and level one always starts at
            // 600.
            if(continueLevel){
                initLife_ = initLifeType2_; curLife_ = PlayerPrefs.GetInt("Init Life");
            }
            else{
                initLife_ = initLifeType2_; curLife_ = initLife_;
            }
        }else{
            initLife_ = initLifeType1_; curLife_ = initLife_;
        }
    cp.GetComponent<UIStage>().SetEnergyNew(curLife_);
        
        // Normal time is restored, and StopGame is cleared because Update adds score only while it
        // is 0.
        Time.timeScale = 1;
        isStop = false;
        PlayerPrefs.SetInt("StopGame", 0);
        cp.GetComponent<OtherFunction>().SetBgm();
    }
    
    void Update () {
        Debug.Log("update step1");
    print("The variable is :");
		// yyy Store Player score when UIStage.cs is loaded.. yyy //        
        PlayerPrefs.SetInt("Player Score", score_);
        if(isLevelTwo){
            PlayerPrefs.SetInt("Init Life", curLife_);
        }
        
		//**** moving object **********//
        if(!incReboundCenter && !onCurve && curLife_ > 0){
          xPos += joystick.position.x * joystickSens;
          yPos += joystick.position.y * joystickYSens;
          // ***** animation state control **** //
          if(joystick.position.x > 0f){
            aniOptionStraight = false; aniOptionRight = true; aniOptionLeft = false;
          } 
          else if(joystick.position.x < 0f){
            aniOptionStraight = false; aniOptionRight = false; aniOptionLeft = true; 
          }
          else{
            aniOptionStraight = true; aniOptionRight = false; aniOptionLeft = false;
          }
          // A rise of more than .25 (half of joystickYSens) since the last frame starts the jump
          // animation once; onJump stays true until a frame with no rise, so steady climbing does
          // not restart it.
          dY = movObj.position.y - b4Y;
          if(dY > joystickYSens * .5f && !onJump){
            onJump = true;
            StopCoroutine("cJumpAnimation");
            StartCoroutine("cJumpAnimation");
          }
          else if(dY <= 0){
             onJump = false;
          }
          b4Y = movObj.position.y;
          // ***** keyboard input control ********* //
          if(Input.GetKey(KeyCode.LeftArrow)){
            xPos += LEFT * keboardSens;
            aniOptionStraight = false; aniOptionRight = false; aniOptionLeft = true;
          }
          if(Input.GetKey(KeyCode.RightArrow)){
            xPos += RIGHT * keboardSens;
            aniOptionStraight = false; aniOptionRight = true; aniOptionLeft = false;
          }
          if(!Input.GetKey(KeyCode.LeftArrow)&&!Input.GetKey(KeyCode.RightArrow)&&joystick.position.x == 0f){
            aniOptionStraight = true; aniOptionRight = false; aniOptionLeft = false;
          }
                    
          if(Input.GetKey(KeyCode.UpArrow)){     yPos += 1 * keboardSens; 
          }
          // While Up is held and the ship is below JUMP_HEIGHT, the jump animation restarts every
          // frame.
          if(Input.GetKey(KeyCode.UpArrow)){ 
            if(movObj.position.y < JUMP_HEIGHT ){
              onJump = true;
              StopCoroutine("cJumpAnimation");
              StartCoroutine("cJumpAnimation");
            }
          }
          if(Input.GetKey(KeyCode.DownArrow)){  yPos += -1 * keboardSens; }
          // Held Space calls AttackShip every frame, but onAttack lets only one shot through per
          // .1 second coroutine.
          if(Input.GetKey(KeyCode.Space)){ AttackShip(); }
          if(Input.GetKey(KeyCode.Z)){ ShieldOn(); }
          Debug.Log("update step2");
          // ** curve interval input control **// ..
          if(readyToCurve){
           if(curveDir == CURVE_LEFT){
             if(joystick.position.x < -0.5 || Input.GetKeyDown(KeyCode.LeftArrow)){
                completeCurve = true;
                curveDir = -1;
             }
           }
           else if(curveDir == CURVE_RIGHT){
             if(joystick.position.x > 0.5 || Input.GetKeyDown(KeyCode.RightArrow)){
                completeCurve = true;
                curveDir = -1;
             }
           }
         }
        } // ** control available end **//
        Debug.Log("update step3");
		// ***** restriction of move distance ***** //
        if(yPos > JUMP_HEIGHT){
            yPos = JUMP_HEIGHT;
        }
        if(JUMP_HEIGHT < 0){
            if(yPos < JUMP_HEIGHT_LOW){ yPos = JUMP_HEIGHT_LOW;  }
            }
        else if(yPos < 0){ yPos = 0; }
        if(xPos > MOVE_WIDTH*1f) { xPos = MOVE_WIDTH*1f; }
        if(xPos < MOVE_WIDTH*-1f) { xPos = MOVE_WIDTH*-1f; }
        // ***** apply relative move ***** //
        movObj.position = Vector3.right * xPos + Vector3.up * movObj.position.y;
        movObj.position = Vector3.right * movObj.position.x + Vector3.up * yPos;

		//**** player animation control ***** //
        if(aniDie){ ChangeAnimatedState(ANI_DIE, 1, .5f); }
        // when player turn left or right
        else if(aniTurnLeft){
            ChangeAnimatedState(ANI_TURN_LEFT, .5f, .5f);
            }
        else if(aniTurnRight){
            ChangeAnimatedState(ANI_TURN_RIGHT, .5f, .5f);
            }
        else if(aniDamage){ ChangeAnimatedState(AddOption(ANI_DAMAGE), .5f, .2f); }
        else if(aniAttack){ ChangeAnimatedState(AddOption(ANI_ATTACK), 2f, .1f); }
        else if(aniJustGuard){  ChangeAnimatedState(ANI_GUARD, 1f, .1f);  }
        else if(aniGuard) {  ChangeAnimatedState(AddOption(ANI_GUARD), 1f, .2f); }
        else if(aniAvoid) { ChangeAnimatedState(AddOption(ANI_AVOID), 1f, .2f); }
        else if(aniJump) {  ChangeAnimatedState(ANI_JUMP, 1f, .05f); }
        else { ChangeAnimatedState(AddOption(ANI_MOVE), 1f, .2f); }
        //control function
        if(!onAnimated){
            Ani.PlayByName(aniState, aniSpd, aniCrsSpd); onAnimated = true;
        }
		// **** Score Plus Control **** //
        float dTime = Time.deltaTime;
        oldTime_ += dTime;
        if(!isStop && PlayerPrefs.GetInt("StopGame") == 0){
            score_ += (int)(100 * dTime);  }
        cp.GetComponent<UIStage>().SetScore(score_);
        Debug.Log(oldTime_);
        Debug.Log("life="+ curLife_);
        Debug.Log("Time.deltaTime=" + Time.deltaTime);
		//***** HP Plus Control **** //
        if(oldTime_ > 1){
            Debug.Log("step3-1 in");
            
            oldTime_ = 0;
            curLife_ += subLife_;
            cp.GetComponent<UIStage>().SetEnergyNew(curLife_);
            if(curLife_ < 100){ cp.GetComponent<UIStage>().SetWarningSign();
                if(PlayerPrefs.GetInt("AudioState") != 2){
                    AudioSource.PlayClipAtPoint(warningAudioClip, new Vector3(1,1,1));
                }else{ Handheld.Vibrate(); }
                }
        }
        // This runs every frame, but PlayerRetire returns once isStop is set, so GameOver starts
        // only once.
        if(curLife_ < 1){
            PlayerRetire();
        }

        Everyplay.SharedInstance.SetMetadata("name", "test");
        Everyplay.SharedInstance.SetMetadata("score", score_);
        Debug.Log("update step4");
    }
    
    // ****** animation Control call by update ******//
    void ChangeAnimatedState(string ani, float spd, float crsspd){
        // onAnimated is cleared only on a new name, which lets Update replay the state once.
        if(!ani.Equals(aniState)){ onAnimated = false; }
        aniState = ani; aniSpd = spd; aniCrsSpd = crsspd;
    }
    // ***** animation option add func ***** //
    string AddOption(string baseState){
        // Left wins over right and right over straight; with no flag set, the base name comes back
        // unchanged.
        string result = baseState;
        if(aniOptionLeft){ result += ANI_OPTION_LEFT; }
        else if(aniOptionRight){ result += ANI_OPTION_RIGHT; }
        else if(aniOptionStraight){ result += ANI_OPTION_STRAIGHT; }
        return result;
    }
    
    //*********   player shield       *********//
    public void ShieldOn(){
        if(!onShield && curShield > 0){
            StartCoroutine(SetShield());
        }
    }
    IEnumerator SetShield(){
        curShield--;
        onShield = true;
        shieldEff.SetActive(true);
        StopCoroutine("cGuardAnimation");
        StartCoroutine("cGuardAnimation");
                if(PlayerPrefs.GetInt("AudioState") != 2){
                    AudioSource.PlayClipAtPoint(ShieldAudioClip, new Vector3(1,1,1));
                }else{
                    Handheld.Vibrate();
                }
        // The shield and the guard animation both last shieldDur seconds.
        yield return new WaitForSeconds(shieldDur);
        onShield = false;
        shieldEff.SetActive(false);
    }
    
    /// <summary>
    /// Hits after stage clear are ignored. A hit while the shield is up and no attack is running
    /// only replays the guard effect. Any other hit slows the scroll, adds crash_ to life, and then
    /// either retires the player or shakes the camera.
    /// </summary>
    void CrashToObstacle(GameObject obj){
        if(stage.stageClear){
            return;
        }
        if(!onAttack && onShield){
            // Turning the effect off and back on restarts it even if it is still active.
            GuardEff.SetActive(false); GuardEff.SetActive(true);
            StopCoroutine("cJustGuardAnimation");
            StartCoroutine("cJustGuardAnimation");
            return;
        }
        cp.GetComponent<ScrollMap>().DeAccSpeed(.3f, .02f);
        StopCoroutine("cDamagedAnimation");
        StartCoroutine("cDamagedAnimation");
        // ** deduct hp ** //
        curLife_ += crash_;
        cp.GetComponent<UIStage>().SetEnergyNew(curLife_);
        // **** if player life gone ****//
        if(curLife_ < 1){
            PlayerRetire(); return;
        }
        // ** Screen shake ** //
        Hashtable args = new Hashtable();
        args.Add("x", .5f);
        args.Add("time", .3f);
        iTween.ShakePosition(GameObject.Find("MainCam"), args);
    }
    void CrashToObstacleCar(GameObject obj){
        if(stage.stageClear){
            return; }
        // The ship is moved at once to (0, yPos, 0) with yPos raised by 1; xPos is unchanged, so
        // the next Update puts x back.
        yPos+=1;
        movObj.position = Vector3.up * yPos;
        if(!onAttack && onShield){
            GuardEff.SetActive(false); GuardEff.SetActive(true);
            StopCoroutine("cJustGuardAnimation");
            StartCoroutine("cJustGuardAnimation");
            return;
        }
        cp.GetComponent<ScrollMap>().DeAccSpeed(.3f, .02f);
        StopCoroutine("cDamagedAnimation");
        StartCoroutine("cDamagedAnimation");
        // ** deduct hp ** //
        curLife_ += crash_;
        cp.GetComponent<UIStage>().SetEnergyNew(curLife_);
        // **** if player life gone ****//
        if(curLife_ < 1){  PlayerRetire(); return; }
        // ** Screen shake ** //
        Hashtable args = new Hashtable();
        args.Add("x", .5f);
        args.Add("time", .3f);
        iTween.ShakePosition(GameObject.Find("MainCam"), args);

    }
    // yyy  Guard animation wait yyy//
    IEnumerator cGuardAnimation() {
        aniGuard = true;
        yield return new WaitForSeconds(shieldDur);
        aniGuard = false;
    }
    // yyy  just guard animation yyy//
    IEnumerator cJustGuardAnimation(){
        aniJustGuard = true;
        yield return new WaitForSeconds(Ani.GetAnimationDuration(ANI_GUARD));
        aniJustGuard = false;
    }
    // yyy  damage res animation yyy//
    IEnumerator cDamagedAnimation() {
        aniDamage = true;
        // The straight damage clip's length is used for every side.
        yield return new WaitForSeconds(Ani.GetAnimationDuration("Damage;Straight"));
        aniDamage = false;
    }
    // yyy  jump animation yyy//
    IEnumerator cJumpAnimation() {
        aniJump = true;
        yield return new WaitForSeconds(Ani.GetAnimationDuration(ANI_JUMP));
        aniJump = false;
    }
    // yyy  player retire yyy//
    void PlayerRetire(){
        // isStop is set before the stage-clear check, so after a clear this call does nothing and
        // cannot run again.
        if(isStop){ return; }
        isStop = true;
        if(stage.stageClear){ return; }
        StartCoroutine(GameOver());
        aniDie = true;
    }
    // yyy  hit the fense yyy//
    void CrashToFense(){
        cp.GetComponent<ScrollMap>().BreakSpeed(0);
        PlayerRetire();
    }
    //yyy   Game Over code yyy//
    IEnumerator GameOver() {
        // WaitForSeconds uses scaled time, so .4 seconds at half speed lasts about .8 real seconds
        // before the scene loads.
        Time.timeScale = 0.5f;
        yield return new WaitForSeconds(.4f);
        Time.timeScale = 1;
        Application.LoadLevel("GameOver");
    }
    
    //************  Curve Rolling Code ***********//
    void DirectTurnWork(Transform[] path){
        // iTween moves movObj along the path over 2 seconds at a linear pace and then calls
        // EndCurvedMoving on this object; xPos and yPos reset to 0 so that input resumes from the
        // centre.
        Hashtable args = new Hashtable();
        args.Add("path", path);
        args.Add("movetopath", true);
        args.Add("time", 2f);
        args.Add("easetype", iTween.EaseType.linear);
        args.Add("oncomplete", "EndCurvedMoving");
        args.Add("oncompletetarget", gameObject);
        iTween.MoveTo(movObj.gameObject, args);
        yPos = 0;
        xPos = 0;
    }
    public void SetTurnLeft(bool flag){
        // Only true starts the movement; false just clears the turn animation flag.
        if(flag){
            onCurve = true;
            DirectTurnWork(leftPath);
            StartCoroutine(cSetTurnLeft());
        }
        aniTurnLeft = flag;
    }
    IEnumerator cSetTurnLeft(){
        // The ship tilts 2 degrees per frame to 30 while the field of view narrows toward 25,
        // waits for onCurve to clear, then tilts back at 3 degrees per frame while the view widens
        // toward 37, and finally snaps both values.
        while(GetEulerAngle(rotObj.localEulerAngles.z) < 30){
                rotObj.localEulerAngles += Vector3.forward * rotSpd;
                if(cam.fieldOfView > 25){ cam.fieldOfView -= 1f; }
                yield return null;
        }
        while(onCurve){
            yield return null;
        }
        while(GetEulerAngle(rotObj.localEulerAngles.z) > 0){
            rotObj.localEulerAngles += Vector3.forward * (-rotSpd*1.5f);
            if(cam.fieldOfView < 37){ cam.fieldOfView += 1f; }
            yield return null;
        }
        cam.fieldOfView = 37;
        rotObj.localEulerAngles = Vector3.zero;
    }
    public void SetTurnRight(bool flag){
        if(flag){
            onCurve = true;
            DirectTurnWork(rightPath);
            StartCoroutine(cSetTurnRight());
        }
        aniTurnRight = flag;
    }
    IEnumerator cSetTurnRight() {
         // This mirrors the left turn: the ship tilts to -30, which GetEulerAngle makes readable
         // because the raw angle there is 330.
         while(GetEulerAngle(rotObj.localEulerAngles.z) > -30){
                rotObj.localEulerAngles += Vector3.forward * (-rotSpd);
                if(cam.fieldOfView > 25){ cam.fieldOfView -= 1f; }
                yield return null;
        }
        while(onCurve){
            yield return null;
        }
        while(GetEulerAngle(rotObj.localEulerAngles.z) < 0){
            rotObj.localEulerAngles += Vector3.forward * (rotSpd*1.5f);
            if(cam.fieldOfView < 37){ cam.fieldOfView += 1f; }
            yield return null;
        }
        cam.fieldOfView = 37;
        rotObj.localEulerAngles = Vector3.zero;
    }
	/******** called by iTween 마침이벤트 call ********/
    void EndCurvedMoving(){
    }
    /// <summary>
    /// Clearing onCurve releases the waiting tilt coroutine and re-enables input in Update.
    /// </summary>
    public void EndCurvePlayer(){
        SetTurnLeft(false); SetTurnRight(false);
        onCurve = false;
    }
    public void SetReadyToCurve(int dir){
        readyToCurve = true; completeCurve = false; curveDir = dir;
    }
    public bool isCurvingInputDone(){
        return completeCurve;
    }

// ************ Ship Attack Control ************//
    public void AttackShip(){
        // While a shot is in progress, calls are ignored.
        if(onAttack){ return; }
        StopCoroutine("cAttackShip");
        StartCoroutine("cAttackShip");
    }
    
    /// <summary>
    /// After .1 seconds, a bullet spawns at atkObj and is destroyed 2 seconds later; only then are
    /// the flags cleared, so shots are at least .1 seconds apart.
    /// </summary>
    IEnumerator cAttackShip() {
        aniAttack = true;
        onAttack = true;
                if(PlayerPrefs.GetInt("AudioState") != 2){
                    AudioSource.PlayClipAtPoint(gunAudioClip, new Vector3(1,1,1));
                }
        yield return new WaitForSeconds(.1f);
        GameObject created = Instantiate(bullet) as GameObject;
        created.transform.position = atkObj.transform.position;
        Destroy(created, 2f);
        aniAttack = false;
        onAttack = false;
    }
   
// ************ obstacle avoid Control ************//
    void GrazeObstacle(){
        StartCoroutine(cGrazeObstacle());
    }
    // yyy  graze back wait yyy//
    IEnumerator cGrazeObstacle() {
        aniAvoid = true;
        // The "Avoid;Left" clip's length is used for every side.
        yield return new WaitForSeconds(Ani.GetAnimationDuration("Avoid;Left"));
        aniAvoid = false;
    }
//*******  CarStage pushed out Rebound Center Code ******//
    IEnumerator cReboundCenter(){
        incReboundCenter = true;
        float movSpd = .4f; yPos += 3;
        if(movObj.position.x < 0){
            while(movObj.position.x < 0){
                xPos += movSpd; yield return null;
            }
        }else if(movObj.position.x > 0){
            while(movObj.position.x > 0){
                xPos -= movSpd; yield return null;
            }
        }
        incReboundCenter = false;
    }
    
    /// <summary>
    /// Maps the 0 to 360 range to -180 to 180, so 350 becomes -10 and the tilt loops can compare
    /// against negative limits.
    /// </summary>
    private float GetEulerAngle(float a){
        return a < 180? a : a - 360 ;
    }
}
