/*
 * Maps the obstacle's type to an event name in Start. On trigger entry it sends that name and this
 * object to a collider that has a TriggerEventListner. A ship hit by a bullet explodes and
 * disappears. A train also sends a rebound event to whatever enters. A moving car hit by a broken
 * car stops its owner.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleController : MonoBehaviour {
	
	/// <summary>
	/// fense, crane and bd share one crash event, and bcar and mcar share another, so the receiver
	/// can only tell them apart by the object passed.
	/// </summary>
	public enum obstacletype {
		crash	= 0,
		point	= 1,
		shield	= 2,
		fense	= 3,
		ship	= 4,
		graze	= 5,
		train   = 6,
		health  = 7,
		crane   = 8,
		bd = 9,
		bcar = 10,
		mcar = 11
	}
	
	public obstacletype type;
	private string enterMsg;
	private string exitMsg;
	public GameObject explosion;
	public GameObject owner;

	// Use this for initialization
	void Start () {
		switch(this.type){
		case obstacletype.crash:
			enterMsg = "CrashToObstacle";
			break;
		case obstacletype.point:
			enterMsg = "GetPoint";
			break;
		case obstacletype.shield:
			enterMsg = "RestoreShield";
			break;
		case obstacletype.fense:
		case obstacletype.crane:
		case obstacletype.bd:
			enterMsg = "CrashToFense";
			break;
		case obstacletype.ship:
			enterMsg = "CrashToObstacle";
			break;
		case obstacletype.graze:
			enterMsg = "GrazeObstacle";
			break;
		case obstacletype.train:
			enterMsg = "CrashToObstacle";
			break;
		case obstacletype.health:
			enterMsg = "RecureHealth";
			break;
		case obstacletype.bcar:
			enterMsg = "CrashToObstacleCar";
			break;
		case obstacletype.mcar:
			enterMsg = "CrashToObstacleCar";
			break;
		}
		
	}
	
	void OnTriggerEnter(Collider col){
		Debug.Log("OnTriggerEnter");
		if(enterMsg != null){
		if(col.GetComponent<TriggerEventListner>()){
				// SendMessage carries one argument, so the payload is a two-item list: event name
				// first, then this obstacle.
				List<object> msg = new List<object>();
			msg.Add(enterMsg);
			msg.Add(gameObject);
		col.SendMessage("GetEvent",msg,SendMessageOptions.DontRequireReceiver);
		}}
		// A bullet hitting a ship spawns the explosion, reports KillShip to the bullet while it is
		// still active (messages don't reach inactive objects), and disables both objects.
		if(col.GetComponent<ThisIsBullet>()){
			// The kill is sent to the bullet before it is deactivated, because messages don't
			// reach inactive objects.
			if (type == obstacletype.ship){
				GameObject exp = Instantiate(explosion) as GameObject;
				exp.transform.position = transform.position;
				gameObject.SetActive(false);
				List<object> msg = new List<object>();
				msg.Add("KillShip");
				msg.Add(gameObject);
				col.SendMessage("GetEvent", msg, SendMessageOptions.DontRequireReceiver);
				col.gameObject.SetActive(false);
			}
		}
		// The rebound is sent to any entering collider, listener or not; DontRequireReceiver keeps
		// it silent when no GetEvent exists.
		if(type == obstacletype.train){
			List<object> msg = new List<object>();
			msg.Add("cReboundCenter");
			msg.Add(gameObject);
			col.SendMessage("GetEvent",msg,SendMessageOptions.DontRequireReceiver);
		}
		if(type == obstacletype.mcar){
			List<object> msg = new List<object>();
			// The owner, which needs a MoveForward, stops only when the entering collider is
			// itself a bcar obstacle.
			if(col.gameObject.GetComponent<ObstacleController>() != null){
				if(col.gameObject.GetComponent<ObstacleController>().type == obstacletype.bcar){
					owner.gameObject.GetComponent<MoveForward>().StopMoving();
				}
			}
			
		}
		
	}
	
	void OnTriggerExit(Collider col){
		
	}
	
	
}
