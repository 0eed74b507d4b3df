/*
 * Player bullet that, each time it is enabled, picks a sprite from the current weapon level,
 * rotates to its firing direction and gets a constant velocity. Hitting an Enemy- or
 * Chopper-tagged trigger stops it and deactivates it. Direction is read only in OnEnable, so it
 * must be set before the object is activated.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private Rigidbody2D m_Rigidbody2D;

    public DirectionBullet Direction;
    /// <summary>
    /// Indexed by weapon level minus one, so level 1 uses element 0 and the array needs as many
    /// sprites as the highest level.
    /// </summary>
    public Sprite[] List_Sprite_Bullet ;
    public SpriteRenderer SpriteRender;

    private void SetVelocityDirection()
    {
        switch(Direction)
        {
            case DirectionBullet.Up:
                m_Rigidbody2D.velocity = Vector2.up * GameConfig.BULLET_SPEED;
                break;
            // The vector (-0.5, 1) is not normalised, so side bullets travel at about 1.12 times
            // BULLET_SPEED.
            case DirectionBullet.Left30:
                m_Rigidbody2D.velocity = new Vector2(-0.5f,1f) * GameConfig.BULLET_SPEED;
                break;
            case DirectionBullet.Right30:
                m_Rigidbody2D.velocity = new Vector2(0.5f, 1f) * GameConfig.BULLET_SPEED;
                break;
        }
    }

    private void Reset()
    {
        m_Rigidbody2D.velocity = Vector2.zero;
        transform.rotation = Quaternion.identity;
    }

    private void SetRotateDirection()
    {
        // The rotation is cleared first because Rotate adds to the current rotation, and a reused
        // bullet would otherwise stack its 30° turns.
        transform.rotation = Quaternion.identity;
        switch(Direction)
        {
            case DirectionBullet.Up:
                ChangeSpriteBulletMain();
                transform.Rotate(0f,0f,0f);
                break;
            case DirectionBullet.Left30:
                ChangeSpriteSideWeapon();
                transform.Rotate(0f, 0f, 30f);
                break;
            case DirectionBullet.Right30:
                ChangeSpriteSideWeapon();
                transform.Rotate(0f, 0f, -30f);
                break;
        }
    }


    private void OnEnable()
    {
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
        SetRotateDirection();
        SetVelocityDirection();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Enemy" || other.tag == "Chopper")
        {
            Reset();
            gameObject.SetActive(false);
        }
    }

    private void Start()
    {
    }

    public void ChangeSpriteBulletMain()
    {
        int lvl = BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Main];
        SpriteRender.sprite = List_Sprite_Bullet[lvl - 1];
    }

    public void ChangeSpriteSideWeapon()
    {
        int lvl = BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Side];
        SpriteRender.sprite = List_Sprite_Bullet[lvl - 1];
    }
}
