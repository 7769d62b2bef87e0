using UnityEngine;

public class Xuanzhuanshu : MonoBehaviour {
	/// <summary>
	/// rotationSpeed and upVec are not used; the spin is fixed at 50 degrees per second about y.
	/// </summary>
	private float rotationSpeed = 55.0f;
	private Vector3 upVec=Vector3.up;
		// Use this for initialization
		void Start () {
	
		}
		
		// Update is called once per frame
		void Update () {
		//旋转，不要太快，用Time.deltatime实现
		transform.Rotate(0,Time.deltaTime*50,0);
		}
}
