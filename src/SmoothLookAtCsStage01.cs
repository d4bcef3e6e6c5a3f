/*
 * Turns this object toward target every LateUpdate. It then either locks x and y to the angles
 * held at Awake or limits the yaw through GetEulerAngle. Unlike SmoothLookAtCs, it has no x-range
 * cutoff and aims its forward axis.
 */
using UnityEngine;

public class SmoothLookAtCsStage01 : MonoBehaviour
{
    public Transform target;
    public float damping;
    public float minDistance;

    public bool smooth = true;
    public bool lockX;
    public bool lockY;

    Vector3 b4Euler = Vector3.zero;
    Color color;
    Transform thisTransform;
    float lockedX;
    float lockedY;

    void Awake()
    {
        thisTransform = transform;
        lockedX = thisTransform.localEulerAngles.x;
        // Both locks restore the angles present at Awake.
        lockedY = thisTransform.localEulerAngles.y;
    }

    void LateUpdate()
    {
        if (target)
        {
            if (smooth)
            {
                Quaternion rotation = Quaternion.LookRotation(target.position - thisTransform.position);
                thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, rotation, Time.deltaTime * damping);
            }
            else
            {
                // This aims the local forward axis at the target.
                thisTransform.rotation = Quaternion.FromToRotation(Vector3.forward, (target.position - thisTransform.position).normalized);
            }
        }

        if (lockX)
        {
            b4Euler = thisTransform.localEulerAngles;
            b4Euler.x = lockedX;
            thisTransform.localEulerAngles = b4Euler;
        }
        if (lockY)
        {
            b4Euler = thisTransform.localEulerAngles;
            b4Euler.y = lockedY;
            thisTransform.localEulerAngles = b4Euler;
        }
        else
        {
            b4Euler = thisTransform.localEulerAngles;

            // Traced through GetEulerAngle: 30 becomes 20; 200 maps to -20 and is written as -20;
            // 350 maps to -170, outside the band, and stays as it is.
            if (GetEulerAngle(b4Euler.y) < 0 && GetEulerAngle(b4Euler.y) > -160)
            {
                b4Euler.y = -20;
            }
            if (GetEulerAngle(b4Euler.y) > 20)
            {
                b4Euler.y = 20;
            }

            thisTransform.localEulerAngles = b4Euler;
        }
    }

    private float GetEulerAngle(float a)
    {
        // Angles below 180 pass through unchanged; from 180 up it returns 180 - a, so 200 gives
        // -20.
        if (a < 180)
            return a;
        else
            return 180 - a;
    }

    public void SwitchLockY()
    {
    }
}
