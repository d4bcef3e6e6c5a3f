using UnityEngine;

public class ThisIsBullet : MonoBehaviour
{
	// Use this for initialization
    void Start()
    {
    }
	
	 void Update()
    {
    }
}
