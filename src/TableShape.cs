/*
 * Holds a shape's stars, lock state and ID. An unset ID of -1 is read in Start from the name's
 * second dash-separated part; for example, "Shape-4" gives 4.
 */
using System;
using UnityEngine;

[DisallowMultipleComponent]
public class TableShape : MonoBehaviour {
	public static TableShape selectedShape = null;
	public StarsNumber starsNumber = StarsNumber.ZERO;
	public int ID = -1;
	public bool isLocked = true;

	public enum StarsNumber {
		ZERO = 0,
		ONE = 1,
		TWO = 2,
		THREE = 3
	}

	private void Start() {
		if (ID == -1) {
			string[] splits = gameObject.name.Split(new char[] { '-' });
			if (splits != null) {
				ID = int.Parse(splits[1]);
			}
		}
	}
}
