using UnityEngine;

public class RotateSample : MonoBehaviour { 
    void Start() {
        //Using relative rotation, rotate the cube 90 degrees ( .25 of 360 degrees ) in the x axis
        //using an animation that eases-out slightly undershooting the target and then easing-in to meet it. 
        //In addition the animation is looped back and forth (ping-pong). The entire animation 
        //is then delayed 0.4 second. A hash is used to to store the arguments for the iTween.RotateBy() method.
        iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
    }

}
