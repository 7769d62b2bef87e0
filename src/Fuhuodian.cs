/*
 * Checkpoint trigger. On contact it saves its world position in PlayerPrefs under xzzuobiao,
 * yzzuobiao and zzzuobiao. It then moves the silenzhun child to the yidongweizhi child's position
 * over 0.5 seconds and plays a sound unless muted. Finally it disables its capsule collider.
 */
using UnityEngine;

public class Fuhuodian : MonoBehaviour {
    Transform guangzhu;
    Transform guangzhu2;

     void Start()
     {
         guangzhu = transform.FindChild("yidongweizhi");
         guangzhu2 = transform.FindChild("silenzhun");
    }
    void Update()
    {

    }

    public void OnTriggerEnter(Collider col)
    {
        PlayerPrefs.SetFloat("xzzuobiao",transform.position.x);
        PlayerPrefs.SetFloat("yzzuobiao", transform.position.y);
        PlayerPrefs.SetFloat("zzzuobiao", transform.position.z);

        guangzhu2.gameObject.MoveTo(guangzhu.position, 0.5f, 0f, EaseType.linear);
        if (GameObject.FindGameObjectWithTag("audios") != null)
        {
            if (GameObject.FindGameObjectWithTag("audios").GetComponent<AudioSource>().mute == false)
            {
                GameObject.Find("Player").GetComponent<AudioSource>().PlayOneShot(Audioyinyue.instence.fuhuo);
            }
        }
        // Nothing here turns the collider back on, so the checkpoint saves only on its first
        // contact.
        gameObject.GetComponent<CapsuleCollider>().enabled = false;
    }
}
