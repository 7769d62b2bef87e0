using UnityEngine;

/// <summary>
/// On the object "Camera": keeps its starting x distance to the player and holds the height band
/// zhengfu above its starting height (0, 16 or -16, eased by the springs). An unset player is
/// the object tagged "Player".
/// </summary>
public class FollowPlayer : MonoBehaviour {
    public Transform player;
    public float zhengfu;
    float pianyi;
    float qishigao;

    void Start() {
        if (player == null) {
            player = GameObject.FindGameObjectWithTag("Player").transform;
        }
        pianyi = transform.position.x - player.position.x;
        qishigao = transform.position.y;
    }

    void LateUpdate() {
        transform.position = new Vector3(player.position.x + pianyi, qishigao + zhengfu, transform.position.z);
    }
}
