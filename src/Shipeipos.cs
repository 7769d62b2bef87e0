/*
 * Shifts this object sideways by how far the screen's width/height ratio differs from 2.16666664.
 * For example, 1920x1080 gives 1.778, so x moves by 0.389*8.4 ≈ 3.27 times fanzheng.
 */
using UnityEngine;

public class Shipeipos : MonoBehaviour 
{
    public float kuan;
    public float gao;

    float juli;

    float kuangaobi;

    public float fanzheng = 1;

	// Use this for initialization
	void Start () 
    {
        kuan = Screen.width;

        gao = Screen.height;

        kuangaobi = kuan / gao;

        juli = 2.16666664f - kuangaobi;
        if (juli == 0)
        {
        }
        else
        {
            transform.position = new Vector3(transform.position.x + juli * fanzheng*8.4f, transform.position.y, transform.position.z); 
        }
        
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
