/*
 * Turns this object toward target in LateUpdate, either smoothly or at once. It can keep the x
 * angle read in Awake, and it then snaps the yaw to one of two fixed values.
 */
using UnityEngine;

public class SmoothLookAtCs : MonoBehaviour
{
    public Transform target;
    public float damping;
    public float minDistance;

    public bool smooth = true;
    public bool lockX;

    Vector3 b4Euler = Vector3.zero;
    Color color;
    Transform thisTransform;
    float lockedX;

    void Awake()
    {
        thisTransform = transform;
        lockedX = thisTransform.localEulerAngles.x;
    }

    void LateUpdate()
    {
        // While the target is more than one unit off center in x, the rotation is left as it was.
        if (target && (target.position.x > 1 || target.position.x < -1))
            return;


        if (target)
        {
            if (smooth)
            {
                Quaternion rotation = Quaternion.LookRotation(target.position - thisTransform.position);
                // Slerp with Time.deltaTime * damping covers a fraction of the remaining angle
                // each frame.
                thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, rotation, Time.deltaTime * damping);
            }
            else
            {
                // This aims the local back axis, not the forward axis, at the target.
                thisTransform.rotation = Quaternion.FromToRotation(-Vector3.forward, (target.position - thisTransform.position).normalized);
            }
        }
        b4Euler = thisTransform.localEulerAngles;
        if (lockX)
        {
            b4Euler.x = lockedX;
            thisTransform.localEulerAngles = b4Euler;
        }
        // The final write below keeps the look rotation's angles but snaps the yaw.
        float y = b4Euler.y;
        // Yaw is read as a signed angle: 350 becomes -10 and is set to -20, 10 is set to 40, and
        // exactly 0 is kept.
        y = y > 180 ? y - 360 : y;
        if(y < 0)
        {
            b4Euler.y = -20;
        }
        if(y > 0)
        {
            b4Euler.y = 40;
        }
        thisTransform.localEulerAngles = b4Euler;
    }
}
