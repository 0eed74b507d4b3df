/*
 * Runs the sound and music settings panel, copying BattleManager's stored volumes into the
 * sliders, toggles and on/off sprites each time it is enabled. Slider handlers pass the value to
 * SoundManager and BattleManager and then refresh the toggle. Toggle handlers snap the slider to 0
 * or 1 and reuse the slider handler, and touch-down flags make them return early while a press is
 * held.
 */
using UnityEngine;
using UnityEngine.UI;
public class Setting : MonoBehaviour {

    public Slider SliderSound;
    public Slider SliderMusic;
    public Toggle ToggleSound;
    public Toggle ToggleMusic;

    public GameObject SoundBg;
    public GameObject SoundCheck;
    public GameObject MusicBg;
    public GameObject MusicCheck;

    /// <summary>
    /// Set between touch down and touch up, and cleared again in OnEnable so that a release missed
    /// while the panel was hidden can't leave the toggles blocked.
    /// </summary>
    private bool mMusicTouchDown;
    private bool mSoundTouchDown;

    public static Setting Instance;

    public static Setting GetInstance
    {
        get { return Instance; }
    }

     void Awake()
    {
        Instance = this;
    }

     void OnEnable()
     {
         mMusicTouchDown = false;
         mSoundTouchDown = false;

         if (SliderSound != null)
         {
             SliderSound.value = BattleManager.Instance.GetValueSound();
         }
         if (SliderMusic != null)
         {
             SliderMusic.value = BattleManager.Instance.GetValueMusic();
         }
         UpdateToggleMusic();
         UpdateToggleSound();
     }

    void UpdateToggleMusic()
    {
        float valueMusic = BattleManager.Instance.GetValueMusic();
        // Any volume above 0 counts as on.
        ToggleMusic.isOn = valueMusic > 0;
        CheckSpriteToggleMusic(valueMusic);
    }

    void UpdateToggleSound()
    {
        float valueSound = BattleManager.Instance.GetValueSound();
        ToggleSound.isOn = valueSound > 0;
        CheckSpriteToggleSound(valueSound);
    }

    public void BtnClose()
    {
        Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.Click);

        this.gameObject.GetComponent<Animator>().Play("Close");
    }

    public void SetVolumeSound()
    {
        Singleton<SoundManager>.Instance.SetSoundVolume(SliderSound.value);
        BattleManager.Instance.SetValueSound(SliderSound.value, true);
        UpdateToggleSound();
    }
    public void SetVolumeMusic()
    {
        Singleton<SoundManager>.Instance.SetMusicVolume(SliderMusic.value);
        BattleManager.Instance.SetValueMusic(SliderMusic.value, true);
        UpdateToggleMusic();
    }
    public void TurnOnOffMusic()
    {
        if (mMusicTouchDown) return;
        Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.Click);
        // Off gives 0 and on gives 1. The slider is set first because SetVolumeMusic reads
        // SliderMusic.value.
        float volume = ToggleMusic.isOn ? 1 : 0;     
        SliderMusic.value = volume;
        SetVolumeMusic();
        CheckSpriteToggleMusic(volume);
    }
    public void TurnOnOffSound()
    {
        if (mSoundTouchDown) return;
        Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.Click);
        float volume = ToggleSound.isOn ? 1 : 0;
        SliderSound.value = volume;
        SetVolumeSound();
        CheckSpriteToggleSound(volume);
    }
    public void MusicTouchUp()
    {
        mMusicTouchDown = false;
    }
    public void SoundTouchUp()
    {
        mSoundTouchDown = false;
    }
    public void MusicTouchDown()
    {
        mMusicTouchDown = true;
    }
    public void SoundTouchDown()
    {
        mSoundTouchDown = true;
    }
    private void CheckSpriteToggleSound(float valueSoundIn)
    {
        // For example, 0.3 shows SoundCheck; only exactly 0 shows SoundBg.
        if (valueSoundIn == 0)
        {
            SoundBg.SetActive(true);
            SoundCheck.SetActive(false);
        }
        else
        {
            SoundBg.SetActive(false);
            SoundCheck.SetActive(true);
        }
    }
    private void CheckSpriteToggleMusic(float valueMusicIn)
    {
        if (valueMusicIn == 0)
        {
            MusicBg.SetActive(true);
            MusicCheck.SetActive(false);
        }
        else
        {
            MusicBg.SetActive(false);
            MusicCheck.SetActive(true);
        }
    }
}
