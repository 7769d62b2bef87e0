/*
 * A rising object with children named xin1 and xin2. At Start it hides both, then shows the first,
 * the second or both with equal odds. It moves up at the Canvas's spawn-time speed and destroys
 * itself above jieshuPOS.
 */
using UnityEngine;
using System.Collections.Generic;
public class Xintizi2 : MonoBehaviour
{

    public List<Transform> xinds;
    // Use this for initialization
    void Start()
    {
        jieshupos = GameObject.Find("jieshuPOS");


        startPsd = transform.position.y;
        speed = GameObject.Find("Canvas").GetComponent<DuanlianTili>().tizispeed;


        // Indices 0 and 1 only point at these two children if the inspector list starts empty.
        xinds.Add(transform.FindChild("xin1"));
        xinds.Add(transform.FindChild("xin2"));

        xinds[0].gameObject.SetActive(false);
        xinds[1].gameObject.SetActive(false);

        int suiji = Random.Range(0, 3);

        switch (suiji)
        {
            case 0:
                xinds[suiji].gameObject.SetActive(true);
                break;

            case 1:
                xinds[suiji].gameObject.SetActive(true);
                break;

            // The third outcome shows both children, so each child ends up visible two times in
            // three.
            case 2:
                xinds[0].gameObject.SetActive(true);
                xinds[1].gameObject.SetActive(true);
                break;
        }
    }


    GameObject jieshupos;
    float shang;
    float startPsd;
    float speed = 1;
    void FixedUpdate()
    {

        shang += Time.deltaTime * speed;
        transform.position = new Vector3(transform.position.x, startPsd + shang, transform.position.z);

        if (transform.position.y > jieshupos.transform.position.y)
        {

            Destroy(this.gameObject);
        }
    }
}
