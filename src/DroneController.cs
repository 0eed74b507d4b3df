/*
 * Drone that follows the player's left anchor at 10 units per second but stops at a left limit
 * taken from the player's screen limit. It stays pinned there until the player's x rises above
 * -1.07.
 */
using UnityEngine;

public class DroneController : MonoBehaviour
{
    public GameObject Player_Pos_Left;
    public GameObject Player;

    private Vector2 m_Position_Limit_Left;
    private Vector2 m_Position_Limit_Right;

    bool m_IsAtLimit;
	// Use this for initialization
	void Start ()
    {
        m_IsAtLimit = false;
        float limitLeft = PlayerController.Instance.GetLimitLeft();
        // The limit is converted from screen to world space and moved 0.72 units right, so the
        // drone holds just inside the player's left limit.
        m_Position_Limit_Left = Camera.main.ScreenToWorldPoint(new Vector2(limitLeft, 0f));
        m_Position_Limit_Left.x += 0.72f;
    }
	
	// Update is called once per frame
	void Update ()
    {
        Move();
    }

    private void Move()
    {
        if (transform.position == Player_Pos_Left.transform.position)
            return;

        if (!m_IsAtLimit)
        {
            Vector3 pos = transform.position;
            if(pos.x <= m_Position_Limit_Left.x)
            {
                transform.position = new Vector3(m_Position_Limit_Left.x, transform.position.y, 0);
                m_IsAtLimit = true;
                return;
            }
        }
        else
        {
            // While pinned, the drone resumes following only once the player is right of x =
            // -1.07.
            if(Player.transform.position.x > -1.07f)
            {
                m_IsAtLimit = false;
            }
        }

        if (m_IsAtLimit)
            return;

        transform.position = Vector3.MoveTowards(transform.position, Player_Pos_Left.transform.position, 10 * Time.deltaTime);
    }
}
