/*
 * Oscillates the 15x15roadyidong child along local X when isHeng is true, or along local Y
 * otherwise. It moves between -yidong and +yidong at speed units per second. OnEnable reads the
 * child's current offset on that axis and starts kaishiyidongs. That coroutine runs up to +yidong,
 * clamps, runs down to -yidong, clamps, and restarts. The two other local axes are set to 0 on
 * every frame.
 */
using UnityEngine;
using System.Collections;

public class ZhangaiMove : MonoBehaviour {
    public float yidong = 1;
    public float speed = 1;
    Transform ziwuti;
    public bool isHeng;
    /// <summary>
    /// Current offset on the moving axis, which starts from the child's offset at enable time.
    /// </summary>
    float kaishiyidong = 0;
    float kaishiyidongx = 0;
    /// <summary>
    /// Direction flag shared by both loops: false moves toward +yidong and true toward -yidong.
    /// OnEnable does not reset it, so a re-enabled object carries on in its last direction.
    /// </summary>
    bool yidongsa = false;
	// Use this for initialization
	void Start () {
	
	}
    void OnEnable()
    {
        ziwuti = transform.FindChild("15x15roadyidong");
        //开始默认坐标
        if (isHeng == true)
        {
            kaishiyidong = ziwuti.localPosition.x;
        }
        else
        {
            kaishiyidong = ziwuti.localPosition.y;
        }
        StartCoroutine("kaishiyidongs");
    }
	// Update is called once per frame
	void Update () {

	}
    IEnumerator kaishiyidongs()
    {

        //开始移动
        if (isHeng == false)
        {
            while (yidongsa == false)
            {
                kaishiyidong += Time.deltaTime * speed;
                ziwuti.localPosition = new Vector3(0, kaishiyidong, 0);
                // Clamping at the bound stops any overshoot. For example, with yidong 1 and an
                // offset of 0.98, a 0.05 step gives 1.03, which is set back to 1 before the
                // direction flips.
                if (kaishiyidong >= yidong)
                {
                    kaishiyidong = yidong;
                    yidongsa = true;
                }
                yield return 1;
            }
            while (yidongsa == true)
            {
                kaishiyidong -= Time.deltaTime * speed;
                ziwuti.localPosition = new Vector3(0, kaishiyidong, 0);
                if (kaishiyidong <= -yidong)
                {
                    kaishiyidong = -yidong;
                    yidongsa = false;
                }
                yield return 1;
            }
            // Restarting by name repeats the up-and-down cycle while the object stays active.
            StartCoroutine("kaishiyidongs");
        }
        else
        {
            while (yidongsa == false)
            {
                kaishiyidong += Time.deltaTime * speed;
                ziwuti.localPosition = new Vector3(kaishiyidong, 0, 0);
                if (kaishiyidong >= yidong)
                {
                    kaishiyidong = yidong;
                    yidongsa = true;
                }
                yield return 1;
            }
            while (yidongsa == true)
            {
                kaishiyidong -= Time.deltaTime * speed;
                ziwuti.localPosition = new Vector3(kaishiyidong, 0, 0);
                if (kaishiyidong <= -yidong)
                {
                    kaishiyidong = -yidong;
                    yidongsa = false;
                }
                yield return 1;
            }
            StartCoroutine("kaishiyidongs");
        }
    }
}
