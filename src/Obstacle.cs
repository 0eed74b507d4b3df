/*
 * Moves a hazard straight down through a Rigidbody2D and settles what happens when it meets the
 * player or an enemy. OnEnable resets the speed and caches the rigidbody, so Init or SetSpeed must
 * run after the object is enabled. On a player trigger the player dies unless immortal, in which
 * case coins drop instead. Either way it spawns a car explosion and hands itself to
 * EnemyGenerator, and any enemy touched is destroyed.
 */
using UnityEngine;

public enum ObstacleType
{
    RoadObstacle,
    Bomb,
    Rocket,
}

public class Obstacle : MonoBehaviour
{
    public ObstacleType Type;
    public float Speed { get; set; }

    public float Height { get; set; }

    Rigidbody2D m_Rigidbody2D;

    private float SpeedTemp;

    void OnEnable()
    {
        Speed = GameConfig.SPEED_HAZARD_DEFAULT;
        SpeedTemp = Speed;
        BoxCollider2D collider = this.GetComponent<BoxCollider2D>();
        // Height is the collider's world-space height scaled by 10.
        Height = collider.bounds.size.y * 10;

        m_Rigidbody2D = GetComponent<Rigidbody2D>();
        // Clears velocity carried over from an earlier use of the same object.
        m_Rigidbody2D.velocity = Vector2.zero;
    }

    public void Init(float speed = 8.1f)
    {
        transform.rotation = Quaternion.identity;
        SetSpeed(speed);
    }

    public void SetSpeed(float speed)
    {
        if (Type == ObstacleType.RoadObstacle)
        {
            // Road obstacles add the hazard bonus and all other types the rocket bonus; e.g. 8.1
            // plus a bonus of 2 gives a velocity of (0, -10.1).
            Speed = speed + BattleManager.Instance.SpeedHazardPlus;
        } else
        {
            Speed = speed + BattleManager.Instance.SpeedRocketPlus;
        }

        SpeedTemp = Speed;
        // Only here is velocity set; IncreaseSpeed and DecreaseSpeed change Speed alone.
        m_Rigidbody2D.velocity = Vector2.down * Speed;
        
       
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.gameObject.GetComponent<PlayerController>().Die();
            Destroy();
        }

        if (other.gameObject.tag == "Enemy")
        {
            other.gameObject.GetComponent<Enemy>().Destroy();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // A road obstacle is hidden at once, before the immortality check.
            if (Type == ObstacleType.RoadObstacle) {
                this.gameObject.SetActive(false);
            }

            if (other.gameObject.GetComponent<PlayerController>().IsImmortalMode())
            {
                InitCoin();
                Destroy();
            } else
            {
                other.gameObject.GetComponent<PlayerController>().Die();
                Destroy();
            }
        }

        if (other.gameObject.tag == "Enemy")
        {
            other.gameObject.GetComponent<Enemy>().Destroy();
        }
    }

    public void Destroy()
    {
        Singleton<PoolManager>.Instance.GetFreeObject(PoolType.CarExplosion.ToString(), transform.position, true);
        EnemyGenerator.Instance.DestroyObstacle(gameObject);
    }

    public void IncreaseSpeed()
    {
        Speed = GameConfig.SPEED_HAZARD_DEFAULT;
    }

    public void DecreaseSpeed()
    {
        Speed = SpeedTemp;
    }

    void InitCoin()
    {
        // Range(3, 6) is re-rolled on each check but always yields 3 to 5, so three to five coins
        // drop.
        for (int i = 0; i < Random.Range(3, 6); i++)
        {
            Singleton<PoolManager>.Instance.GetFreeObject(PoolType.PickupCoin.ToString(), transform.position, true);
        }
    }
}
