/*
 * Drives the player's car in a Unity scene: drag input moves it, it auto-fires pooled bullets, and
 * it tracks health, score, pick-ups and timed boosts. Start hooks pointer-down and pointer-up
 * entries onto the HUD panel's EventTrigger, and these only set flags and offsets. FixedUpdate
 * then reads those flags to move and shoot. Update counts down the magnet and score-factor timers,
 * adds score while IsPlay is set, and calls Die once health reaches zero. Die hides the car and
 * shows the save-me and game-over panels; Save_Me or ReplayGame bring it back. Health, score and
 * coins live on BattleManager and Profile singletons that this class reads and writes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using GoogleMobileAds.Api;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Detectors;


/// <summary>
/// Init needs the BattleManager, Profile, PoolManager and InGameManager singletons to be ready by
/// Start, because it reads weapon levels, durations and the HUD panel from them.
/// </summary>
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other objects can reach the controller from their own Start; if more than
    /// one instance exists, the last to wake wins.
    /// </summary>
    public static PlayerController Instance
    {
        get
        {
            return m_Instance;
        }
    }
    /// <summary>
    /// Backing field for Instance, assigned only in Awake.
    /// </summary>
    private static PlayerController m_Instance;
    
    /// <summary>
    /// Hit overlay, shown for 0.1 s by DamageHurt and hidden again by HidePlayerHurt, HidePlayer
    /// and Init.
    /// </summary>
    public GameObject PlayerHurt;

    private float m_LimitLeft;
    private float m_LimitRight;

    private Transform m_Transform;

    private Camera m_Camera;

    public bool IsUseMagnet
    {
        get;
        private set;
    }

    /// <summary>
    /// Score-rate multiplier used by UpdateScore: 1 normally, 2 while the boost from
    /// StartImmortalMode runs.
    /// </summary>
    private float m_Immortal = 1f;

    private string m_NameMainBullet;
    private string m_NameSideBullet;

    private float m_OffsetY;
    private float m_LimitTop;
    private float m_LimitBottom;

    /// <summary>
    /// Default vertical drift speed in world units per second for PlayerMoveUp and PlayerMoveDown.
    /// </summary>
    const float m_SpeedMoveEffect = 0.5f;

    /// <summary>
    /// While set and the pointer is down, PlayerMovement pushes the car down at speed 5 instead of
    /// up; PlayerMoveDown clears it once the car reaches m_LimitBottom.
    /// </summary>
    public bool isCollisionEnemy;

    public float TIME_IMMORTAL = 5f;
    public float TIME_MAGNET = 5f;

    /// <summary>
    /// Seconds of magnet left; meaningful only while IsUseMagnet is true.
    /// </summary>
    float m_CurrentTimeUseMagnet;

    /// <summary>
    /// Health restored by a RepairHealth pick-up, read from Profile.HpDuration in Init.
    /// </summary>
    float m_Hp_Plus;

    bool m_IsPointerDown;

    /// <summary>
    /// Signed x offset of the finger from the car (finger.x minus car.x), taken by CalcDistance, so
    /// dragging moves the car relative to where the touch started and it does not jump under the
    /// finger.
    /// </summary>
    float m_Distance;

    /// <summary>
    /// Countdown to the next shot; OnPointerDown zeroes it so the first shot fires on the next
    /// physics step.
    /// </summary>
    float m_CurrentTime;

    /// <summary>
    /// Half the collider's world size: x sets the side-gun muzzles and the left move limit, y sets
    /// the main-gun muzzle.
    /// </summary>
    Vector2 m_HalfSizePlayer;

    BoxCollider2D m_Collider;

    float m_CurrentPercentHealth;
    public float CurrentPercentHealth
    {
        get
        {
            return m_CurrentPercentHealth;
        }
    }
    /// <summary>
    /// Health is a float out of m_Health; Update calls Die whenever it is at or below 0.
    /// </summary>
    public float m_CurrentHealth;
    public float m_Health;
    bool m_IsDie;

    /// <summary>
    /// Seconds left on the score-factor pick-up; when it runs out, ProcessScoreFactorPickUp sets
    /// MulFactor back to 1.
    /// </summary>
    float m_CurrentTimeUseScoreFactorPickUp;
    [HideInInspector]
    public int MulFactor = 1;

    /// <summary>
    /// True only between StartImmortalMode and StopImmortalMode; DamageHurt and the sweep in
    /// CheckCrazyAction ignore hits while it is set.
    /// </summary>
    bool m_IsImmortal;
    bool m_IsDoubleShoot;

    float m_Height;

    public Animator AnimTextCoin;

    public GameHud GameHud_Script;

    /// <summary>
    /// Score builds up only while this is true; PlayGame and ReplayGame set it, while Reset and
    /// Init clear it.
    /// </summary>
    [HideInInspector] public bool IsPlay;

    public Sprite SprMulfactorX2;
    public Sprite SprMulfactorX3;
    public Sprite SprMulfactorX4;
    public Sprite SprMulfactorX5;

    /// <summary>
    /// Position saved by HidePlayer before the car is moved away, and put back by Save_Me.
    /// </summary>
    [HideInInspector]
    public Vector3 PosPlayerTemp;

    public GameObject MainWeaponLevel;
    public GameObject SideWeaponLevel;
    public GameObject ArmorLevel;

    public SpriteRenderer carBody;

    /// <summary>
    /// Publishes the singleton before any Start runs.
    /// </summary>
    private void Awake()
    {
        m_Instance = this;
    }

    /// <summary>
    /// Both anti-cheat detectors report through the same callback, which only raises a flag that
    /// Update acts on.
    /// </summary>
    private void Start()
    {
        ObscuredCheatingDetector.StartDetection(OnCheaterDetected);
        SpeedHackDetector.StartDetection(OnCheaterDetected);
        // Pointer hooks go on before Init, and Init needs InGameManager for nothing but the HUD
        // refresh at its end.
        InitCallBackPointer();
        Init();
    }

    /// <summary>
    /// Takes off only the two entries this instance added, leaving any other triggers on the HUD
    /// panel.
    /// </summary>
    private void OnDestroy()
    {
        DestroyCallBackPointer();
    }

    private int m_CurrentDistance;


    public bool m_HackingCheat;
    /// <summary>
    /// Called by the detectors; Update shows the notice, pauses the game and schedules QuitGame
    /// each frame the flag is set.
    /// </summary>
    private void OnCheaterDetected()
    {
        m_HackingCheat = true;
    }

    /// <summary>
    /// Shows at most one badge child per group (main, side, armor), picked from the stored upgrade
    /// level.
    /// </summary>
    private void DisplayUpgradeGraphic()
    {
        for (int i = 0; i < 4; i++)
        {
            MainWeaponLevel.transform.GetChild(i).gameObject.SetActive(false);
            SideWeaponLevel.transform.GetChild(i).gameObject.SetActive(false);
            ArmorLevel.transform.GetChild(i).gameObject.SetActive(false);
        }

        // Worked mapping: stored level 5 gives 4, which picks child 4/2-1 = 1; stored level 3
        // gives 2 and picks child 0; stored level 2 or lower shows no badge. Stored levels 3 to 9
        // cover children 0 to 3.
        var mainWeaponLevel = BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Main] - 1;
        var sideWeaponLevel = BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Side] - 1;
        var armorLevel = BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Armor] - 1;
        // Integer division pairs levels, so stored levels 3 and 4 both light child 0.
        if (mainWeaponLevel > 1)
        {
            MainWeaponLevel.transform.GetChild(mainWeaponLevel / 2 - 1).gameObject.SetActive(true);
        }
        if (sideWeaponLevel > 1)
        {
            SideWeaponLevel.transform.GetChild(sideWeaponLevel / 2 - 1).gameObject.SetActive(true);
        }
        if (armorLevel > 1)
        {
            ArmorLevel.transform.GetChild(armorLevel / 2 - 1).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Must run before CorrectPosition, because it caches m_Transform and m_Camera, which later
    /// code uses.
    /// </summary>
    private void InitLimitMove()
    {
        m_Transform = transform;
        m_Camera = Camera.main;

        m_HalfSizePlayer = GetComponent<BoxCollider2D>().bounds.size * 0.5f;
        float borderPadding = 0.15f;
        float halfPlayerSize = m_HalfSizePlayer.x;
        // Screen point (0,0) is the bottom-left corner, so only its x, the screen's left edge in
        // world units, is used.
        Vector2 topPoint = m_Camera.ScreenToWorldPoint(Vector2.zero);
        m_LimitLeft = topPoint.x + halfPlayerSize + borderPadding;
        // The right limit mirrors the left one about x = 0. For example, left edge -2.8 and half
        // width 0.4 give limits -2.25 and 2.25.
        m_LimitRight = -m_LimitLeft;
    }

    public float GetLimitLeft()
    {
        return m_LimitLeft;
    }

    public float GetLimitRight()
    {
        return m_LimitRight;
    }

    private void InitBulletLevel()
    {
        m_NameMainBullet = "BulletMain";
        m_NameSideBullet = "BulletSideWeapon";
    }

    /// <summary>
    /// Tops each pool up to 5 bullets, and only for weapons whose level is above 0. For example, 2
    /// already pooled means 3 are spawned.
    /// </summary>
    private void InitPoolBullet()
    {
        const int Count = 5;
        var countMainWeapon = BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Main];
        var countSideWeapon = BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Side];
        if (countMainWeapon > 0)
        {
            int current = PoolManager.Instance.GetCount(m_NameMainBullet);
            int count = Count - current;
            PoolManager.Instance.Spawn(m_NameMainBullet, count);
        }
        if (countSideWeapon > 0)
        {

            int current = PoolManager.Instance.GetCount(m_NameSideBullet);
            int count = Count - current;
            PoolManager.Instance.Spawn(m_NameSideBullet, count);
        }
    }


    /// <summary>
    /// Called from Start; sets up movement limits, health, boost durations, position, music and the
    /// HUD for a fresh run.
    /// </summary>
    public void Init()
    {
        // A restart begins like a first run, at distance 0 with no step taken.
        Reset();
        InitBulletLevel();
        InitPoolBullet();
        // Must stay ahead of CorrectPosition, which writes through m_Transform.
        InitLimitMove();

        m_CurrentPercentHealth = 1f;
        // A full interval must pass before the first automatic shot, unless OnPointerDown zeroes
        // it.
        m_CurrentTime = GameConfig.BULLET_TIME_TO_SHOOT;

        Input.multiTouchEnabled = false;

        IsPlay = false;

        m_Collider = GetComponent<BoxCollider2D>();

        m_Height = m_Collider.bounds.size.y;

        // The armor upgrade's Damage value is used as the maximum health.
        m_Health = BattleManager.Instance.playerInfo.upgradeWeaponsInfo[WeaponEnum.Armor].Damage;
        m_CurrentHealth = m_Health;
        m_IsDie = false;

        // The timer starts full, so MulFactor stays as Reset left it (1) until the timer runs out.
        m_CurrentTimeUseScoreFactorPickUp = Profile.Instance.MulfactorDuration;

        m_IsImmortal = false;

        // These public timings are replaced by the saved profile values, so the Inspector values
        // only count until Init runs.
        TIME_IMMORTAL = Profile.Instance.BoostDuration;
        TIME_MAGNET = Profile.Instance.MagnetDuration;
        m_Hp_Plus = Profile.Instance.HpDuration;

        m_IsDoubleShoot = false;
        CorrectPosition();
        PlayBackgroundMusic();
        
        PlayerHurt.SetActive(false);

        DisplayUpgradeGraphic();

        // Refresh the car colour.
        if(BattleManager.Instance.CurrentCarColor != CarColorEnum.None)
		{
            carBody.sprite = BattleManager.Instance.resources.GetCarUIByType(BattleManager.Instance.CurrentCarColor);
        }

        // Hide banner ads.
        Plugin.AdmobController.instance.hideBanner();

        GameHud_Script.UpdateHealthUI();
    }

    /// <summary>
    /// Needs m_Collider, so Init assigns it before CorrectPosition calls this.
    /// </summary>
    private void InitOffset()
    {
        float height = Camera.main.orthographicSize;
        float offsetYPadding = 0.06f * height;
        // Worked example: orthographic size 5 gives padding 0.3. With a collider 1 unit high,
        // m_OffsetY = -5 + 0.5 + 0.3 = -4.2. The car then drifts between a bottom of -4.2 and a
        // top of -3.9.
        m_OffsetY = -height + m_Collider.bounds.size.y / 2 + offsetYPadding;
        m_LimitTop = m_OffsetY + offsetYPadding;
        m_LimitBottom = m_OffsetY;

    }

    private void CorrectPosition()
    {
        InitOffset();

        m_Transform.position = new Vector3(0f, m_OffsetY, 0f);

        m_LastPosition = m_Transform.position;

    }

    /// <summary>
    /// Moves the car to (0, -20, 0) rather than disabling it, so coroutines and timers on this
    /// object keep running.
    /// </summary>
    public void HidePlayer()
    {
        PlayerHurt.SetActive(false);

        PosPlayerTemp = this.gameObject.transform.position;
        this.transform.position = new Vector3(0, -20f, 0f);
    }

    /// <summary>
    /// Adds distance-based score each frame and, when the rounded score changes, runs the milestone
    /// checks for rockets, hazards, game speed, enemy speed and choppers.
    /// </summary>
    private void UpdateScore()
    {
        if (!IsPlay)
        {
            return;
        }
        float scorePlus = 0f;
        // No score is earned while a boss is visible. Otherwise, at m_Immortal 2 the rate doubles;
        // for example, a SCORE_PER_SECOND of 10 over a 0.02 s frame adds 0.4 during boost.
        if (!EnemyGenerator.Instance.IsBossVisible)
        {
            scorePlus = Time.deltaTime * GameConfig.SCORE_PER_SECOND * m_Immortal;
            EnemyGenerator.Instance.BossScoreCount += scorePlus;
        }

        BattleManager.Instance.playerInfo.score += scorePlus;

        float score = BattleManager.Instance.playerInfo.score;

        // Rounds to the nearest integer, so the milestone checks run once per new integer value
        // reached, and only that value is tested against the multiples.
        int scoreFloor = Mathf.RoundToInt(score);

        // Starting from 0 after Reset means score 0 raises no milestone.
        if (m_CurrentDistance != scoreFloor)
        {
            m_CurrentDistance = scoreFloor;

            CheckDistancePlusRocket();
            CheckDistancePlusHazard();
            CheckDistancePlusSpeedGame();
            CheckDistancePlusSpeedEnemies();
            CheckDistanceSpawnChopper();
        }

        InGameManager.Instance.PanelGameHud.UpdateUI();
    }


    /// <summary>
    /// Called with 10 for enemy bullets and 50 for boss bullets; does nothing during the boost.
    /// Death itself is left to Update's health check.
    /// </summary>
    public void DamageHurt(int value)
    {
        if (IsImmortalMode())
        {
            return;
        }

        SoundManager.Instance.PlayOnShoot(SoundType.BulletImpactCar);

        m_CurrentHealth -= value;
        // Example: 60 of 100 health after a 10 hit leaves 50, giving 0.5 for the HUD bar.
        m_CurrentPercentHealth = m_CurrentHealth / m_Health;

        PlayerHurt.SetActive(true);

        GameHud_Script.UpdateHealthUI();

        StartCoroutine(HidePlayerHurt());

    }

    /// <summary>
    /// Hides the hit overlay after 0.1 s, waited out through InGameManager.WaitForRealTime.
    /// </summary>
    IEnumerator HidePlayerHurt()
    {
        yield return StartCoroutine(InGameManager.WaitForRealTime(0.1f));

        PlayerHurt.SetActive(false);
    }

    /// <summary>
    /// Plays the explosions, zeroes health, saves coins and hides the car, then shows the game-over
    /// panels after a delay. The m_IsDie guard makes it run only once per life.
    /// </summary>
    public void Die()
    {
        // Stops the repeated calls from Update and from CheckCrazyAction after the first death,
        // also when a hit took health to exactly 0.
        if (m_IsDie)
        {
            return;
        }
        m_IsDie = true;

        PoolManager.Instance.GetFreeObject("ExplosionRed", transform.position);

        InGameManager.Instance.PanelBossRemindFriendly.Hide();

        PoolManager.Instance.GetFreeObject("CarExplosion", m_Transform.position);
        m_CurrentPercentHealth = 0f;
        m_CurrentHealth = 0;

        GameHud_Script.UpdateHealthUI();

        SoundManager.Instance.StopAll();
        SoundManager.Instance.PlayOnShoot(SoundType.PlayerDead);

        Profile.Instance.SaveCoin((int)BattleManager.Instance.playerInfo.coin);

        // HidePlayer records the position Save_Me restores.
        HidePlayer();

        StartCoroutine(DelayShowGameover());
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the 1.5 s pause stretches if Time.timeScale is lowered.
    /// </summary>
    IEnumerator DelayShowGameover()
    {
        yield return new WaitForSeconds(1.5f);

        InGameManager.Instance.Show_Save_Me();

        InGameManager.Instance.ShowGameOver();
    }
    /// <summary>
    /// Restarts play in place: clears run state, restarts the enemy generator, refills health and
    /// unpauses.
    /// </summary>
    public void ReplayGame()
    {
        Reset();

        EnemyGenerator.Instance.RestartAll();

        IsPlay = true;

        m_IsPointerDown = false;

        m_CurrentHealth = m_Health;
        m_CurrentPercentHealth = 1f;

        GameHud_Script.UpdateHealthUI();

        SoundManager.Instance.StopAll();
        SoundManager.Instance.PlayOnShoot(SoundType.PlayerDead);
        BattleManager.Instance.IsPause = false;

        gameObject.SetActive(true);
    }
    /// <summary>
    /// Applies a pick-up's effect and spawns a floating label 1.5 units above the car. Its text and
    /// colour are set per type.
    /// </summary>
    private void ProcessReceivePickUp(PickUpType type)
    {
        SoundManager.Instance.PlayOnShoot(SoundType.PickUp);

        GameObject obj = PoolManager.Instance.GetFreeObject("TextScore", transform.position + new Vector3(0f, 1.5f, 0f));

        obj.GetComponentInChildren<MeshRenderer>().sortingLayerName = "UI";

        switch (type)
        {
            case PickUpType.Coin:
                BattleManager.Instance.playerInfo.coin++;
                Profile.Instance.SaveCoin((int)BattleManager.Instance.playerInfo.coin);
                AnimTextCoin.SetTrigger("Popup");
                obj.GetComponentInChildren<TextMesh>().text = "+1";
                obj.GetComponentInChildren<TextMesh>().color = Color.yellow;
                break;
            case PickUpType.Coin10:
                BattleManager.Instance.playerInfo.coin += 5;
                Profile.Instance.SaveCoin((int)BattleManager.Instance.playerInfo.coin);
                AnimTextCoin.SetTrigger("Popup");
                obj.GetComponentInChildren<TextMesh>().text = "+5";
                obj.GetComponentInChildren<TextMesh>().color = Color.yellow;
                break;
            case PickUpType.Magnet:
                // Any running magnet effect is despawned first so one fresh effect with the full
                // TIME_MAGNET is attached. A second magnet therefore restarts the timer instead of
                // stacking.
                PoolManager.Instance.DesSpawn("EffectMagnet", false);
                
                GameObject effect = PoolManager.Instance.GetFreeObject("EffectMagnet", m_Transform.position);
                m_CurrentTimeUseMagnet = TIME_MAGNET;
                IsUseMagnet = true;
                effect.GetComponent<TimeToLive>().timeToLive = TIME_MAGNET;
                effect.GetComponent<TimeToLive>().realTime = TIME_MAGNET;
                effect.transform.parent = transform;

                obj.GetComponentInChildren<TextMesh>().text = string.Empty;
                break;
            case PickUpType.ScoreX2:
                ProgressFulFactorScore(2);
                obj.GetComponentInChildren<TextMesh>().text = "X2";
                obj.GetComponentInChildren<TextMesh>().color = Color.green;
                break;
            case PickUpType.ScoreX3:
                ProgressFulFactorScore(3);
                obj.GetComponentInChildren<TextMesh>().text = "X3";
                obj.GetComponentInChildren<TextMesh>().color = Color.green;
                break;
            case PickUpType.ScoreX4:
                ProgressFulFactorScore(4);
                obj.GetComponentInChildren<TextMesh>().text = "X4";
                obj.GetComponentInChildren<TextMesh>().color = Color.green;
                break;
            case PickUpType.ScoreX5:
                ProgressFulFactorScore(5);
                obj.GetComponentInChildren<TextMesh>().text = "X5";
                obj.GetComponentInChildren<TextMesh>().color = Color.green;
                break;
            case PickUpType.RepairHealth:

                SoundManager.Instance.PlayOnShoot(SoundType.HpRepair);

                // Heal is clamped to the maximum. Example: 80 of 100 plus 30 gives 110, which
                // becomes 100, so the bar shows 1.
                m_CurrentHealth += m_Hp_Plus;
                if (m_CurrentHealth > m_Health)
                {
                    m_CurrentHealth = m_Health;
                }
                m_CurrentPercentHealth = m_CurrentHealth / m_Health;
                obj.GetComponentInChildren<TextMesh>().text = "+" + m_Hp_Plus + "HP";

                obj.GetComponentInChildren<TextMesh>().color = Color.green;
                GameHud_Script.UpdateHealthUI();

                GameObject firework = PoolManager.Instance.GetFreeObject("EffectAmor", m_Transform.position);
                firework.transform.parent = transform;

                break;
            case PickUpType.Immortal:
                StartImmortalMode();
                obj.GetComponentInChildren<TextMesh>().text = "BOOST";
                break;
            case PickUpType.DoubleShoot:
                SoundManager.Instance.PlayOnShoot(SoundType.DoubleShot);
                m_IsDoubleShoot = true;
                // Cancelling first means a new double-shot pick-up restarts the 10 s window rather
                // than ending at the earlier deadline.
                CancelInvoke("StopTimeDoubleShoot");
                Invoke("StopTimeDoubleShoot", 10f);
                break;
        }
    }

    /// <summary>
    /// Sets MulFactor to the given value and restarts its countdown. Values other than 3, 4 or 5
    /// show the X2 sprite while still storing the given value.
    /// </summary>
    private void ProgressFulFactorScore(int Value_MulFactor)
    {
        Sprite sprite = null;
        if (Value_MulFactor == 2)
            sprite = SprMulfactorX2;
        else if (Value_MulFactor == 3)
            sprite = SprMulfactorX3;
        else if (Value_MulFactor == 4)
            sprite = SprMulfactorX4;
        else if (Value_MulFactor == 5)
            sprite = SprMulfactorX5;
        else
            sprite = SprMulfactorX2;

        PoolManager.Instance.DesSpawn("EffectScoreMult", false);

        // The factor takes effect at once; ProcessScoreFactorPickUp ends it after
        // Profile.MulfactorDuration seconds.
        MulFactor = Value_MulFactor;
        m_CurrentTimeUseScoreFactorPickUp = Profile.Instance.MulfactorDuration;

        GameObject effect = PoolManager.Instance.GetFreeObject("EffectScoreMult", m_Transform.position);

        effect.GetComponent<TimeToLive>().timeToLive = m_CurrentTimeUseScoreFactorPickUp;
        effect.GetComponent<TimeToLive>().realTime = m_CurrentTimeUseScoreFactorPickUp;
        effect.GetComponent<SpriteRenderer>().sprite = sprite;
        effect.transform.parent = transform;
    }

    private void StopFulFactorScore()
    {
        MulFactor = 1;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {

        // Pick-ups arrive here while the car's collider is solid; during the
        // boost the collider is a trigger, so they arrive through OnTriggerEnter2D instead.
        if (other.gameObject.layer == GameConfig.PICKUP_LAYER)
        {
            PickUpType type = other.gameObject.GetComponent<PickUp>().Type;
            ProcessReceivePickUp(type);
            return;
        }

    }

    /// <summary>
    /// Bullets are deactivated even during the boost, when DamageHurt ignores the hit, so they
    /// never pass through the car.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("EnemyBullet"))
        {
            other.gameObject.SetActive(false);
            DamageHurt(10);
        }
        if (other.CompareTag("BossBullet"))
        {
            other.gameObject.SetActive(false);
            DamageHurt(50);
        }

        // While boosted, enemies that touch the car are destroyed and pick-ups are collected here.
        if (m_IsImmortal)
        {
            if (other.gameObject.CompareTag("Enemy"))
            {
                other.GetComponent<Enemy>().Destroy();
            }

            if (other.gameObject.layer == GameConfig.PICKUP_LAYER)
            {
                PickUpType type = other.gameObject.GetComponent<PickUp>().Type;
                ProcessReceivePickUp(type);
                return;
            }
        }
    }

    /// <summary>
    /// Fires when the countdown reaches 0: one centred main bullet, or two placed 0.2 either side
    /// during double shot. While the side weapon level is above 0, it adds two angled side bullets.
    /// </summary>
    private void ProcessTimeShootBullet()
    {
        m_CurrentTime -= Time.deltaTime;
        if (m_CurrentTime <= 0)
        {
            const float DIRECTION_DELTA = 0.2f;

            // Only one volley fires per expiry; leftover negative time is discarded instead of
            // carried forward.
            m_CurrentTime = GameConfig.BULLET_TIME_TO_SHOOT;
            Vector2 centerMain = new Vector2(m_Transform.position.x, m_Transform.position.y + m_HalfSizePlayer.y);
            Vector2 leftMain = new Vector2(m_Transform.position.x - m_HalfSizePlayer.x, m_Transform.position.y);
            Vector2 rightMain = new Vector2(m_Transform.position.x + m_HalfSizePlayer.x, m_Transform.position.y);

            if (m_IsDoubleShoot)
            {
                // Double-shot bullets sit at the same height as the centre muzzle, 0.2 units left
                // and right of the car's x.
                Vector2 leftDouble = new Vector2(m_Transform.position.x - DIRECTION_DELTA, centerMain.y);
                Vector2 rightDouble = new Vector2(m_Transform.position.x + DIRECTION_DELTA, centerMain.y);
                GameObject bullet = PoolManager.Instance.GetFreeObject(m_NameMainBullet, leftDouble, false);

                bullet.GetComponent<Bullet>().Direction = DirectionBullet.Up;
                bullet.SetActive(true);

                bullet = PoolManager.Instance.GetFreeObject(m_NameMainBullet, rightDouble, false);
                bullet.GetComponent<Bullet>().Direction = DirectionBullet.Up;
                bullet.SetActive(true);
            }
            else
            {
                GameObject bullet = PoolManager.Instance.GetFreeObject(m_NameMainBullet, centerMain, false);
                bullet.GetComponent<Bullet>().Direction = DirectionBullet.Up;
                bullet.SetActive(true);
            }
            // The main gun always fires; a side weapon at level 0 ends the volley here.
            if (BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Side] == 0)
            {
                return;
            }

            GameObject bulletLeft = PoolManager.Instance.GetFreeObject(m_NameSideBullet, leftMain, false);
            bulletLeft.GetComponent<Bullet>().Direction = DirectionBullet.Left30;
            bulletLeft.SetActive(true);

            GameObject bulletRight = PoolManager.Instance.GetFreeObject(m_NameSideBullet, rightMain, false);
            bulletRight.GetComponent<Bullet>().Direction = DirectionBullet.Right30;
            bulletRight.SetActive(true);
        }
    }

    /// <summary>
    /// Runs every physics step while the pointer is down: shoots, then moves the car sideways by
    /// the finger's movement.
    /// </summary>
    private void ProcessWhenTouchDown()
    {
        Vector2 point = m_Camera.ScreenToWorldPoint(Input.mousePosition);
        point.y = m_Transform.position.y;

        // Example: car at x 1, touch at x 3, so m_Distance is 2; when the finger reaches x 4 the
        // target becomes 2.
        Vector2 endPoint = new Vector2(point.x - m_Distance, m_Transform.position.y);

        bool canMove = (endPoint.x >= m_LimitLeft && endPoint.x <= m_LimitRight);

        ProcessTimeShootBullet();

        if (canMove)
        {
            m_Transform.position = endPoint;
        }
        else
        {
            // When the target is out of bounds the car stays put and the offset is re-taken, so
            // dragging back moves the car at once without the finger first retracing the
            // overshoot.
            CalcDistance();
        }


    }

    /// <summary>
    /// Stores finger.x minus car.x: the distance is unsigned, so it is negated when the finger is
    /// left of the car.
    /// </summary>
    private void CalcDistance()
    {
        Vector2 currentPosition = m_Camera.ScreenToWorldPoint(Input.mousePosition);
        currentPosition.y = m_Transform.position.y;
        m_Distance = Vector2.Distance(m_Transform.position, currentPosition);
        m_Distance = (m_Transform.position.x > currentPosition.x) ? -m_Distance : m_Distance;
    }

    /// <summary>
    /// Counts the score-factor timer down and keeps MulFactor at 1 once it reaches 0.
    /// </summary>
    private void ProcessScoreFactorPickUp()
    {
        if (m_CurrentTimeUseScoreFactorPickUp > 0)
        {
            m_CurrentTimeUseScoreFactorPickUp -= Time.deltaTime;
        }
        else
        {
            MulFactor = 1;
        }
    }

    /// <summary>
    /// When the magnet runs out, the timer is refilled and IsUseMagnet is cleared.
    /// </summary>
    private void UpdateUseMagnet()
    {
        if (IsUseMagnet)
        {
            m_CurrentTimeUseMagnet -= Time.deltaTime;
            if (m_CurrentTimeUseMagnet <= 0)
            {
                m_CurrentTimeUseMagnet = TIME_MAGNET;
                IsUseMagnet = false;
            }
        }
    }

    private void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Per-frame order matters: timers, then score, then the death check, so the health change from
    /// a frame's collisions is acted on in the same Update.
    /// </summary>
    private void Update()
    {
        if (m_HackingCheat)
        {
            InGameManager.Instance.PanelNotifyInfo.SetInfo("Cheater Detected", 0, "Quit game affter 3s.", true, false);
            InGameManager.Instance.PanelNotifyInfo.ShowNotifyInfo();
            BattleManager.Instance.IsPause = true;
            Invoke("QuitGame", 3f);
        }

        // The cheat branch sets IsPause, so everything below is skipped from then on.
        if (BattleManager.Instance.IsPause) return;

        UpdateUseMagnet();

        ProcessScoreFactorPickUp();

        UpdateScore();


        // Runs every frame while health is at or below 0; Die's guard makes repeat calls harmless.
        if (m_CurrentHealth <= 0)
        {
            Die();
        }
    }




    private void FixedUpdate()
    {
        PlayerMovement();
    }

    private EventTrigger m_EventTrigger;

    private EventTrigger.Entry m_EntryPointerDown;
    private EventTrigger.Entry m_EntryPointerUp;

    /// <summary>
    /// Adds an EventTrigger to the HUD panel if it lacks one, then registers pointer-down and
    /// pointer-up entries that route to this instance.
    /// </summary>
    private void InitCallBackPointer()
    {
        m_EventTrigger = InGameManager.Instance.PanelGameHud.GetComponent<EventTrigger>();

        if (m_EventTrigger == null)
        {
            InGameManager.Instance.PanelGameHud.gameObject.AddComponent<EventTrigger>();
            m_EventTrigger = InGameManager.Instance.PanelGameHud.GetComponent<EventTrigger>();
        }

        m_EntryPointerDown = new EventTrigger.Entry();
        m_EntryPointerDown.eventID = EventTriggerType.PointerDown;
        m_EntryPointerDown.callback.AddListener(OnPointerDown);
        m_EventTrigger.triggers.Add(m_EntryPointerDown);

        m_EntryPointerUp = new EventTrigger.Entry();
        m_EntryPointerUp.eventID = EventTriggerType.PointerUp;
        m_EntryPointerUp.callback.AddListener(OnPointerUp);
        m_EventTrigger.triggers.Add(m_EntryPointerUp);
    }

    /// <summary>
    /// Uses the same entry objects that were added, so Remove finds them by reference.
    /// </summary>
    private void DestroyCallBackPointer()
    {
        m_EventTrigger.triggers.Remove(m_EntryPointerDown);
        m_EventTrigger.triggers.Remove(m_EntryPointerUp);
    }

    /// <summary>
    /// Starts the shooting sound, takes the drag offset and zeroes the shot timer, so the first
    /// shot fires on the next FixedUpdate.
    /// </summary>
    public void OnPointerDown(BaseEventData baseEvent)
    {
        SoundManager.Instance.Player_Shoot();
        CalcDistance();
        m_IsPointerDown = true;
        m_CurrentTime = 0f;
    }

    public void OnPointerUp(BaseEventData baseEvent)
    {
        SoundManager.Instance.Stop_Player_Shoot();
        m_IsPointerDown = false;
    }

    private Vector3 m_LastPosition = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Sweeps a box from the last top edge to the current bottom edge and kills the car if any
    /// enemy collider lies in it, outside the boost.
    /// </summary>
    private void CheckCrazyAction()
    {
        Vector3 currentPosition = m_Transform.position;

        Collider2D[] colliders = new Collider2D[1];

        // The box covers the whole path travelled since the last call, so enemies are found even
        // if the car skips past them in one step.
        if (!IsImmortalMode() && Physics2D.OverlapAreaNonAlloc(
            m_LastPosition + new Vector3(0, m_Height / 2),
            currentPosition + new Vector3(0, -m_Height / 2),
            colliders,
            LayerMask.GetMask("Enemy")) > 0)
        {
            Die();
        }

        // The next sweep starts from here.
        m_LastPosition = m_Transform.position;
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }

    /// <summary>
    /// Runs in FixedUpdate, where Time.deltaTime gives the fixed step. It moves the car vertically
    /// and, while the pointer is down, sideways with shooting.
    /// </summary>
    private void PlayerMovement()
    {
        if (BattleManager.Instance.IsPause) return;

        // Catches a release the HUD trigger missed, such as one outside the panel, so shooting and
        // drag stop.
        bool isTouchUp = Input.GetMouseButtonUp(0);

        if (isTouchUp)
        {
            OnPointerUp(null);
        }

        if (m_IsPointerDown)
        {
            // While touching, the car climbs toward m_LimitTop, or is pushed down at 5 units per
            // second after an enemy collision flag.
            if (isCollisionEnemy)
            {
                PlayerMoveDown(5f);
            }
            else
            {
                PlayerMoveUp();
            }

            ProcessWhenTouchDown();
        }
        else
        {
            PlayerMoveDown();
        }
    }

    /// <summary>
    /// Moves down until m_LimitBottom; reaching the bottom is what clears isCollisionEnemy.
    /// </summary>
    private void PlayerMoveDown(float speed = m_SpeedMoveEffect)
    {
        if (m_Transform.position.y > m_LimitBottom)
        {
            Vector3 gap = new Vector3(0f, Time.deltaTime * speed, 0f);
            transform.position -= gap;
        }
        else
        {
            isCollisionEnemy = false;
        }
    }

    private void PlayerMoveUp(float speed = m_SpeedMoveEffect)
    {
        if (m_Transform.position.y < m_LimitTop)
        {
            Vector3 gap = new Vector3(0f, Time.deltaTime * speed, 0f);
            transform.position += gap;
        }
    }

    /// <summary>
    /// Starts the boost: double score rate, trigger collider, a faster background and enemies, and
    /// an effect lasting TIME_IMMORTAL. StopImmortalMode ends it.
    /// </summary>
    public void StartImmortalMode()
    {
        SoundManager.Instance.PlayOnShoot(SoundType.BoostSpeed);
        // UpdateScore multiplies its score rate by this value.
        m_Immortal = 2f;
        GameHud_Script.PlayAnimationDistance();
        GameHud.SetNeedleFastVelocity();
        PoolManager.Instance.DesSpawn("EffectBoost", false);
        GameObject effect = PoolManager.Instance.GetFreeObject("EffectBoost", m_Transform.position);

        effect.GetComponent<TimeToLive>().timeToLive = TIME_IMMORTAL;
        effect.GetComponent<TimeToLive>().realTime = TIME_IMMORTAL;
        effect.transform.parent = transform;

        m_IsImmortal = true;

        // As a trigger, the car passes through enemies, and OnTriggerEnter2D destroys them instead
        // of colliding.
        m_Collider.isTrigger = true;

        BattleManager.Instance.BackgroundSpeedPlus = 1.5f;

        EnemyGenerator.Instance.IncreaseEnemiesSpeed();

        // A new boost restarts the end timer, so it ends TIME_IMMORTAL after the latest pick-up.
        CancelInvoke("StopImmortalMode");
        Invoke("StopImmortalMode", TIME_IMMORTAL);
    }

    /// <summary>
    /// Calls Die on every Enemy component whose collider on the Enemy layer lies within 7 units of
    /// the car.
    /// </summary>
    public void DestroyNeighbor()
    {
        float radius = 7.0f;

        Vector2 center = new Vector2(m_Transform.position.x, m_Transform.position.y);

        int enemyLayerMask = LayerMask.GetMask("Enemy");

        Collider2D[] enemyColliders = Physics2D.OverlapCircleAll(center, radius, enemyLayerMask);

        foreach (Collider2D enemy in enemyColliders)
        {
            Enemy enemyScript = enemy.gameObject.GetComponent<Enemy>();
            if (enemyScript != null)
            {
                enemyScript.Die();
            }
        }

    }

    /// <summary>
    /// Restores normal speed and collider, then clears enemies around the car and plays the
    /// clearing effects.
    /// </summary>
    public void StopImmortalMode()
    {
        GameHud_Script.StopAnimationDistance();
        GameHud.SetNeedleNormalVelocity();
        m_Immortal = 1f;
        m_IsImmortal = false;
        m_Collider.isTrigger = false;

        BattleManager.Instance.BackgroundSpeedPlus = BattleManager.Instance.BackgroundSpeedCurrent;

        EnemyGenerator.Instance.DecreaseEnemiesSpeed();

        // Enemies overlapping the car when the collider becomes solid again are removed here.
        DestroyNeighbor();
        PoolManager.Instance.GetFreeObject("DestroyAllEnemies", new Vector3(0, transform.position.y, 0));
        PoolManager.Instance.GetFreeObject("ImmortalExplosion", transform.position, true);
    }

    public bool IsImmortalMode()
    {
        return m_IsImmortal;
    }

    /// <summary>
    /// Shared by Init and ReplayGame; it touches only run-state fields, not health or position.
    /// </summary>
    private void Reset()
    {

        MulFactor = 1;
        IsPlay = false;
        m_IsPointerDown = false;

        m_Distance = 0f;

        m_Immortal = 1f;
        m_CurrentDistance = 0;

    }

    /// <summary>
    /// Each milestone check fires when the rounded score is an exact multiple of its interval, with
    /// one check per rounded value.
    /// </summary>
    private void CheckDistancePlusRocket()
    {
        if (m_CurrentDistance % GameConfig.DISTANCE_PLUS_ROCKET == 0)
        {
            EnemyGenerator.Instance.PlusNumberRocket();
        }
    }
    private void CheckDistancePlusHazard()
    {
        if (m_CurrentDistance % GameConfig.DISTANCE_PLUS_HAZARD == 0)
        {
            EnemyGenerator.Instance.PlusNumberHazard();
        }
    }

    private void CheckDistancePlusSpeedGame()
    {
        if (m_CurrentDistance % GameConfig.DISTANCE_PLUS_SPEEDGAME == 0)
        {
            BattleManager.Instance.SetSpeedLevelGame();
        }
    }

    private void CheckDistancePlusSpeedEnemies()
    {
        // Example: at 200, 400, 600 and so on, enemy speed rises, a gate is set up and the enemy
        // style level goes up.
        if (m_CurrentDistance % 200 == 0)
        {
            BattleManager.Instance.SetSpeedEnemies();
            EnemyGenerator.Instance.InitGate();
            EnemyGenerator.Instance.UpLevelStyleEnemies();
        }
    }

    private void CheckDistanceSpawnChopper()
    {
        // At multiples of 800 a chopper wave is spawned and the flag set, which skips later
        // multiples while the flag remains set.
        if (m_CurrentDistance % 800 == 0 && !EnemyGenerator.Instance.Is_Spawn_Chopper)
        {
            EnemyGenerator.Instance.Is_Spawn_Chopper = true;
            EnemyGenerator.Instance.SpawnChopperEnemies();
        }
    }

    private void PlayBackgroundMusic()
    {
        // Range with ints excludes the upper bound, so the result is 1, 2 or 3, each equally
        // likely.
        int rd = UnityEngine.Random.Range(1, 4);

        if (rd == 1)
        {
            SoundManager.Instance.PlayMusic(SoundType.InGame, true);

        }
        else if (rd == 2)
        {
            SoundManager.Instance.PlayMusic(SoundType.BgMusic, true);

        }
        else
        {
            SoundManager.Instance.PlayMusic(SoundType.BgMusic2, true);
        }

    }

    private void StopTimeDoubleShoot()
    {
        m_IsDoubleShoot = false;
    }

    /// <summary>
    /// Revives after death: full health, death flag cleared, position restored, then a boost
    /// pick-up, which gives a period of invulnerability.
    /// </summary>
    public void Save_Me()
    {
        PlayBackgroundMusic();
        m_CurrentHealth = m_Health;
        m_CurrentPercentHealth = 1f;
        m_IsDie = false;

        GameHud_Script.UpdateHealthUI();

        // Restore the position saved by HidePlayer, so the boost text shows above the car.
        transform.position = PosPlayerTemp;

        ProcessReceivePickUp(PickUpType.Immortal);
    }

    /// <summary>
    /// Scoring starts here; Init leaves IsPlay false.
    /// </summary>
    public void PlayGame()
    {
        IsPlay = true;
    }
}
