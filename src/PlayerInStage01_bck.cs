using UnityEngine;
using System.Collections;

/**
 * Player controller for Stage 1
 */ 
public class PlayerInStage01_bck : MonoBehaviour
{

	// 그냥 상수. 대문자로 한다!
	private const int LEFT = -1;
	private const int RIGHT = 1;
	private const int CURVE_LEFT = 0;				// 왼쪽으로 회피기동을 하는 상태
	private const int CURVE_RIGHT = 1;				// 오른쪽으로 회피기동을 하는 상태


	// 이미지 애니메이션 부분.
	private const string ANI_ATTACK 		= "Attack";
	private const string ANI_AVOID			= "Avoid";
	private const string ANI_DAMAGE			= "Damage";
	private const string ANI_DIE			= "Die";
	private const string ANI_GUARD			= "Guard";
	private const string ANI_JUMP			= "Jump";
	private const string ANI_MOVE			= "Move";
	private const string ANI_TURN			= "Turn";

	private const string ANI_OPTION_RIGHT		= ";Right";
	private const string ANI_OPTION_LEFT		= ";Left";
	private const string ANI_OPTION_STRAIGHT	= ";Straight";

	private const string ANI_TURN_LEFT			= "Turn;Left";
	private const string ANI_TURN_RIGHT			= "Turn;Right";
	

	// 스테이지 번호 설정 해줘야 한다.
	// '이어하기' 기능 때문에 필요합니다.
	public int StageNum;

	// 이 값을 조정해서 최대 이동 폭을 정할 수 있습니다.
	// 비행기 배경 이미지가 가려지지만 않으면 값을 크게해도 무방 합니다.
	public float MOVE_WIDTH;

	// 이 값을 조정해서 최대 점프 폭을 정할 수 있습니다.
	// 비행기 배경 이미지가 가려지지만 않으면 값을 크게해도 무방 합니다.	
	public float JUMP_HEIGHT;


	// true/false 상태로 변수만 조작해서 애니메이션 연출
	private bool onAnimated;
	private bool aniAttack;
	private bool aniAvoid;
	private bool aniDamage;
	private bool aniDie;
	private bool aniGuard;
	private bool aniJump;
	private bool aniMove;
	private bool aniTurn;
	private bool aniJustGuard;
	private bool aniTurnLeft;
	private bool aniTurnRight;
	private bool aniOptionRight;
	private bool aniOptionLeft;
	private bool aniOptionStraight;

	public Transform movObj;	// 움직일 모든 객체의 최상위 변수
	public GameObject atkObj;	// 공격할 객체의 위치 기준을 제시하는 객체

	// 위치값은 프로퍼티가 아니라서 이렇게 멤버변수를 만들어서 조작해야 함.
	private float xPos;
	private float yPos;
	private string aniState = ANI_MOVE + ANI_OPTION_STRAIGHT;

	//탄
	public GameObject bullet;
	bool onAttack;

	//방어막
	public GameObject shieldEff;
	//방어막을 세울수 있는 지속시간
	public float shieldDur;
	//방어막 펼치는 중
	bool onShield;


	// 곡선
	bool readyToCurve;
	bool completeCurve;			// 플레이어의 조작에 의해서 태동이 끝나는 회수를 체크할 변수
	bool onCurve;

	public Joystick joystick;

	public StageTimer stage;

	public AnimationPlayer Ani;

	// 제어하는 옵션 변수
	private float aniSpd = 1.0f;
	private float aniCrsSpd = 0.5f;
	private bool canControl = true;

	// 제어 감도들
	private float joystickSens = 0.2f;
	private float joystickYSens = 0.3f;
	


	//현재 남아 있는 쉴드의 갯수
	int curShield = 5;

	//현재 남아 있는 체력 (퓨엘)
	int curHealth = 5;

	private int curveDir = -1;

	GameObject cp;



	void Awake() {
		Screen.SetResolution (960, 640, true);

		Application.targetFrameRate = 60;			// 프레임 제한 시킨다.

		cp = GameObject.Find("_MainController");
		PlayerPrefs.SetInt("lastestPlay", StageNum);

	}

	void Update() {
		if(!onCurve) {
			if(canControl) {
				// 조이스틱을 통해서 방향을 제어
				xPos += joystick.position.x * joystickSens;
				yPos += joystick.position.y * joystickYSens;



				if(joystick.position.x > 0) {
					aniOptionStraight = false;
					aniOptionRight = true;
					aniOptionLeft = false;
				}
				else if(joystick.position.x < 0) {
					aniOptionStraight = false;
					aniOptionRight = false;
					aniOptionLeft = true;
				}
				else {
					aniOptionStraight = true;
					aniOptionRight = false;
					aniOptionLeft = false;
				}
				
				if(readyToCurve) {
					// 비행기 회피 로직 수행...
					if(curveDir == CURVE_LEFT) {					
						if(joystick.position.x < -0.5f || Input.GetKeyDown(KeyCode.LeftArrow)) {
							completeCurve = true;
							curveDir = -1;						
						}
					}
					else if(curveDir == CURVE_RIGHT) {
						if(joystick.position.x > 0.5f || Input.GetKeyDown(KeyCode.RightArrow)) {
							completeCurve = true;
							curveDir = -1;						
						}
					}
				}
			}
		}

		if(onCurve) {	// 회피 애니메이션이 실행되는 동안에...			
			if(aniTurnLeft) {		// 왼쪽으로 회피중일 때...
				xPos += 0.15f;
				if(yPos < 3.0f) {
					yPos += 0.1f;
				}
				
			}
			else if(aniTurnRight) {	// 오른쪽으로 회피중일 때...
				xPos += -0.15f;
				if(yPos < 3.0f) {
					yPos += 0.1f;
				}				
			}
		}


		// 움직일 수 있는 부분.
		if(yPos > JUMP_HEIGHT) {
			yPos = JUMP_HEIGHT;
		}
		if(yPos < 0) {
			yPos = 0;
		}


		if(xPos > MOVE_WIDTH * 1) {
			xPos = MOVE_WIDTH * 1;
		}
		if(xPos < MOVE_WIDTH * -1) {
			xPos = MOVE_WIDTH * -1;
		}


		movObj.position = Vector3.right * xPos + Vector3.up * movObj.position.y;
		movObj.position = Vector3.right * movObj.position.x + Vector3.up * yPos;

		/// 애니메이션 제어 부분.

		if(aniDie) {
			ChangeAnimatedState(ANI_DIE, 1.0f, 0.5f);
		}
		else if(aniTurnLeft) {
			ChangeAnimatedState(ANI_TURN_LEFT, 0.5f, 0.5f);
		}
		else if(aniTurnRight) {
			ChangeAnimatedState(ANI_TURN_RIGHT, 0.5f, 0.5f);
		}
		else if(aniDamage) {
			ChangeAnimatedState(AddOption(ANI_DAMAGE), 0.5f, 0.2f);
		}
		else if(aniAttack) {
			ChangeAnimatedState(AddOption(ANI_ATTACK), 2.0f, 0.1f);
		}
		else if(aniJustGuard) {
			ChangeAnimatedState(ANI_GUARD, 1.0f, 0.1f);
		}
		else if(aniGuard) {
			// 이동을 하면서 Guard를 할 경우에는 ;Left, ;Right, Straight 가 붙어야 함.
			ChangeAnimatedState(AddOption(ANI_GUARD), 1.0f, 0.2f);
		}
		else if(aniAvoid) {
			ChangeAnimatedState(AddOption(ANI_AVOID), 1.0f, 0.2f);
		}
		else if(aniJump) {
			ChangeAnimatedState(ANI_JUMP, 0.5f, 0.5f);
		}
		else {
			ChangeAnimatedState(AddOption(ANI_MOVE), 1.0f, 0.2f);
		}

		if(onAnimated == false) {
			Debug.Log(aniState);
			Ani.PlayByName(aniState, aniSpd, aniCrsSpd);
			onAnimated = true;
		}
	}



	// 이 플레이어의 애니메이션을 바꿔준다.
	private void ChangeAnimatedState(string ani, float spd, float crsspd) {
		if(!ani.Equals(aniState)) {
			onAnimated = false;
		}

		aniState = ani;
		aniSpd = spd;
		aniCrsSpd = crsspd;
	}


	private string AddOption(string baseState) {
		string opt = baseState;
		if(aniOptionLeft) {
			opt += ANI_OPTION_LEFT;
		}
		else if(aniOptionRight) {
			opt += ANI_OPTION_RIGHT;
		}
		else if(aniOptionStraight) {
			opt += ANI_OPTION_STRAIGHT;
		}

		return opt;
	}



	public void ShieldOn()
	{
		if (onShield != true && curShield > 0)
			StartCoroutine(SetShield());
	}

	private void RestoreShield()
	{
		curShield++;
		if(curShield > 5) {
			curShield = 5;
		}
		cp.GetComponent<UIStage>().SetShield(curShield);
	}


	private IEnumerator SetShield()
	{
		cp.GetComponent<UIStage>().SetShield(curShield - 1);
		curShield--;
		onShield = true;
		shieldEff.SetActive(true);

		StopCoroutine("cGuardAnimation");
		StartCoroutine("cGuardAnimation");

		yield return new WaitForSeconds(shieldDur);
		onShield = false;
		shieldEff.SetActive(false);
	}




	/// <summary>
	/// 장애물에 직접 부딪힌 경우
	/// </summary>
	/// <param name="obj">Object.</param>
	private void CrashToObstacle(GameObject obj) {

		if(stage.stageClear) {
			return;
		}


		if(!onAttack && onShield) {
			// 쉴드를 쳤을 경우...
			StopCoroutine("cJustGuardAnimation");
			StartCoroutine("cJustGuardAnimation");
			return;
		} 

		// 쉴드를 치지 않았을 경우...
		cp.GetComponent<ScrollMap>().DeAccSpeed(0.3f, 0.02f);
		
		Hashtable hash = new Hashtable();
		
		hash.Add("x", 0.5f);
		hash.Add("time", 0.3f);
		iTween.ShakePosition(GameObject.Find("MainCam"), hash);			
		
		StopCoroutine("cDamagedAnimation");
		StartCoroutine("cDamagedAnimation");

		curHealth--;

		cp.GetComponent<UIStage>().SetEnergy(curHealth);


		if(curHealth < 1) {
			PlayerRetire();
		}
	}

	private IEnumerator cGuardAnimation() {
		aniGuard = true;
		
		yield return new WaitForSeconds(shieldDur);
		
		aniGuard = false;
	}


	private IEnumerator cJustGuardAnimation() {
		aniJustGuard = true;
		
		yield return new WaitForSeconds(Ani.GetAnimationDuration(ANI_GUARD));
		
		aniJustGuard = false;
	}

	private IEnumerator cDamagedAnimation() {
		aniDamage = true;
		
		yield return new WaitForSeconds(Ani.GetAnimationDuration("Damage;Straight"));
		
		aniDamage = false;
	}
	



	private void PlayerRetire() {
		if(stage.stageClear) {
			return;
		}

		StartCoroutine(this.GameOver());
		aniDie = true;

	}



	private void GetPoint(GameObject obj) {
		
		obj.SetActive(false);
		
	}



	/// <summary>
	/// 미션 실패 방벽에 맞은 경우
	/// </summary>
	private void CrashToFense() {
		cp.GetComponent<ScrollMap>().BreakSpeed(0);
		//플레이어 퇴장 애니메이션 시작

		PlayerRetire();
			
	}



	private IEnumerator GameOver()
	{
		yield return new WaitForSeconds(3.0f);

		Application.LoadLevel("GameOver");
	}




		
	/// <summary>
	/// 회전관련 
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void SetTurnLeft(bool flag) {
		if(flag) {
			onCurve = true;
		}
		aniTurnLeft = flag;
	}

	public void SetTurnRight(bool flag) {
		if(flag) {
			onCurve = true;
		}
		aniTurnRight = flag;
	}

	public void EndCurvePlayer() {
		onCurve = false;
		SetTurnLeft(false);
		SetTurnRight(false);
	}


	public void SetReadyToCurve(int dir) {
		readyToCurve = true;
		completeCurve = false;
		curveDir = dir;
	}


	public bool isCurvingInputDone() {
		return completeCurve;
	}




	public void AttackShip()
	{
		StopCoroutine("cAttackShip");
		StartCoroutine("cAttackShip");
	}
	IEnumerator cAttackShip()
	{
		aniAttack = true;
		onAttack = true;

		// 에니메이션이 등장하고, 0.1초 뒤에 탄이 등장
		yield return new WaitForSeconds(0.1f);
		// 탄 객체를 만들어서 표시시킨다.
		GameObject created = Instantiate(bullet) as GameObject;
		created.transform.position = atkObj.transform.position;
		Destroy(created, 0.5f);

		// 탄이 발사되고 0.5초 뒤에 에니메이션 종료
		yield return new WaitForSeconds(0.5f);
		aniAttack = false;
		onAttack = false;
	}




	private void GrazeObstacle() {
		StartCoroutine(cGrazeObstacle());
	}


	private IEnumerator cGrazeObstacle() {
		aniAvoid = true;
		yield return new WaitForSeconds(Ani.GetAnimationDuration("Avoid;Left"));
		aniAvoid = false;
	}

	private IEnumerator cReboundCenter() {
		float movSpd = 0.2f;
		if(movObj.position.x < 0) {
			movSpd *= 1.0f;
			while(movObj.position.x < 0)
			{
				movObj.position += Vector3.right * movSpd;
				yield return null;
			}
		}
		else if(movObj.position.x > 0) {
			movSpd *= -1.0f;
			while(movObj.position.x > 0)
			{
				movObj.position += Vector3.right * movSpd;
				yield return null;
			}
		}
	}
}
