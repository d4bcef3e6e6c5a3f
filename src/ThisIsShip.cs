using UnityEngine;

public class ThisIsShip : MonoBehaviour
{
    public bool onPath;
    public GameObject ship;

    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {
    }
}
