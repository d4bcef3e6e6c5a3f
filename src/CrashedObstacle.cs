using UnityEngine;

public class CrashedObstacle : MonoBehaviour {
    public Vector3 dir;         // const value?, direction go to where
    public float speed;         // const value?, direction speed rate 
    public float deacc;         // const value?, deaccelation rate
    private bool setDone = false;
    private Transform thisTransform;
    private float ypos;         // y저장
    // Use this for initialization
    void Start () {
        thisTransform = transform;
        ypos = thisTransform.position.y;
    }
    public void Setting(Vector3 _dir, float _speed, float _deacc){
        dir = _dir;
        speed = _speed;
        deacc = _deacc;
        setDone = true;
    }
    public void PhysicsSetting(Vector3 _dir, float _speed){
        rigidbody.useGravity = true;
        rigidbody.isKinematic = false;
        rigidbody.AddForce(_dir*_speed);
    }
    // Update is called once per frame
    void Update () {
        if(setDone){ 
            transform.position += dir * speed * Time.deltaTime; 
            if(speed > 0){
                speed = Mathf.Max(speed - deacc, 0);
            }
        }
        Vector3 v = thisTransform.position;
        v.y = ypos;
        thisTransform.position = v;
    }
}
