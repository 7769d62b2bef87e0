/*
 * Spawner that runs chufa from Start, once at once and then every shuaxin seconds. Each call
 * clones obj at this transform, parents the clone here, copies the qidian child's scale onto it
 * and sets its Movepengxs speed to speeds.
 */
using UnityEngine;

public class Jiazaihengyi : MonoBehaviour {
    public GameObject obj;
    Transform qidian;
    public float speeds;
    public float shuaxin;
	// Use this for initialization
	void Start () {
        qidian = transform.FindChild("qidian");

        InvokeRepeating("chufa", 0, shuaxin);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void chufa()
    {
        GameObject guanka = Instantiate(obj, transform.position, transform.rotation) as GameObject;
        guanka.transform.SetParent(transform);
        guanka.transform.localScale = qidian.localScale;
        guanka.GetComponent<Movepengxs>().speed = speeds;
    }
}
