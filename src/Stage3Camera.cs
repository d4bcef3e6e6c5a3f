/*
 * Tilts the camera away from its starting rotation by the target's position, every frame.
 */
using UnityEngine;

public class Stage3Camera : MonoBehaviour
{
    private const float SMOOTH_TIME = 0.075f;
    public bool LockX;
    public bool LockY;
    public bool LockZ;

    public bool useSmoothing;

    public Transform target;

    private Transform thisTransform;
    private Vector3 velocity;
    private Vector3 bVector;
    private Quaternion rotation; 

    public bool setLYLimit;
	public float maxY;

    void Awake()
    {
        rotation = this.transform.rotation;
    }


    void LateUpdate()
    {
        // Resetting the rotation first keeps turns from accumulating; a target at (2,1) pitches
        // the camera by -1.1 degrees and yaws it by 3.
        this.transform.rotation = rotation;
        bVector = this.transform.position;
        this.transform.Rotate(-target.position.y*1.1f, target.position.x*1.5f, 0);
    }
}
