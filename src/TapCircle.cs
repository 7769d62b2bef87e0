using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The circle shown where the screen was tapped: Play colours it, grows it (or shrinks it when
/// fanxiang is set) over chixu seconds and then hides it.
/// </summary>
public class TapCircle : MonoBehaviour {
    public float chixu = 0.3f;
    float shengyu;
    bool fanxiang;

    public void Play(Color color, bool fanxiang) {
        GetComponent<Image>().color = color;
        this.fanxiang = fanxiang;
        shengyu = chixu;
        gameObject.SetActive(true);
    }

    void Update() {
        shengyu -= Time.deltaTime;
        float jindu = Mathf.Clamp01(1 - shengyu / chixu);
        if (fanxiang) {
            jindu = 1 - jindu;
        }
        transform.localScale = Vector3.one * (0.5f + jindu);
        if (shengyu <= 0) {
            gameObject.SetActive(false);
        }
    }
}
