using UnityEngine;

public class IntroGame : MonoBehaviour
{
    Animator m_Animator;
    /// <summary>
    /// The index into this list is advanced in order and wraps; only the sprite is picked at
    /// random.
    /// </summary>
    string[] ListAnimation = { "IntroBlueCar", "IntroRedCar", "IntroGreenCar", "IntroOrangeCar" };
    public Sprite[] ListSprite;
    SpriteRenderer m_SpriteRender;
    int count;
    void Start()
    {
        Init();
    }

    void Init()
    {
        count = 0;
        m_Animator = GetComponent<Animator>();
        m_SpriteRender = GetComponent<SpriteRenderer>();
        // Repeats every 4 seconds with a 4 second delay first. OnEnable has already scheduled it on
        // this first activation, so that one is cancelled and only one repeat runs.
        CancelInvoke("RandomeAnimation");
        InvokeRepeating("RandomeAnimation", 4, 4);
    }

    void OnEnable()
    {
        SoundManager.Instance.PlayOnShoot(SoundType.IntroGame);
        InvokeRepeating("RandomeAnimation", 4, 4);
    }

    void OnDisable()
    {
        // Cancels every Invoke on this component so re-enabling does not pile up repeats.
        CancelInvoke();
    }

    void RandomeAnimation()
    {
        count++;
        // Wraps the index to 0 after the last animation; the first clip played is at index 1.
        if (count >= ListAnimation.Length)
        {
            count = 0;
        }
        int ran = Random.Range(0, ListSprite.Length);
        m_SpriteRender.sprite = ListSprite[ran];
        SoundManager.Instance.PlayOnShoot(SoundType.IntroGame);
        m_Animator.CrossFade(ListAnimation[count], 0);
    }
}
