using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameHud : MonoBehaviour
{
    public Image PlayerHealth;
    public Text TxtPlayerScore;
    public Text TxtPlayerCoin;
    public GameObject NeedleVelocity;
    public GameObject ObjNotifi;//notification panel
    /// <summary>
    /// Static so the static needle setters can reach it without an instance; it is reassigned by
    /// whichever GameHud ran Start last.
    /// </summary>
    private static Animator m_AnimatorNeedle;

    void Start()
    {
        PlayerHealth.fillAmount = 1;

        m_AnimatorNeedle = NeedleVelocity.GetComponent<Animator>();
    }

    void OnEnable()
    {
        ObjNotifi.SetActive(false);
    }

    void Update()
    {
        UpdateUI();
    }

    /// <summary>
    /// Switches the speed needle back to its normal state.
    /// </summary>
    public static void SetNeedleNormalVelocity()
    {
        if (m_AnimatorNeedle != null)
        {
            // Skipping the crossfade while already in the target state keeps the switch animation
            // from restarting on every call.
            if (!m_AnimatorNeedle.GetCurrentAnimatorStateInfo(0).IsName("VelocityNormal"))
            {
                // A zero-length crossfade jumps straight into the switch state instead of
                // blending.
                m_AnimatorNeedle.CrossFade("VelocitySwitchNormal", 0f);
            }
        }
    }


    /// <summary>
    /// Switches the speed needle to its fast state.
    /// </summary>
    public static void SetNeedleFastVelocity()
    {
        if (m_AnimatorNeedle != null)
        {
            if (!m_AnimatorNeedle.GetCurrentAnimatorStateInfo(0).IsName("VelocityFast"))
            {
                m_AnimatorNeedle.CrossFade("VelocitySwitchFast", 0f);
            }
        }
    }

    /// <summary>
    /// Updates the score and coin texts.
    /// </summary>
    public void UpdateUI()
    {
        long coin = BattleManager.Instance.playerInfo.coin;
        int score = (int)BattleManager.Instance.playerInfo.score;

        if (TxtPlayerCoin)
        {
            TxtPlayerCoin.text = coin.ToString();
        }

        if (TxtPlayerScore)
        {
            TxtPlayerScore.text = score.ToString();
        }
    }

    /// <summary>
    /// Updates the health bar when the player loses health.
    /// </summary>
    public void UpdateHealthUI()
    {
        PlayerHealth.fillAmount = PlayerController.Instance.CurrentPercentHealth;
    }

    /// <summary>
    /// Steps the bar toward the player's health over real time, so it still animates while
    /// Time.timeScale is 0.
    /// </summary>
    IEnumerator ShowHealthToUI()
    {
        float barHealth = PlayerHealth.fillAmount;
        float currentHealth = PlayerController.Instance.CurrentPercentHealth;
        // Example: bar at 0.8 and health at 0.5 gives ratio 0.3, three steps of 0.03 each.
        float ratio = Mathf.Abs(currentHealth - barHealth);
        int direction = barHealth < currentHealth ? 1 : -1;
        // The step count and step size are both derived from ratio, so the loop alone does not
        // land on the target; the assignment after the loop snaps it there.
        for (int i = 0; i < ratio * 10; i++)
        {
            yield return StartCoroutine(WaitForRealSeconds(0.01f));
            PlayerHealth.fillAmount += (ratio / 10) * direction;
        }
        PlayerHealth.fillAmount = PlayerController.Instance.CurrentPercentHealth;
    }

    /// <summary>
    /// Uses realtimeSinceStartup rather than WaitForSeconds so the wait is unaffected by a zero
    /// timescale.
    /// </summary>
    IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }

    void HideObjectNotifi()
    {
        ObjNotifi.SetActive(false);
    }

    /// <summary>
    /// Turns on the distance animation while the player drives above 100 km/h.
    /// </summary>
    public void PlayAnimationDistance()
    {
        // Assumes the score text carries an Animator; without one GetComponent returns null and
        // this throws.
        TxtPlayerScore.gameObject.GetComponent<Animator>().enabled = true;
    }

    /// <summary>
    /// Turns off the distance animation when the player drives below 100 km/h.
    /// </summary>
    public void StopAnimationDistance()
    {
        TxtPlayerScore.gameObject.GetComponent<Animator>().enabled = false;
    }
}
