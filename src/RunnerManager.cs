/*
 * Scripts call playerJump or playerLand, which raise the matching static event with the given
 * index and position. Each event is null until something subscribes, hence the checks. Because the
 * events are static, a subscriber stays attached until it removes itself.
 */
using UnityEngine;

/// <summary>
/// Static relay of runner jumps and landings to listeners.
/// </summary>
public class RunnerManager : MonoBehaviour {

	public delegate void OnPlayerJump(int index, Vector3 pos);
	public delegate void OnPlayerLand(Vector3 pos);

	public static event RunnerManager.OnPlayerJump onPlayerJump;
	public static event RunnerManager.OnPlayerLand onPlayerLand;

	public static void playerJump(int index, Vector3 pos) {
		if (RunnerManager.onPlayerJump != null) {
			RunnerManager.onPlayerJump(index, pos);
		}
	}

	public static void playerLand(Vector3 pos) {
		if (RunnerManager.onPlayerLand != null) {
			RunnerManager.onPlayerLand(pos);
		}
	}
}
