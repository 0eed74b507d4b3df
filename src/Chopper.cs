/*
 * Helicopter enemy that plays a looping sound while enabled, flies along its local right axis and
 * turns its body and shadow toward the player. Init must run first: it fills the pickup weights
 * and loads health, damage and score from DataManager by name and level. Player bullets lower its
 * health through the health bar. At zero, Die shows score text and adds to the kill stats. Destroy
 * then stops the loop, plays an explosion, drops pickups, spawns effects and passes the object to
 * EnemyGenerator.
 */
using UnityEngine;

public class Chopper : MonoBehaviour
{
    public EnemyType  Type;
    public int Score;
    public GameObject Body;
    public GameObject BodyShadow;
    public float Speed { get; set; }

    private float m_SpeedBefore;
    private Rigidbody2D m_Rigidbody2D;


    private long m_Health;
    private long m_CurrentHealth;

    private float[] m_SpawnWithRatio;
    private float m_Width;
    private float m_Height;
    private int m_Level;
    private int m_Damage;
    private int m_Point;

    /// <summary>
    /// Must be assigned before Init, because SetHealth writes to it without a check.
    /// </summary>
    public HealthBar HealthBar_Script;


    void OnEnable()
    {
        if (SoundManager.Instance == null)
        {
            Debug.Log("null");
            return;
        }
        SoundManager.Instance.PlaySoundLoop(SoundType.Chopper);
    }

    void OnDisable()
    {
        if (SoundManager.Instance == null)
        {
            return;
        }
        // Stopping the loop here means a disabled chopper leaves no rotor sound playing.
        SoundManager.Instance.StopSoundLoop();
    }
    // Update is called once per frame
    void Update()
    {
        Move();
        RotateBody();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only player bullets hurt. Damage applies only once a health bar is assigned, and
        // the collider must have a Bullet component.
        if (other.gameObject.layer == GameConfig.BULLET_LAYER && HealthBar_Script)
        {
            int damage = GetDamage(other.GetComponent<Bullet>().Direction);
            ReceiveDamage(damage);
        }
    }

    /// <summary>
    /// Straight bullets deal main-weapon damage and angled ones deal side-weapon damage. A missing
    /// side-weapon entry, or an unlisted direction, gives 0 damage.
    /// </summary>
    int GetDamage(DirectionBullet direction)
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

    void InitPickUpRatio()
    {
        // The order must match PickUpType, because the index chosen by RandomPickUpWithRatio is
        // cast straight to that enum.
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
    /// Returns the pool key of a pickup prefab; a type not in the switch yields an empty string.
    /// </summary>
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

    void ReceiveDamage(int damage)
    {
        // Health is clamped at 0 and the bar shows current over maximum; for example, 300 health
        // taking 120 damage leaves 180 and a bar at 0.6.
        m_CurrentHealth -= damage;
        if (m_CurrentHealth < 0)
        {
            m_CurrentHealth = 0;
        }

        float percent = (float)m_CurrentHealth / m_Health;
        HealthBar_Script.SetCurrentPercent(percent);

        if (m_CurrentHealth <= 0)
        {
            Die();
        }
    }

    /// <summary>
    /// With a multiplier of 1, only the points are shown. Otherwise TextScore shows the multiplier
    /// and TextMulFactor shows the points: Score 20 at factor 3 shows "X3" and "60". AscendingScore
    /// adds the same product to killScore.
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
    }

    void AscendingScore()
    {
        BattleManager.Instance.playerInfo.enemyKilled += 1;
        BattleManager.Instance.playerInfo.killScore += Score * PlayerController.Instance.MulFactor;
    }

    public void Destroy()
    {
        SoundManager.Instance.StopSoundLoop();
        SoundManager.Instance.PlayOnShoot(SoundType.Explosion);
        InitPickups();
        GameObject explosion = PoolManager.Instance.GetFreeObject("CarExplosion", transform.position, true);
        PoolManager.Instance.GetFreeObject("ExplosionRed", transform.position, true);
        EnemyGenerator.Instance.AddExplosionToList(explosion);
        EnemyGenerator.Instance.DestroyEnemy(gameObject);
    }

    public void InitPickups()
    {
        // Armored trucks drop Random.Range(MIN, MAX) items, and with integer bounds MAX itself is
        // never drawn. Every other type drops exactly one.
        int dropCount = Type == EnemyType.ArmoredTruck ? Random.Range(GameConfig.ARMORED_TRUCK_MIN, GameConfig.ARMORED_TRUCK_MAX) : 1;
        for (int i = 0; i < dropCount; i++)
        {
            var pickupType = (PickUpType)RandomPickUpWithRatio();
            string name = GetNamePickUp(pickupType);
            PoolManager.Instance.GetFreeObject(name, transform.position, true);
        }
    }

    /// <summary>
    /// Weighted pick: the weights are walked in order, each subtracted until the remaining number
    /// falls below one. With weights 50, 30 and eight of 2 (total 96) and Random.value 0.6, the
    /// number is 57.6. It passes Coin with 7.6 left and lands on index 1, Coin10.
    /// </summary>
    public float RandomPickUpWithRatio()
    {
        float totalWeight = 0.0f;
        foreach (float weight in m_SpawnWithRatio)
        {
            // The total uses each weight truncated to a whole number, while the walk below
            // subtracts the untruncated value.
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
        // Reached when the number is not below any remaining weight, for example when Random.value
        // returns exactly 1; the last index is then chosen.
        return m_SpawnWithRatio.Length - 1;
    }

    public void Init(int level = 1)
    {
        m_Level = level;
        InitPickUpRatio();
        InitInfo();
    }

    protected void InitInfo()
    {
        string name = GetEnemyName();
        // The stat row is looked up by type name plus level, so health, damage and score come from
        // whatever DataManager holds for that pair.
        EnemyInfo info = DataManager.Instance.GetEnemyInfoValue(name, m_Level);
        SetHealth(info.Health);
        m_Damage = info.Damage;
        m_Point = info.Point;
        Score = m_Point;
    }

    public void SetHealth(int health)
    {
        m_Health = health;
        m_CurrentHealth = m_Health;
        HealthBar_Script.SetCurrentPercent(1.0f);
    }


    protected string GetEnemyName()
    {
        // Types missing from the switch fall back to the "WeakCar" stats.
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
            case EnemyType.Chopper: name = "Chopper";
                break;
        }
        return name;
    }

    void Move()
    {
        // Translate works in local space, so the chopper moves one unit per second along its own
        // right axis.
        transform.Translate(Vector3.right * Time.deltaTime);
    }

    void RotateBody()
    {
        GameObject player = PlayerController.Instance.gameObject;

        Vector3 distance = player.transform.position - Body.transform.position;
        // Up is -forward so that the look rotation lies in the 2D plane; zeroing x and y keeps
        // only the part of the rotation about z.
        Quaternion direction = Quaternion.LookRotation(distance, -Vector3.forward);
        direction.x = 0f;
        direction.y = 0f;

        // Slerp by deltaTime turns the body a fraction of the remaining angle each frame, so it
        // eases toward the player; the shadow copies the result.
        Body.transform.rotation = Quaternion.Slerp(Body.transform.rotation, direction, 1f * Time.deltaTime);
        BodyShadow.transform.rotation = Body.transform.rotation;
    }

    public void Config_Chopper()
    {

    }
}
