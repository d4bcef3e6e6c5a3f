/*
 * Forwards an event to actor: param[0] names the method and param[1] is its GameObject argument.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriggerEventListner : MonoBehaviour
{
    public GameObject actor;

    void GetEvent(List<object> param)
    {
        actor.SendMessage((string) param[0], (GameObject) param[1], SendMessageOptions.DontRequireReceiver);
    }
}
