/*
 * The skip handler plays a click sound and fires the Skip trigger on the assigned Animator.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

    public Animator Anim;

    public void ButtonSkip()
    {
        Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.Click);
        Anim.SetTrigger("Skip");
    }
}
