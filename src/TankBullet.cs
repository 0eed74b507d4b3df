/*
 * Pooled turret shot: SetSprite picks its look, and Shoot sets its rotation and a velocity of
 * direction times Speed, which is 9 units per second for a unit direction. Shoot needs the
 * Rigidbody2D cached in OnEnable.
 */
using UnityEngine;

public class TankBullet : MonoBehaviour
{
    public Sprite[] ListSprite;

    private Rigidbody2D m_Rigidbody2D;

    public float Speed = 9;

    public void SetSprite(int index)
    {
        this.GetComponent<SpriteRenderer>().sprite = ListSprite[index];
    }

    private void OnEnable()
    {
        m_Rigidbody2D = this.GetComponent<Rigidbody2D>();
    }

    public void Shoot(Quaternion rotation, Vector2 direction)
    {
        transform.rotation = rotation;
        m_Rigidbody2D.velocity = direction * Speed;
    }
}
