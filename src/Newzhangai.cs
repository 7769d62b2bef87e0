/*
 * Patrols along local X at speed units per second with Z pinned to 0. It moves right until it
 * collides with something not tagged Player or ci, then moves left until the next such collision,
 * and repeats. xzhou starts from the local X at enable time.
 */
using UnityEngine;
using System.Collections;

public class Newzhangai : MonoBehaviour {
    public float speed = 1f;
    float xzhou = 0;
    bool yidong;
    void Start()
    {

    }
    void OnEnable()
    {
        xzhou = transform.localPosition.x;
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
            // Each qualifying collision toggles the direction, and the running loop picks up the
            // change on its next frame.
            if (yidong == false)
            {
                yidong = true;
            }
            else
            {
                yidong = false;
            }
        }
    }

    IEnumerator kaishiyidongs()
    {

        //开始移动
        while (yidong == false)
        {
            transform.localPosition = new Vector3(xzhou = xzhou + Time.deltaTime * speed, transform.localPosition.y, 0);
            yield return 1;
        }
        while (yidong == true)
        {
            transform.localPosition = new Vector3(xzhou = xzhou - Time.deltaTime * speed, transform.localPosition.y, 0);
            yield return 1;
        }
        StartCoroutine("kaishiyidongs");
    }
}
