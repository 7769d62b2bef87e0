/*
 * Moves markers and the camera on a level-select map. Start copies the children of gegedian and
 * dididian, in order, into gegepos and didipos. Movecanm puts gege on the marker for the given
 * level and moves the camera 7 units to the right of it over 0.7 seconds. From level 30 on it also
 * shows didi.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIlevelkongzhi : MonoBehaviour {
    public GameObject cam;
    public Transform gege;
    public Transform didi;
    public Transform gegedian;
    public Transform dididian;

    public List<Transform> gegepos;
    public List<Transform> didipos;

    Vector3 juli;
	// Use this for initialization
	void Start () {
        foreach (Transform gege in gegedian)
        {
            gegepos.Add(gege);
        }
        foreach (Transform didi in dididian)
        {
            didipos.Add(didi);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Movecanm(int levle)
    {
        // Example: levle 32 puts gege at gegepos[32] and didi at didipos[2], while a level below
        // 30 hides didi. gegepos must have more entries than levle.
        if (levle < 30)
        {
            didi.gameObject.SetActive(false);
            gege.position = gegepos[levle].position;
            cam.MoveTo(new Vector3(gegepos[levle].position.x + 7, cam.transform.position.y, cam.transform.position.z), 0.7f, 0f, EaseType.linear);
        }
        else
        {
            didi.gameObject.SetActive(true);
            didi.position = didipos[levle - 30].position;
            gege.position = gegepos[levle].position;
            cam.MoveTo(new Vector3(gegepos[levle].position.x + 7, cam.transform.position.y, cam.transform.position.z), 0.7f, 0f, EaseType.linear);
        }
    }
}
