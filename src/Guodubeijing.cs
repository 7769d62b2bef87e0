using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// On the transition overlay; its animations' events call these at their end: "beijing2" goes
/// to the main menu (build index 0), "beijing3" plays the scene again, "beijing" hides it.
/// </summary>
public class Guodubeijing : MonoBehaviour {

    public void Huicaidan() {
        SceneManager.LoadScene(0);
    }

    public void Chongxinkaishi() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Yincang() {
        gameObject.SetActive(false);
    }
}
