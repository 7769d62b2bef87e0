using UnityEngine;

/// <summary>
/// The TILI player (tag Player, CapsuleCollider, Rigidbody): while a touch or the mouse button is
/// down it moves sideways towards that half of the screen, and it rides the rising ladders by
/// physics. A heart (an object named "xin...") it touches is hidden and counted once.
/// </summary>
public class TiliplayerLianxi : MonoBehaviour {
    public float sudu = 8f;
    Rigidbody gangti;

    void Start() {
        gangti = GetComponent<Rigidbody>();
    }

    void Update() {
        float fangxiang = 0;
        if (Input.touchCount > 0) {
            fangxiang = Input.GetTouch(0).position.x < Screen.width / 2 ? -1 : 1;
        } else if (Input.GetMouseButton(0)) {
            fangxiang = Input.mousePosition.x < Screen.width / 2 ? -1 : 1;
        }
        gangti.velocity = new Vector3(fangxiang * sudu, gangti.velocity.y, 0);
    }

    void OnTriggerEnter(Collider col) {
        if (col.gameObject.name.StartsWith("xin")) {
            col.gameObject.SetActive(false);
            GameObject.Find("Canvas").GetComponent<DuanlianTili>().Xinzengjia();
        }
    }
}
