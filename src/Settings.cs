using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The language choice on the settings screen. Choosing saves "YUYAN" ("ZH" or "EN") and loads
/// the scene again, since texts and fonts are set when a scene starts.
/// </summary>
public class Settings : MonoBehaviour {
    public GameObject zhongwenxuan;
    public GameObject yingwenxuan;

    public void ChushiUI() {
        bool zh = PlayerPrefs.GetString("YUYAN").Equals("ZH");
        zhongwenxuan.SetActive(zh);
        yingwenxuan.SetActive(!zh);
    }

    public void Zhongwen() {
        Xuanyuyan("ZH");
    }

    public void Yingwen() {
        Xuanyuyan("EN");
    }

    void Xuanyuyan(string yuyan) {
        PlayerPrefs.SetString("YUYAN", yuyan);
        ChushiUI();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
