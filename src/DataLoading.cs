using UnityEngine;

public class DataLoading : MonoBehaviour
{
    int frame;

    // Use this for initialization
    void Start()
    {
        frame = 0;
    }
	
    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate() {     
        frame++; 

        if (frame > 20) {
            Application.LoadLevel("Start");
        }
    }
}
