using UnityEngine;

/// <summary>
/// Pages of the level table: content slides so that page currentGroupIndex shows, and that
/// page's pointer is lit. pointers holds one per page.
/// </summary>
public class ScrollSlider : MonoBehaviour {
    public Transform content;
    public float groupWidth = 800f;
    public GameObject[] pointers;
    public int currentGroupIndex;

    public void DisableCurrentPointer() {
        if (currentGroupIndex >= 0 && currentGroupIndex < pointers.Length) {
            pointers[currentGroupIndex].SetActive(false);
        }
    }

    public void GoToCurrentGroup() {
        currentGroupIndex = Mathf.Clamp(currentGroupIndex, 0, Mathf.Max(pointers.Length - 1, 0));
        content.localPosition = new Vector3(-currentGroupIndex * groupWidth, content.localPosition.y, content.localPosition.z);
        if (currentGroupIndex < pointers.Length) {
            pointers[currentGroupIndex].SetActive(true);
        }
    }
}
