/*
 * Scrolls a gate down at 10 units per second times BackgroundSpeedPlus, resetting its road-colour
 * sprite and 2.5 s lifetime on each enable.
 */
using UnityEngine;

public class Gate_Controller : MonoBehaviour
{
    public SpriteRenderer Gate_Spr;

    private float m_Speed;

    private void OnEnable()
    {
        Gate_Spr.sprite = BattleManager.Instance.resources.GetGateByType(BattleManager.Instance.CurrentRoadColor);
        m_Speed = 10f;
        GetComponent<TimeToLive>().timeToLive = (2.0f + 0.5f);
    }

    void Update()
    {
        var currentSpeed = m_Speed * BattleManager.Instance.BackgroundSpeedPlus;
        transform.Translate(Vector3.down * currentSpeed * Time.deltaTime);
    }
}
