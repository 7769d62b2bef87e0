/*
 * Static relay for move, jump, warp and pause input: each static method raises its matching static
 * event when it has subscribers, so callers need no instance of this component.
 */
using UnityEngine;

public class MobileInputManager : MonoBehaviour {

	public delegate void OnMove(float dir);
	public delegate void OnJump();
	public delegate void OnWarp();
	public delegate void OnPause();
	
	public static event MobileInputManager.OnMove onMove;
	public static event MobileInputManager.OnJump onJump;
	public static event MobileInputManager.OnWarp onWarp;
	public static event MobileInputManager.OnPause onPause;
	
	/// <summary>
	/// Raising an event with no subscribers would throw on the null delegate, so each method checks
	/// first.
	/// </summary>
	public static void move(float dir) {
		if (MobileInputManager.onMove != null) {
			MobileInputManager.onMove(dir);	
		}
	}
	
	public static void jump() {
		if (MobileInputManager.onJump != null) {
			MobileInputManager.onJump();	
		}
	}
	
	public static void warp() {
		if (MobileInputManager.onWarp != null) {
			MobileInputManager.onWarp();	
		}
	}
	
	public static void pause() {
		if (MobileInputManager.onPause != null) {
			MobileInputManager.onPause();	
		}
	}
	
}
