/*
 * Moves the object along world X at speed units per second, rightward while isleft is false and
 * leftward while it is true, with Z held at 0. A collision with anything tagged xiaoshi destroys
 * it, and hits from Player or ci are ignored.
 */
using UnityEngine;
using System.Collections;

public class Movepengxs : MonoBehaviour {
    public float speed = 1f;
    float xzhou = 0;
    public bool isleft;
    
    void Start()
    {

    }
    void OnEnable()
    {
        // xzhou is tracked separately, so the motion builds up from the X position at enable time.
        xzhou = transform.position.x;
        StartCoroutine("kaishiyidongs");
    }
    void Update()
    {
        
    }
    
    void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag.Equals("Player") || collisionInfo.gameObject.tag.Equals("ci"))
        {

        }
        else
        {
            if (collisionInfo.gameObject.tag.Equals("xiaoshi"))
            {
                Destroy(gameObject);
            }
        }
    }

    IEnumerator kaishiyidongs()
    {

        //开始移动
        while (!isleft)
        {
            transform.position = new Vector3(xzhou = xzhou + Time.deltaTime * speed, transform.position.y, 0);
            yield return 1;
        }
        while (isleft)
        {
            transform.position = new Vector3(xzhou = xzhou - Time.deltaTime * speed, transform.position.y, 0);
            yield return 1;
        }
        // Reached only after isleft has changed twice. Restarting the coroutine re-enters the loop
        // that matches the current value.
        StartCoroutine("kaishiyidongs");
    }
}
