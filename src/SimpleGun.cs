/*
 * Gun with a magazine that spawns projectile objects and hands each one to its Rocket component. A
 * caller calls fire for each shot it wants. fire shoots only from IDLE, then moves to COOLDOWN,
 * EMPTY or RELOAD, and Update counts down the cooldown or reload time to return to IDLE. Without
 * infinite ammo, an EMPTY gun stays stuck until reload, autoReload or addAmmo is called.
 */
using UnityEngine;

public class SimpleGun : MonoBehaviour
{
	public GameObject projectileObject;
	public int maxNomBullets = 10;
	public int currentNomBullets = 10;
	public float cooldownTime = 0.125f;
	public float projectileSpeed = 100.0f;
	public float reloadTime = 1;
	public bool infiniteAmmo = false;
	public bool isPlayer = false;
	public float spread = 0;
	public int projectilesPerShot = 0;
	public Vector3 spreadUpAxis = new Vector3(0,1,0);
	private float m_reloadTime = 0;
	private float m_cooldownTime = 0;
	/// <summary>
	/// Starts at IDLE, the enum's default, so a new gun can fire at once.
	/// </summary>
	private State m_state;

	public enum State
	{
		IDLE,
		COOLDOWN,
		EMPTY,
		RELOAD
	}

	/// <summary>
	/// Refills the gun at once and bypasses any running reload or cooldown timer.
	/// </summary>
	public void reload()
	{
		currentNomBullets = maxNomBullets;
		m_state = State.IDLE;
	}

	/// <summary>
	/// Only RELOAD and COOLDOWN advance by themselves. IDLE and EMPTY change only through method
	/// calls.
	/// </summary>
	void Update()
	{
		float dt = Time.deltaTime;

		switch (m_state)
		{
			case State.RELOAD: handleReloadTime(dt);
				break;
			case State.COOLDOWN: handleCooldownTime(dt);
				break;
		}
	}

	void handleCooldownTime(float dt)
	{
		m_cooldownTime -= dt;
        if (m_cooldownTime < 0)
        {
            m_state = State.IDLE;
        }
    }

    void handleReloadTime(float dt)
    {
        m_reloadTime -= dt;
        // With infinite ammo the magazine refills only when this timer runs out. For example,
        // reloadTime 1 refills about one second after the last shot.
        if(m_reloadTime < 0)
        {
            m_state = State.IDLE;
            currentNomBullets = maxNomBullets;
        }
    }

    public void autoReload()
    {
        m_state = State.IDLE;
        currentNomBullets = maxNomBullets;
    }

    public bool fire(Vector3 currentPos, Vector3 dir)
    {
        bool didFire = false;

        if(currentNomBullets > 0)
        {
	        if(m_state == State.IDLE)
	        {
		        _fire(currentPos, dir);
		        didFire = true;
		        currentNomBullets--;

		        // Cooldown follows only while bullets remain. Firing the last bullet leads to
		        // EMPTY or, with infinite ammo, to an automatic reload.
		        if(currentNomBullets > 0)
		        {
                    m_state = State.COOLDOWN;
			        m_cooldownTime = cooldownTime;
		        }
		        else if(!infiniteAmmo )
		        {
			        m_state = State.EMPTY;//wait for reload
                }
		        else
		        {
			        if(m_state != State.RELOAD)
			        {
				        m_reloadTime = reloadTime;
				        m_state = State.RELOAD;
			        }
		        }


	        }
        }
        else
        {
            if (!infiniteAmmo)
            {
                m_state = State.EMPTY;//wait for reload
            }
            else if (m_state != State.RELOAD)
            {
				m_reloadTime = reloadTime;
                m_state = State.RELOAD;
            }
        }

		

		return didFire;
    }

	void _fire(Vector3 currentPos, Vector3 dir)
	{
        if (GetComponent<AudioSource>())
        {
            GetComponent<AudioSource>().Play();
        }
        Vector3 axis = Vector3.zero;
		axis = -transform.position;
		axis.y = transform.position.y;
        float localspread = spread;
        // A single projectile goes straight along dir, whatever the spread.
        if (projectilesPerShot == 1)
        {
            localspread = 0;
        }

        // Projectiles fan out evenly across the spread angle in degrees around spreadUpAxis. For
        // example, spread 30 with 3 projectiles gives offsets of -15, 0 and 15.
        float startingOffset = -localspread / 2;
        float diff = (localspread) / (projectilesPerShot - 1);
        // With projectilesPerShot at its default of 0, no projectile spawns, but the shot still
        // uses a bullet and plays its sound.
        for (int i = 0; i < projectilesPerShot; ++i)
        {
            GameObject go = GameObject.Instantiate(projectileObject, currentPos, Quaternion.identity) as GameObject;
			if (go)
			{
                 Vector3 right = Quaternion.AngleAxis(startingOffset, spreadUpAxis) * dir;
                Rocket r = go.GetComponent<Rocket>();
				if (r)
				{
                    r.fire(currentPos, right, projectileSpeed, gameObject.layer);
				}
			}
            startingOffset = startingOffset + diff;
        }
    }

	public string getAmmoString()
	{
		return currentNomBullets + " / " + maxNomBullets;
	}

	public bool isFull()
	{
		return currentNomBullets == maxNomBullets;
	}

	public bool getReloading()
	{
		return m_state == State.RELOAD;
	}

    public float getReloadAsScalar()
    {
        // m_reloadTime counts down from reloadTime, so 0.25 left of a 1-second reload gives 0.75.
        return 1.0f - m_reloadTime / reloadTime;
    }

    public float getAmmoNormalized()
    {
        // The cast avoids integer division: 3 of 10 gives 0.3, not 0.
        return (float)currentNomBullets / maxNomBullets;
    }

    /// <summary>
    /// Adds one bullet, capped at maxNomBullets, and returns to IDLE, which also cancels a running
    /// reload or cooldown.
    /// </summary>
    public void addAmmo()
    {
        currentNomBullets++;
        if(currentNomBullets > maxNomBullets)
        {
            currentNomBullets = maxNomBullets;
        }
        m_state = State.IDLE;
    }

	public string getBulletsAsString()
	{
		return currentNomBullets + " / " + maxNomBullets;
	}

}
