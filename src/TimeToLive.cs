using UnityEngine;

/// <summary>
/// Deactivates its object when its lifetime runs out, counted again on every enable. Explosions
/// also drift down the road, faster while the player's boost runs.
/// </summary>
public class TimeToLive : MonoBehaviour
{
    public float timeToLive = 1f;
    public float realTime;
    /// <summary>
    /// Drift speed down the road; zero for objects that stay where they are put.
    /// </summary>
    public float Speed;

    void OnEnable()
    {
        realTime = timeToLive;
    }

    void Update()
    {
        if (Speed > 0)
        {
            transform.Translate(Vector3.down * Speed * Time.deltaTime, Space.World);
        }
        realTime -= Time.deltaTime;
        if (realTime <= 0)
        {
            gameObject.SetActive(false);
        }
    }

    public void IncreaseSpeed()
    {
        Speed = GameConfig.SPEED_EXPLOSION_BOOST;
    }

    public void DecreaseSpeed()
    {
        Speed = GameConfig.SPEED_EXPLOSION_DEFAULT;
    }
}
