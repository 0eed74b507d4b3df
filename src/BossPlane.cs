/*
 * Runs a flying boss whose transform sits under a parent object that does all the travelling. On
 * each enable a coroutine flies the parent to height 3.6, after which Move swings it back and
 * forth while RotationBody slowly turns the plane toward the player. Bullet hits lower health
 * through a lookup keyed on bullet direction. At zero health the gun stops, the shadow slides
 * under the plane while it spins, six blasts play, and Destroy runs three seconds later to drop
 * coins, add score and deactivate the parent. Update does nothing once the player's health
 * percentage reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossPlane : MonoBehaviour
{
    public HealthBar HealthBar;
    public GameObject GroundHealth;
    public BossPlaneGunShip Gun;
    public GameObject Shadow;
    private GameObject m_ParentObject;
    private Vector3 m_Distance;
    private Quaternion m_Direction;
    private bool mMove = false;
    /// <summary>
    /// Seconds left in the current travel leg and in the pause after it; the first leg after entry
    /// lasts 2 seconds, later legs 4.
    /// </summary>
    private float m_TimeMove = 2;
    private float m_TimeStop = 3;
    /// <summary>
    /// Offset added to the parent every travelling frame, not scaled by frame time; its sign flips
    /// after each pause.
    /// </summary>
    private Vector3 m_VectorSpeed = new Vector3(0.01f,0,0);

    protected long m_Health;
    protected long m_CurrentHealth;
    protected int m_Point;
    public int Level = 1;
    private bool m_IsDie;
    void Start()
    {
        m_ParentObject = transform.parent.gameObject;
        // The level is read from EnemyGenerator, so that value must be set before this object
        // first starts.
        Init(EnemyGenerator.Instance.m_CurrBossLevel);
        // On the first activation OnEnable has already started MoveFirst; it is stopped so that only
        // one entry coroutine moves the parent.
        StopAllCoroutines();
        StartCoroutine(MoveFirst());
    }
    void OnEnable()
    {
        GroundHealth.SetActive(false);
        // Undo the spin and shadow fall left by a previous death, so a reused plane starts level
        // with its shadow offset.
        gameObject.transform.eulerAngles = Vector3.zero;
        Shadow.transform.localPosition = new Vector3(0.33f, -1.68f, 0f);
        mMove = false;
        m_IsDie = false;
        StartCoroutine(MoveFirst());
    }
    void Update()
    {
        if (PlayerController.Instance.CurrentPercentHealth <= 0)
            return;
        Move();
        RotationBody();
    }
    public void Init(int LevelBossIn)
    {
        Singleton<SoundManager>.Instance.PlaySoundLoop(SoundType.BossPlane);
        Level = LevelBossIn;
        SetHealth(4000 * Level);
    }
    public void RotationBody()
    {
        if (BattleManager.Instance.IsPause)
            return;
        // The aim point is half the player's position, not the player itself.
        m_Distance = PlayerController.Instance.GetPosition() / 2f - transform.position;
        m_Direction = Quaternion.LookRotation(m_Distance, Vector3.forward);
        // Zeroing x and y keeps only the z and w parts of the look rotation, turning the body
        // within the screen plane; the 0.01 factor closes 1% of the remaining angle per frame.
        m_Direction.x = 0;
        m_Direction.y = 0;
        transform.rotation = Quaternion.Slerp(transform.rotation, m_Direction, 0.01f);
    }

    public void SetHealth(int health)
    {
        m_Health = health;
        m_CurrentHealth = m_Health;
        HealthBar.SetCurrentPercent(1);
    }

    private void ReceiveDamage(int damage)
    {
        if (m_IsDie) return;
        GroundHealth.SetActive(true);
        m_CurrentHealth -= damage;
        if (m_CurrentHealth < 0) m_CurrentHealth = 0;
        float percent = (m_CurrentHealth / (float)m_Health);
        HealthBar.SetCurrentPercent(percent);

        if (m_CurrentHealth <= 0)
        {
            // Dead.
            m_IsDie = true;
            // Calls the gun's OnDisable directly to stop its aiming and cancel its scheduled
            // volleys while the component itself stays enabled.
            Gun.OnDisable();
            StartCoroutine(Fall());
            StartCoroutine(RotateDie());
            Explosions();
            Invoke("Die", 3);
        }
    }

    public virtual void Die()
    {
        Destroy();
    }

    protected int GetDamage(DirectionBullet direction)
    {
        switch (direction)
        {
            case DirectionBullet.Up:
                return BattleManager.Instance.playerInfo.upgradeWeaponsInfo[WeaponEnum.Main].Damage;
            case DirectionBullet.Left30:
                if (BattleManager.Instance.playerInfo.upgradeWeaponsInfo[WeaponEnum.Side] != null)
                    return BattleManager.Instance.playerInfo.upgradeWeaponsInfo[WeaponEnum.Side].Damage;
                break;
            case DirectionBullet.Right30:
                if (BattleManager.Instance.playerInfo.upgradeWeaponsInfo[WeaponEnum.Side] != null)
                    return BattleManager.Instance.playerInfo.upgradeWeaponsInfo[WeaponEnum.Side].Damage;
                break;
        }
        return 0;
    }
    protected void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == GameConfig.BULLET_LAYER && other.CompareTag("Bullet"))
        {
            if (HealthBar)
            {
                other.gameObject.SetActive(false);
                int damage = GetDamage(other.GetComponent<Bullet>().Direction);
                ReceiveDamage(damage);
            }
        }
    }

    public void Destroy()
    {
        GroundHealth.SetActive(false);
        Singleton<SoundManager>.Instance.StopSoundLoop();
        Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.EnemyDie);
        Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.Explosion);
        Singleton<PoolManager>.Instance.GetFreeObject("BigExplosion", transform.position);
        Singleton<PoolManager>.Instance.GetFreeObject("EffectBossDead", new Vector3(0,0,0));
        Singleton<PoolManager>.Instance.GetFreeObject("ExplosionRed", transform.position);
        // 10 to 19 coins with even odds per coin of the x10 pickup, scattered over x from -2 to 2
        // and y from 1 to 3.
        int number = UnityEngine.Random.Range(10,20);
        for (int i = 0; i < number; i ++)
        {
            float posX = UnityEngine.Random.Range(-2f, 2f);
            float posY = UnityEngine.Random.Range(1f, 3f);
            bool isCoinX10 = UnityEngine.Random.Range(0, 2) != 0;
            if(isCoinX10)
                Singleton<PoolManager>.Instance.GetFreeObject("PickupCoin10", new Vector3(posX,posY,0));
            else
                Singleton<PoolManager>.Instance.GetFreeObject("PickupCoin", new Vector3(posX,posY,0));
        }
        BattleManager.Instance.playerInfo.killScore += GameConfig.BONUS_KILL_BOSS * Level;
        // Deactivates the parent, which takes this plane and its running coroutines with it, then
        // clears EnemyGenerator's IsBossVisible flag.
        transform.parent.gameObject.SetActive(false);
        EnemyGenerator.Instance.IsBossVisible = false;
    }

    public void Move()
    {
       
        if (!mMove) return;
        if (BattleManager.Instance.IsPause) return;
        if (m_IsDie) return;
        // Worked cycle: right 2 s, pause 3 s, left 4 s, pause 3 s, right 4 s. At a steady frame
        // rate the first 4 s leg crosses back past the start by as far as the 2 s leg went, so
        // later legs swing evenly about the entry point.
        if (m_TimeMove > 0)
        {
            m_TimeMove -= Time.deltaTime;
            m_ParentObject.transform.position += m_VectorSpeed;
        }         
        else
        {
            m_TimeStop -= Time.deltaTime;
            if(m_TimeStop < 0 )
            {
                m_TimeMove = 4;
                m_TimeStop = 3;
                m_VectorSpeed *= -1;
            }
        }
             
    }
    IEnumerator MoveFirst()
    {
        m_ParentObject = transform.parent.gameObject;
        // Moves toward (0, 3.6, 0) at 2 units per second, so the parent also slides to x = 0;
        // MoveTowards lands exactly on the target, which ends the loop.
        while(m_ParentObject.transform.position.y != 3.6f)
        {
            m_ParentObject.transform.position = Vector3.MoveTowards(m_ParentObject.transform.position, Vector3.up * 3.6f,
                2f * Time.deltaTime);
            yield return null;
        }
        mMove = true;
        m_TimeMove = 2;
    }

    private void Explosions()
    {
        for (int i = 0; i < 6; i++)
        {
            float timeInvoke = i / 2.0f;
            Invoke("Explosion_Object", timeInvoke);
        }
    }
    private void Explosion_Object()
    {
        Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.EnemyDie);
        Vector3 position = new Vector3(transform.position.x + UnityEngine.Random.Range(-1f, 1f), transform.position.y + UnityEngine.Random.Range(-1f, 1f));
        Singleton<PoolManager>.Instance.GetFreeObject("CarExplosion", position);
    }
    IEnumerator Fall()
    {
        // Each step moves the shadow toward the plane at 0.5 units per second until both positions
        // match.
        while(Shadow.transform.position != transform.position)
        {
            yield return new WaitForSeconds(0.01f);
            Shadow.transform.position = Vector3.MoveTowards(Shadow.transform.position, gameObject.transform.position,
                 0.5f * Time.deltaTime);
        }
    }

    IEnumerator RotateDie()
    {
        // About 300 steps of 5 degrees each; every step waits at least 0.01 s and in practice at
        // least one frame, so the spin's length depends on frame rate.
        float time = 3f;
        while(time >= 0)
        {
            time -= 0.01f;
            yield return new WaitForSeconds(0.01f);
            transform.Rotate(0f,0f,5f);
        }

    }
}
