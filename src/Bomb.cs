using System.Collections;
using UnityEngine;

public class Bomb : MonoBehaviour
{
    public GameObject container;
    public int damage = 100;

    public void OnGround()
    {
        // Waits a tenth of a second before exploding, using a coroutine so the caller returns at
        // once.
        StartCoroutine(Explosion(0.1f));
    }

    IEnumerator Explosion(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Hides the container, then plays the explosion sound and takes a big-explosion effect
        // from the pool at the bomb's position.
        container.SetActive(false);
        Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.Bomb_explosion);
        Singleton<PoolManager>.Instance.GetFreeObject(PoolType.BigExplosion.ToString(), transform.position, true);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerController.Instance.DamageHurt(damage);
        }
    }
}
