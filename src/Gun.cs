/*
 * A turret that turns toward the player every frame and, while enabled, fires three-shot bursts of
 * pooled enemy bullets every 3 s along its current facing.
 */
using System.Collections;
using UnityEngine;

public class Gun : MonoBehaviour
{
    public Transform Pos_Init_Bullet;
    private GameObject Player;
    
    /// <summary>
    /// The first burst comes after a random 1 to 3 s, giving each turret its own offset; OnDisable
    /// cancels the repeat, so re-enabling from the pool doesn't stack a second one.
    /// </summary>
    private void OnEnable()
    {
        InvokeRepeating("StartInitBullets", Random.Range(1f, 3f), 3);
    }

    private void OnDisable()
    {
        CancelInvoke();
    }

    void Start()
    {
    }

    void Update()
    {
        RotateTargetPlayer();
    }
    
    void RotateTargetPlayer()
    {
        GameObject player = PlayerController.Instance.gameObject;
        Vector3 direction = player.transform.position - transform.position;
        // Looks along the direction with -forward as up; zeroing x and y leaves only the z part,
        // which is a turn within the 2D plane.
        Quaternion rotation = Quaternion.LookRotation(direction, -Vector3.forward);
        rotation.x = 0;
        rotation.y = 0;
        // Slerping by 3 × deltaTime each frame eases the turn instead of snapping.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 3 * Time.deltaTime);
    }
    
    private void StartInitBullets()
    {
        StartCoroutine(InitBullet());
    }

    private IEnumerator InitBullet()
    {
        for (int i = 0; i < 3; i++)
        {
            Bullet();
            // Shots are 0.1 to 0.2 s apart.
            yield return new WaitForSeconds(Random.Range(0.1f, 0.2f));
        }
    }
    
    void Bullet()
    {
        PlaySoundEffectShot();
        GameObject newObj = PoolManager.Instance.GetFreeObject("BulletEnemy", Pos_Init_Bullet.position, true);
        newObj.GetComponent<BulletEnemy>().Speed = 9;
        // Each bullet takes the gun's rotation at the moment it fires.
        newObj.transform.rotation = transform.rotation;
    }

    void PlaySoundEffectShot()
    {
        switch (Random.Range(0, 3))
        {
            case 0:
                SoundManager.Instance.PlayOnShoot(SoundType.Machinegun1);
                break;
            case 1:
                SoundManager.Instance.PlayOnShoot(SoundType.Machinegun2);
                break;
            case 2:
                SoundManager.Instance.PlayOnShoot(SoundType.Machinegun3);
                break;
        }
    }
}
