/*
 * Play menu state holding a reference to its pause state object.
 */
using UnityEngine;

public class BasePlayState : BaseMenuState
{
	public GameObject pauseStateGO;
}
