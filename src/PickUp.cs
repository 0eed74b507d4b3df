/*
 * A pickup that flies off in a random direction when enabled and, when within 2.5 units, drifts
 * toward the player under a magnet if it is a coin. On touching the player layer it plays a sound
 * for its type and deactivates.
 */
using UnityEngine;

public class PickUp : MonoBehaviour {
    private Rigidbody2D m_Rigidbody2D;
    public PickUpType Type;
    private float m_Speed = 10f;

    void OnCollisionEnter2D(Collision2D other) {
        // The player layer is handled in both the collision and trigger callbacks, so pickup works
        // whichever collider type is set.
        if (other.gameObject.layer == GameConfig.PLAYER_LAYER) {
            SFXType();
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == GameConfig.PLAYER_LAYER) {
            SFXType();
            gameObject.SetActive(false);
        }
    }

    // spawn in battle-manager
    void OnEnable() {
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
        m_Rigidbody2D.velocity = Vector2.down * GameConfig.PICKUP_SPEED;
        // Left or right at even odds.
        int directionX = UnityEngine.Random.Range(0, 2) != 1 ? -1 : 1;
        float speedFactor = 1f;
        if (PlayerController.Instance != null && PlayerController.Instance.IsImmortalMode())
        {
            speedFactor *= 2.5f;
        }
        // The x speed is 1 to 4 (integer range) in the chosen direction and the y speed is 1 to 4,
        // both multiplied by 2.5 in immortal mode. Example: direction -1 with draws 3 and 2 gives
        // (-3, 2), or (-7.5, 5) when immortal.
        m_Rigidbody2D.velocity = new Vector2(directionX * UnityEngine.Random.Range(1, 5) * speedFactor, speedFactor * UnityEngine.Random.Range(1, 5));
    }

    void Update() {
        float distance = Vector3.Distance(transform.position, PlayerController.Instance.transform.position);
        // Nothing happens beyond 2.5 units, so the magnet only pulls coins already near the
        // player.
        if (distance > 2.5f) {
            return;
        }
        if (PlayerController.Instance.IsUseMagnet) {
            if (Type == PickUpType.Coin || Type == PickUpType.Coin10) {
                var posPlayer = PlayerController.Instance.transform.position;
                // Each frame it moves a fraction 10 × deltaTime of the remaining gap, so it slows
                // as it closes in.
                transform.position = Vector3.Lerp(transform.position, posPlayer, Time.deltaTime * m_Speed);
            }
        }
    }
    void SFXType()
    {
        // Gold coins, ordinary coins and repairs get their own sounds, multipliers share two
        // sounds by tier, and any other type plays the generic item sound.
        if (Type == PickUpType.Coin10)
        {
            SoundManager.Instance.PlayOnShoot(SoundType.CoinGold);
        }else if (Type == PickUpType.Coin)
        {
            SoundManager.Instance.PlayOnShoot(SoundType.GetItem);
        }else if (Type == PickUpType.RepairHealth)
        {
            SoundManager.Instance.PlayOnShoot(SoundType.HpRepair);
        }else if (Type == PickUpType.ScoreX2 || Type == PickUpType.ScoreX3)
        {
            SoundManager.Instance.PlayOnShoot(SoundType.Mulfactor1);
        }else if (Type == PickUpType.ScoreX4 || Type == PickUpType.ScoreX5)
        {
            SoundManager.Instance.PlayOnShoot(SoundType.Mulfactor2);
        }
        else
        {
            SoundManager.Instance.PlayOnShoot(SoundType.GetItem);
        }
    }
}
