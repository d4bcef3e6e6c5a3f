/*
 * Plays clips on a legacy Animation component by suffix: every method joins baseName and the given
 * name, so baseName "Ship" with "Move;Left" addresses the state "ShipMove;Left". Awake fills
 * thisAni from the children only when nothing was assigned, and every later call goes through that
 * component.
 */
using UnityEngine;

public class AnimationPlayer : MonoBehaviour {
    // animation function //
    public Animation thisAni;
    public string baseName;
    void Awake(){
            if(!thisAni){
            thisAni = GetComponentInChildren<Animation>();
        }
    }
    //-- command functions -------------//
    public void PlayByName(string _name){
        thisAni.CrossFade(baseName + _name);
    }
    
    public void PlayByName(string _name, float speed){
        thisAni[baseName + _name].speed = speed;
        thisAni.CrossFade(baseName + _name);
    }
    
    public void PlayByName(string _name, float speed, float crossSpeed){
        thisAni[baseName + _name].speed = speed;
        thisAni.CrossFade(baseName + _name, crossSpeed);
    }
    
    //-- Blending command part --//
    public void PlayInstantly(string _name){
        thisAni.Play(baseName + _name);
    }
    public void PlayInstantly(string _name, float speed){
        thisAni.Play(baseName + _name);
        thisAni[baseName + _name].speed = speed;
    }
    public float GetAnimationDuration(string _name){
        return thisAni[baseName + _name].length;
    }
    public void SetAnimationSpeed(string _name, float rate){
        thisAni[baseName + _name].speed = rate;
    }
    public bool HasAnimation(string _name){
        // GetClip gives null for an unknown name, so callers can test a name here before the
        // speed-setting methods, which index the state directly.
        if(thisAni.GetClip(baseName + _name) != null){
            return true;
        }
        else{
            return false;
        }
    }
    
}
