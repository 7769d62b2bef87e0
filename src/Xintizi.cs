/*
 * A rising object that shows exactly one of its first three children, chosen at random. Like its
 * siblings, it climbs at the Canvas's spawn-time speed and destroys itself above jieshuPOS.
 */
using UnityEngine;
using System.Collections.Generic;
public class Xintizi : MonoBehaviour 
{
    // Use this for initialization
    void Start()
    {
        jieshupos = GameObject.Find("jieshuPOS");


        startPsd = transform.position.y;
        speed = GameObject.Find("Canvas").GetComponent<DuanlianTili>().tizispeed;


        foreach (Transform child in transform)
        {
            xinds.Add(child);

        }
        foreach (Transform childs in xinds)
        {
            childs.gameObject.SetActive(false);
        }


        // Draws 0, 1 or 2 with equal odds, so the object needs at least three children collected
        // into xinds.
        int suiji = Random.Range(0, 3);
        xinds[suiji].gameObject.SetActive(true);

    }

    public List<Transform> xinds;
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
