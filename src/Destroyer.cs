/*
 * Trigger zone that removes objects leaving play: Enemy-tagged ones go back through
 * EnemyGenerator.DestroyEnemy, and Obstacle-tagged ones are only deactivated.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("Obstacle"))
        {
            if(other.gameObject.CompareTag("Enemy"))
            {
                EnemyGenerator.Instance.DestroyEnemy(other.gameObject);
            }
            else
            {
                other.gameObject.SetActive(false);
            }
        }
    }
}
