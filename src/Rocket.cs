/*
 * Rocket that flies along its local right axis at Speed. SetTarget starts a half-second homing
 * phase in which it re-aims at the player each frame and drifts toward them. After that it flies
 * straight on along the heading it ended with.
 */
using UnityEngine;

public class Rocket : MonoBehaviour
{
    public Vector3 Target;
    public float Speed;

    private Vector3 m_Distance;
    private Quaternion m_Direction;

    private bool m_IsCatch;
    private float m_TimeCatch = 0.5f;

    private void Update()
    {
        if (m_IsCatch)
        {
            Target = PlayerController.Instance.GetPosition();
            Steering();
            m_TimeCatch -= Time.deltaTime;
            if(m_TimeCatch <= 0)
            {
                m_IsCatch = false;
            }
        }
        else
        {
            transform.Translate(Vector3.right * Speed * Time.deltaTime);
        }
    }

    private void Steering()
    {
        m_Distance = Target - transform.position;
        m_Direction = Quaternion.LookRotation(m_Distance, Vector3.forward);

        m_Direction.x = 0f;
        m_Direction.y = 0f;
        m_Direction.eulerAngles += new Vector3(0,0,-90);

        // Fixed factors are applied each frame: 40% of the way to the aimed rotation and 1% of the
        // distance to the target, e.g. 0.1 units when 10 units away.
        transform.rotation = Quaternion.Slerp(transform.rotation, m_Direction, 0.4f);
        transform.position = Vector3.Lerp(transform.position, Target, 0.01f);
    }

    public void SetTarget()
    {
        m_IsCatch = true;
        // Resetting the timer means a repeated SetTarget call restarts a full homing phase.
        m_TimeCatch = 0.5f;
        Target = PlayerController.Instance.GetPosition();
        Steering();
    }
}
