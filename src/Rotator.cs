/*
 * At start, sets the gravity modifier of the child "Glow" particle system to -0.15, so the
 * particles rise, when the z component of the rotation quaternion is zero, and to 0.15 otherwise.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
	ParticleSystem par;
	ParticleSystem.MainModule xiugaipar;
	float zzhou;

	void Start()
	{
		par = transform.Find("Glow").GetComponent<ParticleSystem>();
		xiugaipar = par.main;
		zzhou = transform.rotation.z;


		if (zzhou == 0)
		{

			xiugaipar.gravityModifier = -0.15f;
		}
		else
		{
			xiugaipar.gravityModifier = 0.15f;
		}
	}
}
