/*
 * Calls the named method on reciever with each GameObject that enters this trigger.
 */
using UnityEngine;

public class TriggerMessage : MonoBehaviour
{
    public GameObject reciever;
    public string method;

    void OnTriggerEnter(Collider col)
    {
        reciever.SendMessage(method, col.gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
