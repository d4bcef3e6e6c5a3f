using UnityEngine;
using System.Collections;

public class PlayerInStage02 : MonoBehaviour {


	// 이 값을 조정해서 최대 이동 폭을 정할 수 있습니다.
	// 비행기 배경 이미지가 가려지지만 않으면 값을 크게해도 무방 합니다.
	private const int MOVE_WIDTH = 4;

	// 그냥 상수. 대문자로 한다!
	private const int LEFT = -1;
	private const int RIGHT = 1;
	private const float JUMP_HEIGHT = 4.5f;

	private const int CURVE_LEFT = 0;				// 왼쪽으로 회피기동을 하는 상태
	private const int CURVE_RIGHT = 1;				// 오른쪽으로 회피기동을 하는 상태


	// 이미지 애니메이션 부분.
	private const string ANI_MOVE = "Move";
	private const string ANI_JUMP = "Jump";
	private const string ANI_DAMAGE = "Damage";
	private const string ANI_GUARD = "Guard";
	private const string ANI_DIE = "Die";
	private const string ANI_WALLLEFT = "Move;Left";
	private const string ANI_WALLRIGHT = "Move;Right";


	private const string ANI_OPTION_RIGHT		= ";Right";
	private const string ANI_OPTION_LEFT		= ";Left";
	private const string ANI_OPTION_STRAIGHT	= ";Straight";

	// true/false 상태로 변수만 조작해서 애니메이션 연출
	private bool onAnimated;
	private bool aniWallLeft;
	private bool aniWallRight;
	private bool aniMove;
	private bool aniJump;
	private bool aniDamage;
	private bool aniGuard;
	private bool aniDie;
	private bool aniJustGuard;
	private bool aniOptionRight;
	private bool aniOptionLeft;
	private bool aniOptionStraight;




	public Transform movObj;	// 움직일 모든 객체의 최상위 변수

	public GameObject atkObj;	// 공격할 객체의 위치 기준을 제시하는 객체



	//Bullet
	public GameObject bullet;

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

	// 위치값은 프로퍼티가 아니라서 이렇게 멤버변수를 만들어서 조작해야 함.
	private float xPos;
	private float yPos;


	public AnimationPlayer Ani;

	private string aniState = ANI_MOVE + ";Straight"; 
	private float aniSpd = 1.0f;





	//현재 남아 있는 쉴드의 갯수
	int curShield = 5;

	//현재 남아 있는 체력 (퓨엘)
	int curHealth = 5;

	float keboardSens = 0.2f;
	float joystickSens = 0.2f;
	float joystickYSens = 0.2f;

	private int curveDir = -1;

	GameObject cp;




	void Awake() {
		Screen.SetResolution (960, 640, true);
		cp = GameObject.Find("_MainController");
		PlayerPrefs.SetInt("lastestPlay", 2);
	}


	
	void Update() {

		if(!onCurve) {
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

		}



		if(readyToCurve) {
			// 비행기 회피 로직 수행...

			if(curveDir == CURVE_LEFT) {
				
				if(Input.GetKeyDown(KeyCode.LeftArrow)) {
					completeCurve = true;
					curveDir = -1;
				}
				
				if(joystick.position.x < -0.8) {
					completeCurve = true;
					curveDir = -1;
				}
			}
			else if(curveDir == CURVE_RIGHT) {
				if(Input.GetKeyDown(KeyCode.RightArrow)) {
					completeCurve = true;
					curveDir = -1;
				}
								
				if(joystick.position.x > 0.8) {
					completeCurve = true;
					curveDir = -1;
				}
			}
		}

		if(onCurve) {	// 회피 애니메이션이 실행되는 동안에...
			
			if(aniWallLeft) {		// 왼쪽으로 회피중일 때...
				xPos += 0.15f;
				if(yPos < 3.0f) {
					yPos += 0.1f;
				}
				
			}
			else if(aniWallRight) {	// 오른쪽으로 회피중일 때...
				xPos += -0.15f;
				if(yPos < 3.0f) {
					yPos += 0.1f;
				}				
			}
		}




		//움직일 수 있는 부분.
		if(yPos > JUMP_HEIGHT) {
			yPos = JUMP_HEIGHT;
		}
		if(yPos < 0) {
			yPos = 0;
		}
		
		if(xPos > MOVE_WIDTH) {
			xPos = MOVE_WIDTH;
		}
		if(xPos < -MOVE_WIDTH) {
			xPos = -MOVE_WIDTH;
		}


		movObj.position = Vector3.right * xPos + Vector3.up * movObj.position.y;
		movObj.position = Vector3.right * movObj.position.x + Vector3.up * yPos;



		// 애니메이션 업데이트 부분.
		if(aniWallLeft) {
			ChangeAnimatedState(ANI_WALLLEFT, 1.0f);
		}
		else if(aniWallRight) {
			ChangeAnimatedState(ANI_WALLRIGHT, 1.0f);
		}
		else if(aniDie) {
			ChangeAnimatedState(ANI_DIE, 1.0f);
		}
		else if(aniDamage) {
			ChangeAnimatedState(AddOption(ANI_DAMAGE), 1.0f);
		}
		else if(aniJustGuard) {
			ChangeAnimatedState(ANI_GUARD, 1.0f);
		}
		else if(aniGuard) {
			ChangeAnimatedState(AddOption(ANI_GUARD), 1.0f);
		}
		else if(aniJump) {
			ChangeAnimatedState(ANI_JUMP, 1.5f);
		}
		else {
			ChangeAnimatedState(AddOption(ANI_MOVE), 1.0f);
		}

		if(onAnimated == false) {
			Ani.PlayByName(aniState, aniSpd);
			onAnimated = true;
		}
	}



	// 이 플레이어의 애니메이션을 바꿔준다.
	private void ChangeAnimatedState(string ani, float spd) {
		if(!ani.Equals(aniState)) {
			onAnimated = false;
		}
		
		aniState = ani;
		aniSpd = spd;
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



	private void RestoreShield()
	{
		curShield++;
		if(curShield > 5) {
			curShield = 5;
		}
		cp.GetComponent<UIStage>().SetShield(curShield);
	}



	public void ShieldOn()
	{
		if (onShield != true && curShield > 0) {
			StartCoroutine(SetShield());
		}
	}

	private IEnumerator SetShield()
	{
		//현재 남아 있는 쉴드의 갯수를 텍스트에 출력함
		cp.GetComponent<UIStage>().SetShield(curShield - 1);
		
		//쉴드 개수를 하나 줄임
		curShield--;
		
		onShield = true;
		
		shieldEff.SetActive(true);
		
		StopCoroutine("cGuardAnimation");
		StartCoroutine("cGuardAnimation");

		yield return new WaitForSeconds(shieldDur);
		
		onShield = false;
		
		shieldEff.SetActive(false);
	}





	void CrashToObstacle(GameObject obj) {

		if(onShield) {

			// 쉴드를 쳤을 경우...

			StopCoroutine("cJustGuardAnimation");
			StartCoroutine("cJustGuardAnimation");

		} 
		else {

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
		StartCoroutine(this.GameOver());
		aniDie = true;
	}




	private void GetPoint(GameObject obj) {
		
		obj.SetActive(false);
		
	}






	// 미션 실패 방벽에 맞은 경우
	private void CrashToFense() {
		cp.GetComponent<ScrollMap>().BreakSpeed(0);
		//플레이어 퇴장 애니메이션 시작
		
		PlayerRetire();
		
	}



	
	
	
	IEnumerator GameOver()
	{
		yield return new WaitForSeconds(3.0f);
		
		Application.LoadLevel("GameOver");
	}





	/**
	 * 커브 관련 함수들
	 */
	public void SetTurnLeft(bool flag) {
		if(flag) {
			onCurve = true;
		}
		aniWallLeft = flag;
	}
	public void SetTurnRight(bool flag) {
		if(flag) {
			onCurve = true;
		}
		aniWallRight = flag;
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
		//적을 공격하는 탄을 만들어서 위치시킨다.
		GameObject created = Instantiate(bullet) as GameObject;
		created.transform.position = atkObj.transform.position;
		Destroy(created, 0.5f);
	}




}
