/*
 * Runs a ground boss that patrols sideways between limits taken from the screen edge, takes damage
 * from player bullets according to the player's weapon upgrades, and on death plays timed
 * explosions before dropping coins and adding score. OnEnable resets state and computes the patrol
 * limits, and Init sets level, sprites and health. Death has two stages: ReceiveDamage sets
 * m_IsDie, which freezes Movement and ignores further hits, and Destroy runs three seconds later
 * through Invoke. OnDisable cancels every pending Invoke, including the patrol turn timer.
 */
using UnityEngine;

public class Boss : MonoBehaviour {

    public HealthBar HealthBar;
    public Animator Anim;
    public Turret BossTurret;
    public GameObject HealthGround;

    /// <summary>
    /// Maximum health for the current level; m_CurrentHealth counts down from it and is never
    /// stored below zero.
    /// </summary>
    protected long m_Health;
    protected long m_CurrentHealth;
    protected int m_Point;
    public int Level = 1;

    /// <summary>
    /// Signed speed in units per second whose sign is the patrol direction; it starts at 1, so the
    /// boss first moves left.
    /// </summary>
    private float mSpeedMove;
    private float mLimit_Left;
    private float mLimit_Right;

    private bool m_IsDie;
    public SpriteRenderer SpriteBody;
    public SpriteRenderer SpriteTurret;

    public Sprite[] ListSpriteBody;
    public Sprite[] ListSpriteTurret;
    void OnEnable()
    {
        HealthGround.SetActive(false);
        m_IsDie = false;
        mSpeedMove = 1;
        GetPositionLimit();
    }
    void Update()
    {
        Movement();
    }
    public void Init(int LevelBossIn)
    {
        Singleton<SoundManager>.Instance.Audio_Tank_Moving.Play();
        Level = LevelBossIn;
        SetSpriteBoss(Level);
        Anim.enabled = true;
        // Health grows linearly with level: level 3 gives 12000.
        SetHealth(4000 * Level);
        BossTurret.Init();
    }

    public void SetHealth(int health)
    {
        m_Health = health;
        m_CurrentHealth = m_Health;
        HealthBar.SetCurrentPercent(1);
    }

    protected void OnTriggerEnter2D(Collider2D other)
    {
        // Only objects on the player bullet layer tagged Bullet deal damage; the bullet is disabled
        // before damage is applied so it cannot be counted twice.
        if (other.gameObject.layer == GameConfig.BULLET_LAYER && other.CompareTag("Bullet"))
        {
            if (HealthBar)
            {
                other.gameObject.SetActive(false);
                // Damage depends only on the bullet's direction, so a direction GetDamage does not
                // handle deals 0.
                int damage = GetDamage(other.GetComponent<Bullet>().Direction);
                ReceiveDamage(damage);
            }
        }
    }

    private void ReceiveDamage(int damage)
    {
        if (m_IsDie) return;
        HealthGround.SetActive(true);
        m_CurrentHealth -= damage;
        if (m_CurrentHealth < 0) m_CurrentHealth = 0;
        // Worked: with 12000 maximum and a 500 hit, current becomes 11500 and the bar shows about
        // 0.958.
        float percent = (m_CurrentHealth / (float)m_Health);
        HealthBar.SetCurrentPercent(percent);

        if (m_CurrentHealth <= 0)
        {
            // Dead.
            m_IsDie = true;
            BossTurret.IsStopRotate = true;
            Explosions();
            // The six blasts fall between 0 and 2.5 seconds, so Die at 3 seconds comes after the
            // last one.
            Invoke("Die", 3);
        }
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

    public virtual void Die()
    {
        Destroy();
    }

    public void Destroy()
    {
        Singleton<SoundManager>.Instance.Audio_Tank_Moving.Stop();
        Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.EnemyDie);
        Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.Explosion);
        Singleton<PoolManager>.Instance.GetFreeObject("BigExplosion", transform.position);
        Singleton<PoolManager>.Instance.GetFreeObject("EffectBossDead", new Vector3(0,0,0));
        Singleton<PoolManager>.Instance.GetFreeObject("ExplosionRed", transform.position);
        // Integer Random.Range excludes the upper bound, so 10 to 19 coins drop, each with even
        // odds of being the x10 pickup.
        int number = UnityEngine.Random.Range(10, 20);
        for (int i = 0; i < number; i++)
        {
            float posX = UnityEngine.Random.Range(-2f, 2f);
            float posY = UnityEngine.Random.Range(1f, 3f);
            bool isCoinX10 = UnityEngine.Random.Range(0, 2) != 0;
            if (isCoinX10)
                Singleton<PoolManager>.Instance.GetFreeObject("PickupCoin10", new Vector3(posX, posY, 0));
            else
                Singleton<PoolManager>.Instance.GetFreeObject("PickupCoin", new Vector3(posX, posY, 0));
        }
        BattleManager.Instance.playerInfo.killScore += GameConfig.BONUS_KILL_BOSS * Level;
        // The boss is deactivated rather than destroyed, then EnemyGenerator's IsBossVisible flag
        // is cleared.
        this.gameObject.SetActive(false);
        EnemyGenerator.Instance.IsBossVisible = false;
    }

    private void GetPositionLimit()
    {
        // Half the collider width scaled by the x scale, so the whole body stays on screen at
        // either limit.
        Vector2 boxSize = GetComponent<BoxCollider2D>().size * 0.5f * transform.localScale.x;

        {
            // Get point in left limit left side of the screen and position by max size of the tank.
            Vector2 point = Camera.main.ScreenToWorldPoint(Vector2.zero);
            mLimit_Left = point.x + boxSize.x + 0.22f;
            // The right limit is the left limit mirrored about x = 0.
            mLimit_Right = -mLimit_Left;
        }
    }
    private void Movement()
    {
        if (m_IsDie) return;
        transform.Translate(Vector3.left * mSpeedMove * Time.deltaTime);
        // Clamping before the edge test means an overshoot in one frame lands exactly on the limit
        // and still triggers the turn.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, mLimit_Left, mLimit_Right), 
            transform.position.y, transform.position.z);

        if (transform.position.x <= mLimit_Left || transform.position.x >= mLimit_Right)
            ChangeNavigaMove();
    }

    private void ChangeNavigaMove()
    {
        mSpeedMove = -mSpeedMove;
        // Cancelling first keeps at most one pending timer; every turn, at an edge or from the
        // timer, schedules the next one 5 to 9 seconds later.
        this.CancelInvoke("ChangeNavigaMove");
        this.Invoke("ChangeNavigaMove", UnityEngine.Random.Range(5,10));
    }

    public void StopAnimation()
    {
        Anim.enabled = false;
    }

    private void SetSpriteBoss(int LevelBossIn)
    {
        // Two levels share one sprite: levels 1 and 2 use index 0 and levels 3 and 4 use index 1,
        // so each array needs at least (Level + 1) / 2 entries.
        LevelBossIn = (int)((LevelBossIn - 1) * 0.5f);
        SpriteBody.sprite = ListSpriteBody[LevelBossIn];
        SpriteTurret.sprite = ListSpriteTurret[LevelBossIn];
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
    void OnDisable()
    {
        CancelInvoke();
    }
}
