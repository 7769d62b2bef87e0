/*
 * Registers this object with BaseGameManager as the boss on Start, and reports its death through
 * onDeath.
 */
using UnityEngine;

public class BossScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        BaseGameManager.spawnBoss(gameObject);
	}
	
  public void onDeath(Damagable dam)
  {
    Debug.Log("BossDead");
    BaseGameManager.bossDie(gameObject);
  }
}
