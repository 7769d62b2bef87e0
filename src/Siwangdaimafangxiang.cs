/*
 * Orients a death particle effect to the player's gravity in the Level-1 and JINBI scenes. When
 * fisfangjump is 1, the force over lifetime stays in world space. Otherwise the force uses local
 * space and the effect is rotated 180 degrees on Z, so the force turns with it. Start plays the
 * effect.
 */
using UnityEngine;

public class Siwangdaimafangxiang : MonoBehaviour {
    ParticleSystem par;
    ParticleSystem.ForceOverLifetimeModule fors;
    void Awake()
    {
        par = GetComponent<ParticleSystem>();
        fors = par.forceOverLifetime;
        if (Application.loadedLevelName.Equals("Level-1") || Application.loadedLevelName.Equals("JINBI"))
        {
            if (Runner.instence.fisfangjump == 1)
            {
                fors.space = ParticleSystemSimulationSpace.World;
            }
            else
            {
                fors.space = ParticleSystemSimulationSpace.Local;
                transform.eulerAngles = new Vector3(0, 0, 180);
            }
        }
    }
	// Use this for initialization
	void Start () {
        par.Play();
	}
}
