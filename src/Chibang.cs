/*
 * Trigger for a wing pickup. In the Level-1 scene, contact turns on the first player's fei object,
 * raises maxNomJumps to 5000 and sets jumpHeight to 2. In every scene it then hides its children,
 * disables its box collider, and plays a sound unless the audios source is muted. After 3 seconds
 * Ynachidsa restores both the collider and the children.
 */
using UnityEngine;

public class Chibang : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    public void OnTriggerEnter(Collider col)
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("Level-1"))
        {
            GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[0].fei.gameObject.SetActive(true);
            GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[0].maxNomJumps = 5000;
            GameObject.Find("Canvas").GetComponent<Menuzhengchang>().player[0].jumpHeight = 2.0f;
        }
        else
        {

        }
        // With the collider off, the pickup cannot fire again while it is hidden.
        gameObject.GetComponent<BoxCollider>().enabled = false;

        if (GameObject.FindGameObjectWithTag("audios") != null)
        {
            if (GameObject.FindGameObjectWithTag("audios").GetComponent<AudioSource>().mute == false)
            {
                GameObject.Find("Player").GetComponent<AudioSource>().PlayOneShot(Audioyinyue.instence.chibangsheng, 3f);
            }
        }
         foreach(Transform child in transform)
         {
            child.gameObject.SetActive(false);
         }

         // Three seconds later the collider and children come back, so the pickup can be taken
         // again.
         Invoke("Ynachidsa",3);
     }
    void Ynachidsa()
    {
        gameObject.GetComponent<BoxCollider>().enabled = true;
        foreach (Transform child in transform) {
            child.gameObject.SetActive(true);
        }
    }
}
