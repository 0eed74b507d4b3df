/*
 * Base class for road enemies. Init, which must run after OnEnable has cached the Rigidbody2D and
 * child HealthBar, sets a random downward speed and loads health, damage and points from
 * DataManager. Bullets and player collisions lower health. At zero, Die shows score text and
 * updates kill stats, and Destroy plays a sound, drops weighted random pickups, spawns an
 * explosion and passes the object to EnemyGenerator. A fuel truck's death also kills active
 * enemies within 3 units, which can chain. Below the screen bottom the enemy is sent down faster
 * unless the player is immortal.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public EnemyType Type;
    public int Score;
    public float Speed { get; set; }

    /// <summary>
    /// The speed to return to after IncreaseSpeed; only SetSpeed writes it.
    /// </summary>
    private float m_SpeedBefore;

    protected Rigidbody2D m_Rigidbody2D;
    protected HealthBar m_HealthBar;
    protected long m_Health;
    protected long m_CurrentHealth;

    protected float[] m_SpawnWithRatio;
    protected float m_Width;
    /// <summary>
    /// Collider height measured in Start and used by OnCollisionEnter2D to tell a head-on hit from
    /// a glancing one.
    /// </summary>
    protected float m_Height;
    protected int m_Level;
    protected int m_Damage;
    protected int m_Point;

    void InitPickUpRatio()
    {
        // The order must match PickUpType, because InitPickups casts the index chosen by
        // RandomPickUpWithRatio to that enum.
        m_SpawnWithRatio = new float[10];
        m_SpawnWithRatio[0] = GameConfig.RATIO_SPAWN_ITEM_COIN;  //Coin
        m_SpawnWithRatio[1] = GameConfig.RATIO_SPAWN_ITEM_GOLD;	//Coin10
        m_SpawnWithRatio[2] = GameConfig.RATIO_SPAWN_ITEM_MAGNET;   //Magnet
        m_SpawnWithRatio[3] = GameConfig.RATIO_SPAWN_ITEM_SCORE_X2;   //x2
        m_SpawnWithRatio[4] = GameConfig.RATIO_SPAWN_ITEM_SCORE_X3;   //x3
        m_SpawnWithRatio[5] = GameConfig.RATIO_SPAWN_ITEM_SCORE_X4;   //x4
        m_SpawnWithRatio[6] = GameConfig.RATIO_SPAWN_ITEM_SCORE_X5;   //x5
        m_SpawnWithRatio[7] = GameConfig.RATIO_SPAWN_ITEM_REPAIRHEALTH;   //Health
        m_SpawnWithRatio[8] = GameConfig.RATIO_SPAWN_ITEM_IMMORTAL;   //Immortal
        m_SpawnWithRatio[9] = GameConfig.RATIO_SPAWN_ITEM_DOUBLESHOOT;	//Double Shoot	
    }

    /// <summary>
    /// With weights 50 and 30 first, a total of 96 and a draw of 0.3, the number 28.8 is below 50,
    /// so index 0 (Coin) is returned.
    /// </summary>
    public float RandomPickUpWithRatio()
    {
        float totalWeight = 0.0f;
        foreach (float weight in m_SpawnWithRatio)
        {
            // The total truncates each weight to a whole number, while the walk subtracts the full
            // value.
            int wholeWeight = (int)weight;
            totalWeight += wholeWeight;
        }
        float randomNumber = Random.value * totalWeight;

        for (int i = 0; i < m_SpawnWithRatio.Length; i++)
        {
            if (randomNumber < m_SpawnWithRatio[i])
            {
                return i;
            }
            randomNumber -= m_SpawnWithRatio[i];
        }
        // Reached when the number is not below any remaining weight, such as when Random.value is
        // exactly 1.
        return m_SpawnWithRatio.Length - 1;
    }

    protected virtual void Start()
    {
        // Bounds are read once in Start, so m_Width and m_Height keep the size from the first
        // activation.
        Collider2D col = GetComponent<Collider2D>();
        m_Width = col.bounds.size.x;
        m_Height = col.bounds.size.y;
    }

    protected virtual void OnEnable()
    {
        // These components are fetched on each enable, and Init, SetSpeed and SetHealth depend on
        // them, so those calls only work once the object is enabled.
        m_HealthBar = GetComponentInChildren<HealthBar>();
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
    }

    public void Init(int level = 1)
    {
        m_Level = level;

        // A roll of 2.0 with SpeedEnemyPlus 0.5 gives 2.5, or 1.5 for a Dualie; immortal mode
        // replaces the result with ENEMY_BOOST_SPEED.
        Speed = UnityEngine.Random.Range(1.5f, 2.5f);
        Speed += BattleManager.Instance.SpeedEnemyPlus;
        if (Type == EnemyType.Dualie)
            Speed -= 1f;

        if (PlayerController.Instance != null && PlayerController.Instance.IsImmortalMode())
        {
            Speed = GameConfig.ENEMY_BOOST_SPEED;
        }
        SetSpeed(Speed);
        InitPickUpRatio();
        InitInfo();
    }

    protected void InitInfo()
    {
        string name = GetEnemyName();
        EnemyInfo info = DataManager.Instance.GetEnemyInfoValue(name, m_Level);
        SetHealth(info.Health);
        m_Damage = info.Damage;
        m_Point = info.Point;
        Score = m_Point;
    }

    public void SetSpeed(float speed)
    {
        Speed = speed;
        m_SpeedBefore = Speed;
        // Velocity points straight down, so the enemy moves down the screen at Speed.
        m_Rigidbody2D.velocity = Vector2.down * Speed;
    }

    /// <summary>
    /// Invoked two seconds after a player collision, replacing the upward knock-back with a
    /// downward velocity at the current Speed.
    /// </summary>
    void ResetSpeed()
    {
        SetSpeed(Speed);
    }

    public void IncreaseSpeed()
    {
        // The velocity is set without SetSpeed, so m_SpeedBefore keeps the speed to go back to.
        Speed = GameConfig.ENEMY_BOOST_SPEED;
        m_Rigidbody2D.velocity = Vector2.down * Speed;
    }

    /// <summary>
    /// Restores the speed saved by the last SetSpeed call, which undoes IncreaseSpeed.
    /// </summary>
    public void DecreaseSpeed()
    {
        Speed = m_SpeedBefore;
        SetSpeed(Speed);
    }

    protected virtual void SetHealth(EnemyType type)
    {
    }

    public virtual void SetHealth(int health)
    {
        m_Health = health;
        m_CurrentHealth = m_Health;
        m_HealthBar.SetCurrentPercent(1.0f);
    }

    /// <summary>
    /// Straight bullets deal main-weapon damage and angled ones deal side-weapon damage. A missing
    /// side-weapon entry or an unlisted direction gives 0.
    /// </summary>
    protected int GetDamage(DirectionBullet direction)
    {
        switch (direction)
        {
            case DirectionBullet.Up:
                return BattleManager.Instance.playerInfo.upgradeWeaponsInfo[WeaponEnum.Main].Damage;
            case DirectionBullet.Left30:
            case DirectionBullet.Right30:
                if (BattleManager.Instance.playerInfo.upgradeWeaponsInfo[WeaponEnum.Side] != null)
                    return BattleManager.Instance.playerInfo.upgradeWeaponsInfo[WeaponEnum.Side].Damage;
                break;
        }

        return 0;
    }

    protected void OnTriggerEnter2D(Collider2D other)
    {
        // The collider must be on the player bullet layer and carry a Bullet component.
        if(other.gameObject.layer == GameConfig.BULLET_LAYER && m_HealthBar)
        {
            int damage = GetDamage(other.GetComponent<Bullet>().Direction);
            ReceiveDamage(damage);
        }
    }

    void ReceiveDamage(int damage)
    {
        m_CurrentHealth -= damage;
        if(m_CurrentHealth < 0)
        {
            m_CurrentHealth = 0;
        }

        // For example, 200 health after 50 damage leaves 150 and a bar at 0.75; an overkill clamps
        // to 0 and shows an empty bar.
        float percent = (float)m_CurrentHealth / m_Health;
        m_HealthBar.SetCurrentPercent(percent);

        if (m_CurrentHealth <= 0)
        {
            Die();
        }
    }

    protected void OnCollisionEnter2D(Collision2D other)
    {
        // A head-on hit from the player, with the player's y inside the enemy's height,
        // kills the enemy; a glancing hit does 100 damage and pushes the enemy up slowly.
        if (other.gameObject.layer == GameConfig.PLAYER_LAYER)
        {
            PlayerController.Instance.isCollisionEnemy = true;

            float playerPosY = PlayerController.Instance.gameObject.transform.position.y;
            float enemyPosY = this.gameObject.transform.position.y;
            // An enemy at y = 2 with height 1.6 counts as head-on when the player's y is between
            // 1.2 and 2.8.
            if (playerPosY > (enemyPosY - m_Height / 2) && playerPosY < (enemyPosY + m_Height / 2))
            {
                Die();
            }
            else
            {
                ReceiveDamage(100);
                m_Rigidbody2D.velocity = new Vector2(0, GameConfig.ENEMY_ADDFORCE_Y);
            }
            // The player takes this enemy's damage in both branches.
            PlayerController.Instance.DamageHurt(m_Damage);
            Invoke("ResetSpeed", 2f);
        }
    }

    protected string GetNamePickUp(PickUpType type)
    {
        string name = string.Empty;

        switch (type)
        {
            case PickUpType.Coin:
                name = "PickupCoin";
                break;
            case PickUpType.Coin10:
                name = "PickupCoin10";
                break;
            case PickUpType.Magnet:
                name = "PickUpMagnet";
                break;
            case PickUpType.ScoreX2:
                name = "PickUpScoreX2";
                break;
            case PickUpType.ScoreX3:
                name = "PickUpScoreX3";
                break;
            case PickUpType.ScoreX4:
                name = "PickUpScoreX4";
                break;
            case PickUpType.ScoreX5:
                name = "PickUpScoreX5";
                break;
            case PickUpType.RepairHealth:
                name = "PickUpRepairHealth";
                break;
            case PickUpType.Immortal:
                name = "PickUpImmortal";
                break;
            case PickUpType.DoubleShoot:
                name = "PickUpDoubleShoot";
                break;
        }

        return name;
    }
    void AscendingScore()
    {
        BattleManager.Instance.playerInfo.enemyKilled += 1;
        BattleManager.Instance.playerInfo.killScore += Score * PlayerController.Instance.MulFactor;
    }

    /// <summary>
    /// With multiplier 1, the points are shown alone; otherwise TextScore shows "X" plus the factor
    /// and TextMulFactor shows the points, e.g. "X2" and "40" for Score 20. A fuel truck then adds
    /// a big blast and kills its neighbours.
    /// </summary>
    public virtual void Die()
    {
        if (PlayerController.Instance.MulFactor == 1)
        {
            GameObject text = PoolManager.Instance.GetFreeObject("TextScore", transform.position, true);
            text.GetComponentInChildren<MeshRenderer>().sortingLayerName = "UI";
            int point = Score * PlayerController.Instance.MulFactor;
            text.GetComponentInChildren<TextMesh>().text = point.ToString();
            text.GetComponentInChildren<TextMesh>().color = Color.white;
        }
        else
        {
            GameObject text = PoolManager.Instance.GetFreeObject("TextScore", transform.position, true);
            text.GetComponentInChildren<MeshRenderer>().sortingLayerName = "UI";
            text.GetComponentInChildren<TextMesh>().text = "X" + PlayerController.Instance.MulFactor;
            text.GetComponentInChildren<TextMesh>().color = Color.white;

            GameObject textMulFactor = PoolManager.Instance.GetFreeObject("TextMulFactor", transform.position, true);
            textMulFactor.GetComponentInChildren<MeshRenderer>().sortingLayerName = "UI";
            int point = Score * PlayerController.Instance.MulFactor;
            textMulFactor.GetComponentInChildren<TextMesh>().text = point.ToString();
        }
        AscendingScore();

        Destroy();

        if(Type == EnemyType.FuelTruck)
        {
            PoolManager.Instance.GetFreeObject("BigExplosion", transform.position, true);
            PoolManager.Instance.GetFreeObject("ExplosionRed", transform.position, true);
            // Each neighbour's Die runs this same method, so another fuel truck in range sets off
            // its own blast.
            DestroyNeighbor();
        }
    }
    public void Destroy()
    {
        // Fuel trucks use the explosion sound; every other type uses EnemyDie.
        if(Type == EnemyType.FuelTruck)
        {
            SoundManager.Instance.PlayOnShoot(SoundType.Explosion);
        }
        else
        {
            SoundManager.Instance.PlayOnShoot(SoundType.EnemyDie);
        }
        InitPickups();
        GameObject explosion = PoolManager.Instance.GetFreeObject("CarExplosion", transform.position, true);
        EnemyGenerator.Instance.AddExplosionToList(explosion);
        EnemyGenerator.Instance.DestroyEnemy(gameObject);
    }
    public void DestroyNeighbor()
    {
        float radius = 3f;
        Vector2 originCenter = new Vector2(transform.position.x, transform.position.y);
        // Only colliders on the "Enemy" layer within 3 world units of this enemy's position are
        // gathered.
        int layerMask = LayerMask.GetMask("Enemy");

        Collider2D[] enemies = Physics2D.OverlapCircleAll(originCenter, radius, layerMask);
        foreach(Collider2D enemy in enemies)
        {
            // A neighbour already killed by an inner blast of this chain is skipped.
            if (enemy.gameObject.activeSelf)
            {
                // Every collider found on that layer needs an Enemy component for this call.
                enemy.gameObject.GetComponent<Enemy>().Die();
            }
        }
    }

    protected string GetEnemyName()
    {
        // Types not in the switch, such as Dualie or Chopper, load the "WeakCar" stats.
        string name = "WeakCar";
        switch (Type)
        {
            case EnemyType.WeakCar: name = "WeakCar";
                break;
            case EnemyType.MediumCar: name = "MediumCar";
                break;
            case EnemyType.StrongCar: name = "StrongCar";
                break;
            case EnemyType.FuelTruck: name = "FuelTruck";
                break;
            case EnemyType.ArmoredTruck: name = "ArmoredTruck";
                break;
            case EnemyType.PoliceCar: name = "PoliceCar";
                break;
            case EnemyType.AmbulanceCar: name = "AmbulanceCar";
                break;
            case EnemyType.Taxi: name = "Taxi";
                break;
        }
        return name;
    }

    public void InitPickups()
    {
        // Armored trucks drop a random count, with the integer MAX bound excluded; every other
        // type drops one pickup.
        int dropCount = Type == EnemyType.ArmoredTruck ? UnityEngine.Random.Range(GameConfig.ARMORED_TRUCK_MIN, GameConfig.ARMORED_TRUCK_MAX) : 1;
        for (int i = 0; i < dropCount; i++)
        {
            var pickupType = (PickUpType)RandomPickUpWithRatio();
            string name = GetNamePickUp(pickupType);
            PoolManager.Instance.GetFreeObject(name, transform.position, true);
        }
    }

    void Update()
    {
        CheckPos();
    }

    private void CheckPos()
    {
        // In immortal mode enemies keep their boosted speed and are not changed here.
        if (PlayerController.Instance.IsImmortalMode())
        {
            return;
        }

        Vector2 screenBottom = Camera.main.ScreenToWorldPoint(Vector2.zero);
        if (transform.position.y <= screenBottom.y)
        {
            // Set on every frame while the enemy is at or below the screen bottom, so it leaves at
            // 7 plus SpeedEnemyPlus units per second.
            m_Rigidbody2D.velocity = new Vector2(0, -7f - BattleManager.Instance.SpeedEnemyPlus);
            return;
        }
    }
}
