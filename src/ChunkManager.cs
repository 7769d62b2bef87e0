using UnityEngine;

/// <summary>
/// On the level prefab: gives the level's goal object to the HUD. An unset winobj is the object
/// tagged "win".
/// </summary>
public class ChunkManager : MonoBehaviour {
    public static ChunkManager instence;
    public GameObject winobj;

    void Awake() {
        instence = this;
        if (winobj == null) {
            winobj = GameObject.FindWithTag("win");
        }
    }
}
