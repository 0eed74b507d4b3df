using UnityEngine;

public class RotateObject : MonoBehaviour
{
    public float Speed;

    private void Update()
    {
        // This spins about local Z at Speed degrees per second, independent of frame rate. A
        // negative Speed reverses the direction.
        transform.Rotate(Vector3.forward * Speed * Time.deltaTime);
    }
}
