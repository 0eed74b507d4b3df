using UnityEngine;

/// <summary>
/// Chopper bullet. Gun gives it the gun's rotation and a speed, and it flies along that rotation.
/// </summary>
public class BulletEnemy : MonoBehaviour
{
    public float Speed;

    void Update()
    {
        transform.Translate(Vector3.up * Speed * Time.deltaTime);
    }
}
