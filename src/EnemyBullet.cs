/*
 * On hitting a collider that has a TriggerEventListner, sends it GetEvent with a list holding
 * "CrashToObstacle" and this bullet.
 */
using UnityEngine;
using System.Collections.Generic;
public class EnemyBullet : MonoBehaviour {
    
    void OnTriggerEnter(Collider col) {
        if(col.GetComponent<TriggerEventListner>()){
            List<object> eventSet = new List<object>();
            eventSet.Add("CrashToObstacle");
            eventSet.Add(gameObject);
            col.SendMessage("GetEvent", eventSet, SendMessageOptions.DontRequireReceiver);
        }
    }
}
