using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The level-select table. shapesManager holds one level button per level, in level order; the
/// last jialevel of them show only once "jialevle" is 1. Level N is open when it is level 1 or
/// "Level-N" is 1, and choosing an open level sets "levleguanka" and moves the map to it; with
/// none chosen yet, level 1 is.
/// </summary>
public class ShapesTable : MonoBehaviour {
    public static List<TableShape> shapes = new List<TableShape>();
    public GameObject[] shapesManager;
    public int jialevel;

    void Awake() {
        shapes.Clear();
    }

    void Start() {
        int xianshi = shapesManager.Length;
        if (PlayerPrefs.GetInt("jialevle") != 1) {
            xianshi -= jialevel;
        }
        for (int i = 0; i < shapesManager.Length; i++) {
            shapesManager[i].SetActive(i < xianshi);
            if (i >= xianshi) {
                continue;
            }
            TableShape shape = shapesManager[i].GetComponent<TableShape>();
            if (shape == null) {
                shape = shapesManager[i].AddComponent<TableShape>();
            }
            shape.ID = i + 1;
            shape.isLocked = shape.ID > 1 && PlayerPrefs.GetInt("Level-" + shape.ID) != 1;
            Button anniu = shapesManager[i].GetComponent<Button>();
            anniu.interactable = !shape.isLocked;
            anniu.onClick.AddListener(() => Xuanguan(shape));
            shapes.Add(shape);
        }
        // Nothing chosen yet (a fresh install): level 1, always open, is selected.
        if (PlayerPrefs.GetInt("levleguanka") == 0) {
            Xuanguan(shapes[0]);
        }
    }

    void Xuanguan(TableShape shape) {
        if (shape.isLocked) {
            return;
        }
        TableShape.selectedShape = shape;
        PlayerPrefs.SetInt("levleguanka", shape.ID);
        FindObjectOfType<UIlevelkongzhi>().Movecanm(shape.ID - 1);
    }
}
