/*
 * Runs the pause menu's audio controls and its resume, restart and home buttons. OnEnable loads
 * the sliders from BattleManager's stored volumes. Each slider or toggle change goes to
 * SoundManager and is saved through BattleManager with the flag true. A toggle sets its volume to
 * full (1) or silent (0), while a slider can set any level. The touch-down flags stop the toggle
 * handlers from overwriting a slider mid-drag.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePause : MonoBehaviour
{
	private static GamePause instance;
    public static GamePause Instance
    {
        get
        {
            return instance;
        }
    }

    public Slider SliderSound, SliderMusic;
    public Toggle ToggleSound, ToggleMusic;
    public GameObject SoundBg, SoundCheck;
    public GameObject MusicBg, MusicCheck;

    /// <summary>
    /// While these flags are true, TurnOnOffMusic and TurnOnOffSound return at once. When
    /// UpdateToggle changes isOn and the toggle raises its change event, this keeps the handler
    /// from snapping the slider to 0 or 1.
    /// </summary>
    private bool mMusicTouchDown = false;
    private bool mSoundTouchDown = false;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // Cleared on every opening, so a touch-up that was missed while the menu was closed can't
        // leave the toggles blocked.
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
        if (ToggleMusic != null)
        {
            // isOn follows the slider, but the checkmark sprite follows the stored value from
            // BattleManager.
            ToggleMusic.isOn = SliderMusic.value > 0;
            float valueMusicIn = BattleManager.Instance.GetValueMusic();
            CheckSpriteToggleMusic(valueMusicIn);
        }
    }

    void UpdateToggleSound()
    {
        if (ToggleSound != null)
        {
            ToggleSound.isOn = SliderSound.value > 0;
            float valueSoundIn = BattleManager.Instance.GetValueSound();
            CheckSpriteToggleSound(valueSoundIn);
        }
    }

    /// <summary>
    /// Handles the player's click on the Resume button.
    /// </summary>
    public void BtnResume()
    {
        // Clears the pause flag and resumes the music and looping sounds that
        // InGameManager.ShowGamePause paused.
        BattleManager.Instance.IsPause = false;
        SoundManager.Instance.ResumeMusic();
        SoundManager.Instance.ResumeSoundLoop();
    }

    /// <summary>
    /// Resets the game to play again.
    /// </summary>
    public void BtnRestart()
    {
        // Restores the time scale that ShowGamePause set to 0. It then resets pooled objects,
        // restarts the music, and reinitialises the enemy generator, the battle state and the
        // player.
        Time.timeScale = 1f;
        PoolManager.Instance.ResetAll();
        PlayMusicBackground();
        EnemyGenerator.Instance.ResetGame();
        BattleManager.Instance.Init();
        PlayerController.Instance.Init();
        
    }

    public void BtnGoHome()
    {
        // Clears battle state before Loading starts loading the "MainMenu" scene.
        BattleManager.Instance.ResetAll();
        Loading.Instance.ShowLoading("MainMenu");
        
    }

    public void SetVolumeSound()
    {
        if (SliderSound != null)
        {
            SoundManager.Instance.SetSoundVolume(SliderSound.value);
            BattleManager.Instance.SetValueSound(SliderSound.value, true);
        }
        UpdateToggleSound();
    }

    public void SetVolumeMusic()
    {
        if (SliderMusic != null)
        {
            SoundManager.Instance.SetMusicVolume(SliderMusic.value);
            BattleManager.Instance.SetValueMusic(SliderMusic.value, true);
        }
        UpdateToggleMusic();
    }

    public void TurnOnOffMusic()
    {
        if (mMusicTouchDown)
            return;
        if (ToggleMusic != null && SliderMusic != null)
        {
            // Any on toggle means full volume 1 and off means 0. A slider previously at 0.4 jumps
            // to 1 when toggled on.
            float value = ToggleMusic.isOn ? 1f : 0f;
            SliderMusic.value = value;
            SoundManager.Instance.SetMusicVolume(SliderMusic.value);
            BattleManager.Instance.SetValueMusic(SliderMusic.value, true);
            CheckSpriteToggleMusic(SliderMusic.value);
        }
    }
    public void TurnOnOffSound()
    {
        if (mSoundTouchDown)
            return;
        if (ToggleSound != null && SliderSound != null)
        {
            float value = ToggleSound.isOn ? 1f : 0f;
            SliderSound.value = value;
            SoundManager.Instance.SetSoundVolume(SliderSound.value);
            BattleManager.Instance.SetValueSound(SliderSound.value, true);
            CheckSpriteToggleSound(SliderSound.value);
        }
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

    void CheckSpriteToggleSound(float valueSoundIn)
    {
        // Only an exact 0 shows the muted background; any value above 0, however small, shows the
        // check.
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
    void CheckSpriteToggleMusic(float valueMusicIn)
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

    public void PlayMusicBackground()
    {
        // The integer Range excludes its upper bound, so ranNum is 0 or 1 and each track has an
        // even chance.
        int ranNum = Random.Range(0,2);
        if(ranNum == 0)
        {
            SoundManager.Instance.PlayMusic(SoundType.InGame, true);
        }
        else
        {
            SoundManager.Instance.PlayMusic(SoundType.BgMusic, true);
        }
        
    }
}
