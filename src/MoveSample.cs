using UnityEngine;

public class MoveSample : MonoBehaviour { 
    void Start() {        
        //Move the cube by 2 in the x axis using an animation that eases in and out exponentially.
        //In addition the animation is looped back and forth (ping-pong). The entire animation 
        //is then delayed 0.1 second. A hash is used to to store the arguments for the iTween.MoveBy() method.
        iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
    }
}
