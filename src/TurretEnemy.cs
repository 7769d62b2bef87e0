/*
 * Enemy that keeps its target's position updated and fires its gun along the gun's forward axis
 * while within attack range.
 */
using UnityEngine;

public class TurretEnemy : BaseEnemy
{
	public SimpleGun gun;
	public bool explodeOnContact;
	public float explosionDamage = 20f;
	
	public override void preThink() {
		if (m_target) {
			m_targetPos = m_target.transform.position;
		}
	}
	
	public override void think(Vector3 vec, float d0, float dt) {
		if (d0 < attackRange && gun) {
			gun.fire(gun.transform.position, gun.transform.forward);
		}	
	}
	
	
	public void OnTriggerEnter(Collider col) {
		// Contact is matched by the object's name, and the damage is dealt even when no damagable
		// component is set.
		if (col.gameObject.name.Equals(playerName) && explodeOnContact) {
			if (m_damagable) {
				m_damagable.killSelf();
			}
			
			BaseGameManager.damagePlayer(explosionDamage);
		}
	}
}
