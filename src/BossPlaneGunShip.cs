/*
 * Aims the plane's gun toward the player each frame and fires a repeating volley of two bullets, a
 * right rocket and a left rocket. Firing starts two seconds after the component is enabled and
 * repeats every four seconds until OnDisable cancels all pending invokes and freezes aiming.
 * BossPlane also calls OnDisable directly when the plane dies.
 */
using UnityEngine;

public class BossPlaneGunShip : MonoBehaviour
{
    public Transform ShootPosition;
    public Transform RocketPositionLeft;
    public Transform RocketPositionRight;
    public Transform ShadowGun;
    private Vector3 m_Distance;
    private Quaternion m_Direction;
    private bool m_IsRotateGun;
    void OnEnable()
    {
        m_IsRotateGun = true;
        InvokeRepeating("Fire", 2, 4);
    }
    void Update()
    {
        if (PlayerController.Instance.CurrentPercentHealth <= 0)
            return;
        RotationGun();
    }
    public void RotationGun()
    {
        if (!m_IsRotateGun) return;
        // Like the body, the gun aims at half the player's position, closing 5% of the remaining
        // angle per frame, and the shadow copies the result.
        m_Distance = PlayerController.Instance.GetPosition() / 2f - transform.position;
        m_Direction = Quaternion.LookRotation(m_Distance, Vector3.forward);
        m_Direction.x = 0;
        m_Direction.y = 0;
        transform.rotation = Quaternion.Slerp(transform.rotation, m_Direction, 0.05f);
        ShadowGun.rotation = transform.rotation;
    }
    /// <summary>
    /// Volley timeline in each 4 s cycle: bullets at 0 and 0.3 s, right rocket at 1.3 s, left
    /// rocket at 2 s.
    /// </summary>
    private void Fire()
    {
        Shoot();
        Invoke("Shoot",0.3f);
        Invoke("ShootRocketRight",1.3f);
        Invoke("ShootRocketLeft",2f);
    }
    private void Shoot()
    {
        PlaySoundFxFire();
        // Bullets, unlike the gun's turning, aim at the player's actual position.
        Vector3 direction = PlayerController.Instance.GetPosition() - transform.position;
        Quaternion realDirection = Quaternion.LookRotation(direction, Vector3.forward);
        realDirection.x = 0;
        realDirection.y = 0;
        GameObject projectile = Singleton<PoolManager>.Instance.GetFreeObject("PlaneBullet", ShootPosition.position);
        TankBullet bulletScript = projectile.GetComponent<TankBullet>();
        bulletScript.Speed = 8;
        bulletScript.Shoot(realDirection, direction.normalized);
    }
    private void ShootRocketRight()
    {
        PlaySoundFxFire();
        // The rocket comes from the pool inactive and gets SetTarget before it is switched on.
        GameObject rocket = Singleton<PoolManager>.Instance.GetFreeObject("RocketPlane", RocketPositionRight.position, false);
        rocket.GetComponent<Rocket>().SetTarget();
        rocket.SetActive(true);

    }

    private void ShootRocketLeft()
    {
        PlaySoundFxFire();
        GameObject rocket = Singleton<PoolManager>.Instance.GetFreeObject("RocketPlane", RocketPositionLeft.position, false);
        rocket.GetComponent<Rocket>().SetTarget();
        rocket.SetActive(true);
    }

    public void OnDisable()
    {
        m_IsRotateGun = false;
        CancelInvoke();
    }

    private void PlaySoundFxFire()
    {
        // Integer Random.Range excludes 5, giving 1 to 4 with equal odds: the cannon sound or one
        // of three machine-gun sounds.
        int sound = UnityEngine.Random.Range(1, 5);
        if (sound == 1)
        {
            Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.CanonBoss);
        }
        else if (sound == 2)
        {
            Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.Machinegun1);
        }
        else if (sound == 3)
        {
            Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.Machinegun2);
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.Machinegun3);
        }
    }
}
