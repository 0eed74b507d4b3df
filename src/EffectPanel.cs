/*
 * Base behaviour for a panel that fades out on close and then deactivates its parent. OnEnable
 * clears the close flag and caches the Animator. BtnClose plays a sound, switches to the fade-out
 * state and sets the flag. Update then hides the parent once the flag is set and localScale has
 * reached zero.
 */
using UnityEngine;

public class EffectPanel : MonoBehaviour
{
    protected Animator m_Animator;
    protected bool m_IsClose = false;

    protected string m_AnimFadeIn = "FadeIn";
    protected string m_AnimFadeOut = "FadeOut";

    protected void Init()
    {
        m_IsClose = false;
        m_Animator = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        Init();
    }

    protected void HidePanel()
    {
        if (transform.localScale == Vector3.zero && m_IsClose)
        {
            transform.parent.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        HidePanel();
    }

    protected void SwitchAnimation(string animationName)
    {
        if (m_Animator != null)
        {
            // The check skips a restart when layer 0 is already in the requested state.
            if (!m_Animator.GetCurrentAnimatorStateInfo(0).IsName(animationName))
            {
                m_Animator.CrossFade(animationName, 0);
            }
        }
    }

    public void BtnClose(SoundType soundType = SoundType.Click)
    {
        SoundManager.Instance.PlayOnShoot(soundType);
        SwitchAnimation(m_AnimFadeOut);

        m_IsClose = true;
    }

}
