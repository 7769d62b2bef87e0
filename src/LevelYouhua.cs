using UnityEngine;

public class LevelYouhua : MonoBehaviour {
    GameObject cam;
	// Use this for initialization
	void Start () {
        cam = GameObject.Find("Camera/Main Camera");
	}
	
	// Update is called once per frame
	void Update () {
        // Each frame, only children within 35 units of the camera on X stay active.
        foreach (Transform qidian in transform)
        {
            if (qidian.position.x > cam.transform.position.x - 35 && qidian.position.x < cam.transform.position.x + 35)
            {
                qidian.gameObject.SetActive(true);
            }
            else
            {
                // Some children stay on: those with a qidian child, those tagged win or didi, and
                // one named obstacle in Levle25. Only the others are switched off.
                bool liuxia = false;

                if (qidian.FindChild("qidian"))
                {
                    liuxia = true;
                }
                if (qidian.gameObject.tag.Equals("win"))
                {
                    liuxia = true;
                }
                if (qidian.gameObject.tag.Equals("didi"))
                {
                    liuxia = true;
                }
                if (gameObject.name.Equals("Levle25(Clone)") && qidian.gameObject.name.Equals("Zhangai-liang-tou"))
                {
                    liuxia = true;
                }
                qidian.gameObject.SetActive(liuxia);
            }
        }
	}
}
