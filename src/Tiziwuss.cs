/*
 * Rises at the speed that DuanlianTili.tizispeed holds when this object starts, and destroys
 * itself after passing jieshuPOS.
 */
using UnityEngine;

public class Tiziwuss : MonoBehaviour 
{

	void Start () 
    {
        jieshupos = GameObject.Find("jieshuPOS");


        startPsd = transform.position.y;
        speed = GameObject.Find("Canvas").GetComponent<DuanlianTili>().tizispeed;
	}

    GameObject jieshupos;

    float shang;
    float startPsd;
    float speed = 1;
    void FixedUpdate()
    {

        // FixedUpdate's deltaTime is the fixed step, so the offset from the start grows by speed
        // per second.
        shang += Time.deltaTime * speed;
        transform.position = new Vector3(transform.position.x, startPsd + shang,transform.position.z);

        if (transform.position.y > jieshupos.transform.position.y)
        {
            Destroy(this.gameObject);
        }
    }
}
