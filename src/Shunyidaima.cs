/*
 * Teleport trigger that moves the first player along X only, to the pos child's X, and keeps the
 * player's Y and Z. It then disables its collider so it cannot fire again for 3 seconds.
 */
using UnityEngine;

public class Shunyidaima : MonoBehaviour {
    
    Transform player;
    Transform pos;
	// Use this for initialization
	void Start () {
        player = GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[0].transform;
        pos = transform.FindChild("pos");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void OnTriggerEnter(Collider col)
    {
        player.position = new Vector3(pos.position.x, player.position.y, player.position.z);
        gameObject.GetComponent<BoxCollider>().enabled = false;
        Invoke("yanchi", 3);
    }
    void yanchi()
    {
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }

}
