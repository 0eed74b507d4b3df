/*
 * Boss turret that faces the player every frame. Once Init runs on a non-shadow turret, it fires
 * two tank bullets 0.3 seconds apart every two seconds, with the sprite chosen by the boss level.
 * IsStopRotate freezes aiming and suppresses firing. Disabling cancels every scheduled shot, so
 * Init is needed again after re-enabling.
 */
using UnityEngine;

public class Turret : MonoBehaviour
{
    public bool IsShadow = false;
    public const float SHOOT_COOLDOWN = 2f;
    public Transform BulletStart;
    public Animator AnimEffectFire;
    public bool IsStopRotate;

    private float m_RawLerp;
    private float m_Lerp;

    public float Speed = 5f;

    public void Init()
    {
        if (!IsShadow)
        {
            // Switching the animator off and back on restarts the fire effect.
            AnimEffectFire.enabled = false;
            AnimEffectFire.enabled = true;
            // The first volley comes two seconds after Init and then one every two seconds.
            InvokeRepeating("Shoot", SHOOT_COOLDOWN, SHOOT_COOLDOWN);
        }
    }

    private void OnEnable()
    {
        IsStopRotate = false;
    }

    private void Update()
    {
        Look();
    }

    private void Look()
    {
        if (IsStopRotate)
            return;

        m_RawLerp = (m_RawLerp + (Time.deltaTime * Speed));
        m_Lerp = Mathf.Min(m_RawLerp, 1);

        Vector3 posPlayer = PlayerController.Instance.GetPosition();
        Vector3 distance = posPlayer - transform.position;
        Quaternion direction = Quaternion.LookRotation(distance, Vector3.forward);
        direction.x = 0f;
        direction.y = 0f;

        // Slerp between a rotation and itself returns that rotation, so the turret points straight
        // at the player each frame whatever m_Lerp is.
        transform.rotation = Quaternion.Slerp(direction, direction, m_Lerp);
    }

    private void Shoot()
    {
        Fire();
        Invoke("Fire", 0.3f);
    }

    private void Fire()
    {
        if (IsStopRotate)
            return;

        PlaySoundFXFire();

        Vector3 posPlayer = PlayerController.Instance.GetPosition();
        Vector3 distance = posPlayer - transform.position;
        Quaternion direction = Quaternion.LookRotation(distance, Vector3.forward);
        direction.x = 0f;
        direction.y = 0f;

        GameObject bullet = PoolManager.Instance.GetFreeObject("TankBullet", BulletStart.position, true);
        TankBullet tankBullet = bullet.GetComponent<TankBullet>();

        int level = EnemyGenerator.Instance.m_CurrBossLevel;
        // Levels above 5 reuse the fifth sprite, so level 7 gives index 4.
        if (level >= 5)
            level = 5;
        tankBullet.SetSprite(level - 1);

        tankBullet.Shoot(direction, distance.normalized);
    }

    public void OnDisable()
    {
        CancelInvoke();
    }

    private void PlaySoundFXFire()
    {
        // Integer Random.Range excludes 5, so each value from 1 to 4 has a one-in-four chance.
        int random = UnityEngine.Random.Range(1, 5);

        if (random == 1)
            SoundManager.Instance.PlayOnShoot(SoundType.CanonBoss);
        else if (random == 2)
            SoundManager.Instance.PlayOnShoot(SoundType.Machinegun1);
        else if (random == 3)
            SoundManager.Instance.PlayOnShoot(SoundType.Machinegun2);
        else
            SoundManager.Instance.PlayOnShoot(SoundType.Machinegun3);

    }
}
