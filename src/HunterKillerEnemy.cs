/*
 * Chases along vec at moveSpeed while d0 is beyond attackRange; within attackRange it stops and
 * fires gun from its own position along its forward axis.
 */
using UnityEngine;

public class HunterKillerEnemy : BaseEnemy
{
	public float moveSpeed = 10f;
	public float explodeDamage;
	public SimpleGun gun;
	public HunterKillerEnemy ():base(){}
public override void preThink(){
	if (m_target) {
		m_targetPos = m_target.transform.position;
	}
}
	public override void think(Vector3 vec, float d0, float dt)
	{		
		if (d0 > attackRange) {
			// An agroRange of -1 means no upper limit, so the enemy then chases at any d0 beyond
			// attackRange.
			if (agroRange == -1f || (agroRange != -1f && d0 < agroRange)) {
                if (GetComponent<Rigidbody>())
                {
                 
                    GetComponent<Rigidbody>().velocity = vec.normalized * moveSpeed;
                }
			}
		} else {

			stop();
			if (gun) {
				gun.fire (transform.position, this.transform.forward);
			}
		}
	}
}
