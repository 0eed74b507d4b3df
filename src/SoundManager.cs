/*
 * Defines PrefabAttribute, which tags a class with a name and a persistence flag, and a
 * SoundManager singleton that plays clips looked up by SoundType in the Clips array. SoundManager
 * adds four AudioSources to its own object: one for one-shot effects, one for background music,
 * one for a looping effect and one for the looping player shot. It also uses the
 * inspector-assigned Audio_Tank_Moving. Volumes come from BattleManager.Instance at init and again
 * on each play call, so that instance must be reachable whenever sounds start.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Class, Inherited = true)]
public class PrefabAttribute : System.Attribute
{
    public readonly string Name;
    public readonly bool Persistent;

    public PrefabAttribute(string name, bool persistent)
    {
        Name = name;
        Persistent = persistent;
    }

    /// <summary>
    /// The single-argument form leaves Persistent false.
    /// </summary>
    public PrefabAttribute(string name)
    {
        Name = name;
        Persistent = false;
    }
}

[Prefab("SoundManager", true)]
public class SoundManager : Singleton<SoundManager>
{
    public AudioSource Audio_Tank_Moving;
    private AudioSource m_Sfx_Player_Shoot;
    public Sound[] Clips;

    private AudioSource m_SfxSource;
    private AudioSource m_BgMusic;
    private AudioSource m_SfxMusic;

    /// <summary>
    /// This runs from Awake, OnEnable and Start. The null checks stop repeated calls from stacking
    /// extra AudioSources, while the volumes are reapplied each time.
    /// </summary>
    private void Init()
    {
        if (m_SfxSource == null)
        {
            m_SfxSource = gameObject.AddComponent<AudioSource>();
        }
        if (m_BgMusic == null)
        {
            m_BgMusic = gameObject.AddComponent<AudioSource>();
        }
        if (m_SfxMusic == null)
        {
            m_SfxMusic = gameObject.AddComponent<AudioSource>();
        }
        if (m_Sfx_Player_Shoot == null)
        {
            m_Sfx_Player_Shoot = gameObject.AddComponent<AudioSource>();
        }

        m_SfxSource.volume = BattleManager.Instance.GetValueSound();
        m_SfxMusic.volume = BattleManager.Instance.GetValueSound();
        m_BgMusic.volume = BattleManager.Instance.GetValueMusic();

    }

    private void Start()
    {
        Init();
    }

    private void Awake()
    {
        Init();
    }

    private void OnEnable()
    {
        Init();
    }

    /// <summary>
    /// Returns the clip of the first matching entry, or null, which PlayOnShoot, PlayMusic and
    /// PlaySoundLoop treat as nothing to play.
    /// </summary>
    private AudioClip GetSoundByType(SoundType type)
    {
        foreach (var s in Clips)
        {
            if (s.type == type)
            {
                return s.clip;
            }
        }
        return null;
    }

    public void PauseSound()
    {
        m_SfxSource.Pause();
    }

    public void StopSound()
    {
        m_SfxSource.Stop();
    }

    public void ResumeSound()
    {
        m_SfxSource.UnPause();
    }

    /// <summary>
    /// Every one-shot goes through m_SfxSource, so PauseSound and StopSound affect all effects
    /// started here. The volume is refreshed from the settings before each shot.
    /// </summary>
    public void PlayOnShoot(SoundType type)
    {
        var clip = GetSoundByType(type);
        if (clip != null)
        {
            SetSoundVolume(BattleManager.Instance.GetValueSound());
            if (m_SfxSource != null)
            {
                m_SfxSource.PlayOneShot(clip);
            }
        }
    }

    /// <summary>
    /// Clamps into 0 to 1 before applying it to the one-shot source; for example, 1.3 becomes 1.0
    /// and -0.2 becomes 0.0.
    /// </summary>
    public void SetSoundVolume(float value)
    {
        value = value < 0.0f ? 0.0f : value;
        value = value > 1.0f ? 1.0f : value;

        if (m_SfxSource != null)
        {
            m_SfxSource.volume = value;
        }
    }

    public void PauseMusic()
    {
        m_BgMusic.Pause();
    }

    public void ResumeMusic()
    {
        m_BgMusic.UnPause();
    }

    public void StopMusic()
    {
        m_BgMusic.Stop();
    }

    /// <summary>
    /// Replaces whatever clip m_BgMusic was playing, while a SoundType with no clip leaves the
    /// current music running.
    /// </summary>
    public void PlayMusic(SoundType type, bool loop = true)
    {
        AudioClip clip = GetSoundByType(type);
        if (clip == null)
        {
            return;
        }

        if (m_BgMusic != null)
        {
            m_BgMusic.loop = loop;
            m_BgMusic.clip = clip;
            SetMusicVolume(BattleManager.Instance.GetValueMusic());
            m_BgMusic.Play();
        }
    }

    public void PlaySoundLoop(SoundType type)
    {
        var clip = GetSoundByType(type);
        if (clip == null || m_SfxMusic == null)
        {
            return;
        }

        m_SfxMusic.loop = true;
        m_SfxMusic.clip = clip;
        m_SfxMusic.volume = BattleManager.Instance.GetValueSound();
        m_SfxMusic.Play();
    }

    /// <summary>
    /// Plays at two thirds of the sound setting, so a setting of 0.9 gives a volume of 0.6.
    /// </summary>
    public void Player_Shoot()
    {
        var clip = GetSoundByType(SoundType.PlayerShoot);
        m_Sfx_Player_Shoot.loop = true;
        m_Sfx_Player_Shoot.clip = clip;
        m_Sfx_Player_Shoot.volume = BattleManager.Instance.GetValueSound() / 1.5f;
        m_Sfx_Player_Shoot.Play();
    }

    public void Stop_Player_Shoot()
    {
        if (m_Sfx_Player_Shoot == null)
        {
            return;
        }

        m_Sfx_Player_Shoot.Stop();
    }


    public void StopSoundLoop()
    {
        if (m_SfxMusic == null)
        {
            return;
        }

        m_SfxMusic.Stop();
    }

    public void PauseSoundLoop()
    {
        if (m_SfxMusic == null)
        {
            return;
        }

        m_SfxMusic.Pause();
    }

    public void ResumeSoundLoop()
    {
        if (m_SfxMusic == null)
        {
            return;
        }

        m_SfxMusic.UnPause();
    }

    public void TankMovingStop()
    {
        Audio_Tank_Moving.Stop();
    }

    public void SetMusicVolume(float value)
    {
        value = value < 0.0f ? 0.0f : value;
        value = value > 1.0f ? 1.0f : value;
        m_BgMusic.volume = value;
    }

    /// <summary>
    /// Stops the player shot, the music, the looping effect and the tank source; one-shots on
    /// m_SfxSource are not stopped here.
    /// </summary>
    public void StopAll()
    {
        Stop_Player_Shoot();
        StopMusic();
        StopSoundLoop();
        TankMovingStop();
    }

}
