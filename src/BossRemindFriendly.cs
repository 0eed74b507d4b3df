/*
 * Plays the RemindFriendly animation on start unless a boss is visible, then cross-fades to
 * RemindFriendlyOut five seconds later through Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossRemindFriendly : MonoBehaviour {
    public Image imgGirl;
    public Image imgBoss;
    public Text txtMessage;
    public Animator animator;

    public void Start()
    {
        Show();
    }

    public void Show()
    {
        if(EnemyGenerator.Instance.IsBossVisible)
            return;

        animator.CrossFade("RemindFriendly", 0);

        // Invoke finds Hide by its name.
        Invoke("Hide", 5.0f);
    }

    public void Hide()
    {
        animator.CrossFade("RemindFriendlyOut", 0);
    }

}
