/*
 * Makes an enemy ship fire forever at random intervals. Each bullet gets its own MoveForward on
 * the ship's map and is destroyed after 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class ShipAttackScript : MonoBehaviour
{
    public GameObject bullet;

    public float curYpos;


    public float minAtkDelay;
    public float maxAtkDelay;
    void Start()
    {

        StartCoroutine(Attack());
    }

    IEnumerator Attack()
    {
        while (true)
        {
            yield return null;
            // Delays run from 1.5 times minAtkDelay to 1.5 times maxAtkDelay.
            yield return new WaitForSeconds(Random.Range(minAtkDelay * 1.5f, maxAtkDelay * 1.5f));


            //총알 생성 후 주인에게 총알 상수 스크립트 부여
            GameObject created = Instantiate(bullet) as GameObject;
            created.transform.position = transform.position + Vector3.forward * -10f + Vector3.up * curYpos;
            MoveForward mf = created.AddComponent<MoveForward>();
            // The ship must carry a MoveForward, since both the bullet's speed and its map are
            // copied from it.
            mf.speed = this.GetComponent<MoveForward>().speed * 2f;
            mf.autoStart = true;
            mf.map = this.GetComponent<MoveForward>().map;
            // Doubling -60 gives -120, which is kept; any doubled speed at or below zero becomes
            // -120.
            if (mf.speed <= 0f)
                mf.speed = -120f;
            Destroy(created, 3f);
        }
    }

}
