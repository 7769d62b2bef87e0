/*
 * A rising object that moves up at the shared speed read from the Canvas's DuanlianTili and
 * destroys itself once it passes the jieshuPOS marker. At Start it hides all of its children, then
 * shows one random child with a 10% chance.
 */
using UnityEngine;
using System.Collections.Generic;
public class Citili : MonoBehaviour 
{
    public int cishu;

	void Start () 
    {
        jieshupos = GameObject.Find("jieshuPOS");


        startPsd = transform.position.y;
        speed = GameObject.Find("Canvas").GetComponent<DuanlianTili>().tizispeed;

        
        // Children are appended, so any entries already in the inspector list remain and shift the
        // indices.
        foreach (Transform child in transform)
        {
            xinds.Add(child);

        }
        foreach (Transform childs in xinds)
        {
            childs.gameObject.SetActive(false);
        }

        int suiji = Random.Range(0, 100);
        // A roll from 0 to 99 below 10 gives a 10% chance. The child index is drawn from 0 to
        // cishu-1, so cishu must not exceed the list size.
        if (suiji <10)
        {
            int suiji2 = Random.Range(0, cishu);
            xinds[suiji2].gameObject.SetActive(true);
        }

        
	}

    public List<Transform> xinds;

    GameObject jieshupos;
    float shang;
    float startPsd;
    float speed = 1;
    void FixedUpdate()
    {

        // Time.deltaTime in FixedUpdate is the fixed step, so the object rises speed units per
        // second from its starting height.
        shang += Time.deltaTime * speed;
        transform.position = new Vector3(transform.position.x, startPsd + shang, transform.position.z);

        if (transform.position.y > jieshupos.transform.position.y)
        {
            
            Destroy(this.gameObject);
        }
    }

}
