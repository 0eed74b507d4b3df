/*
 * Drives the battle's spawning from timers that Init starts. A repeating 0.2 s SpawnWave spawns
 * cars, a self-rescheduling ShowWarning spawns rockets and road hazards, a self-rescheduling
 * SpawnPlane drops bombs, and Update checks every frame whether a boss is due. Objects come from
 * PoolManager by name, and lanes are SpawnPos entries 0 to 4, chosen by GetRandomPos or GetPos.
 * Spawned cars are tracked in m_Enemies and explosions in m_Explosion; the speed-boost methods
 * walk these lists and the Destroy methods prune them. While a boss is visible or pending, waves
 * pause and the boss warning waits for m_Enemies and m_Obstacles to empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyGenerator : MonoBehaviour
{
    /// <summary>
    /// Lane anchors; GetRandomPos, GetPos and SpawnHazards3Lane index entries 0 to 4, so the list
    /// needs at least five.
    /// </summary>
    public List<GameObject> SpawnPos = new List<GameObject>();
    /// <summary>
    /// Alternative lane list that SpawnHazards4 may use in place of SpawnPos; SpawnHazards4Lane
    /// skips its last entry.
    /// </summary>
    public List<GameObject> SpawnPosRevese = new List<GameObject>();
    public GameObject[] List_Spawn_pos_Chopper;
    /// <summary>
    /// Pool names; SpawnEnemies swaps one of them in for the first car of the special wave.
    /// </summary>
    public List<string> SpecialCars = new List<string> {"FuelTruck", "ArmoredTruck"};
    /// <summary>
    /// Pool names that SpawnEnemiesDangerous substitutes once IsInitDangerousEnemy is set.
    /// </summary>
    public List<string> DangerousCars = new List<string>() {"Dualie"};
    /// <summary>
    /// Only the first StyleEnemy entries are drawn from, and their object names serve as pool keys.
    /// </summary>
    public GameObject[] EnemiesName;
    public const float TIME_SPAWN_WAVE = 0.2f;
    public const float TIME_SPAWN_BOMB = 100f;
    public const float WARNING_POS_Y = 3.5f; //spawn position Y of warning sprite before spawn rocket
    public const float TIME_DISPLAY_WARNING = 8f; //Horizontal warning sprite
    public const float TIME_DISPLAY_ROCKET = 2.0f; //time spawn rocket after warning 

    private List<GameObject> m_Enemies = new List<GameObject>(); //List All Enemies
    /// <summary>
    /// Counts spawned waves; SpawnWave resets it after it passes 15, and SpawnEnemies reads it to
    /// pick the special-car wave.
    /// </summary>
    private int m_WaveCounter;
    /// <summary>
    /// Counts 0.2 s ticks since the last wave; a wave spawns when it reaches m_SpeedInitEnemies.
    /// </summary>
    private int m_Counter;
    private List<GameObject> m_Obstacles = new List<GameObject>(); //List All Obstacles
    private List<GameObject> m_Explosion = new List<GameObject>(); //List All Explosion
    /// <summary>
    /// Set by IncreaseEnemiesSpeed; it blocks a second boost and also stops SpawnHazards.
    /// </summary>
    private bool m_InBoostSpeed;
    private bool m_HasHazards;
    /// <summary>
    /// Raised by CheckDistance once BossScoreCount passes the threshold, and cleared when the boss
    /// warning appears.
    /// </summary>
    private bool m_NeedSpawnBoss;
    /// <summary>
    /// Bosses spawned so far, clamped to GameConfig.MAX_BOSS; the parity of this value plus one
    /// picks a tank or a plane.
    /// </summary>
    public int m_CurrBossLevel;
    /// <summary>
    /// Only its y is used, as the height for rocket warning sprites.
    /// </summary>
    public GameObject ObjPositionWarning;
    public GameObject Tutorial;
    public GameObject Remind_Boss;
    public bool Is_Spawn_Chopper;
    /// <summary>
    /// Upper bound on rockets per volley: 1 after Init, raised by PlusNumberRocket to at most 5.
    /// </summary>
    private int m_CountRocket;
    private int m_CountHazard;
    /// <summary>
    /// Bombs per plane pass: 1 after Init, raised by PlusBomb after each full pass to at most 5.
    /// </summary>
    private int m_CountBomb;
    /// <summary>
    /// True for the first 3 s after Init; SpawnBomb drops nothing while it is set.
    /// </summary>
    private bool m_NeedIgnoreBomb;
    /// <summary>
    /// Toggle that makes GetPos style 1 alternate between two lanes across calls.
    /// </summary>
    private bool mFlagGetPos;
    /// <summary>
    /// Lanes for the current rocket volley. ShowWarning writes it and SpawnRockets reads it 2 s
    /// later; ShowWarning's 6 s minimum interval means no new volley replaces it first.
    /// </summary>
    private List<GameObject> m_ListPosRocket = new List<GameObject>();
    private SoundManager mSoundManager_Instance;
    public bool IsBossVisible { get; set; }
    public float BossScoreCount { get; set; }
    public int StyleEnemy { get; set; }
    public bool IsInitDangerousEnemy { get; set; }
    public static EnemyGenerator Instance
    {
        get
        {
            return m_Instance;
        }
    }

    /// <summary>
    /// Ticks of 0.2 s between waves. The starting value of 10 gives one wave every 2 s;
    /// UpSpeedInitEnemies lowers it to no less than 5, which is one wave per second.
    /// </summary>
    private int m_SpeedInitEnemies;
    /// <summary>
    /// Counts every car spawned since the last dangerous one, whether or not dangerous cars are
    /// enabled.
    /// </summary>
    private int m_CountEnemyDangerous;
    private static EnemyGenerator m_Instance;

    void Awake()
    {
        // The last instance to wake becomes the one that Instance returns.
        m_Instance = this;
    }

    public void RestartAll()
    {
        // Cancels every pending Invoke on this behaviour, including the self-rescheduling
        // SpawnPlane, ShowWarning and SpawnChopperEnemies chains, so they stay stopped until
        // something starts them again.
        CancelInvoke();
        StopAllCoroutines();
    }

    public void ResetGame()
    {
        RestartAll();
        Tutorial.SetActive(true);
    }
    /// <summary>
    /// Tops the pool up to five of the road obstacle for the current road colour; if it already
    /// holds five or more, nothing is spawned.
    /// </summary>
    private void InitPoolEnvironment()
    {
        // default number of road obstacles in the pool
        const int total_number_envi = 5;
        string envi_name = BattleManager.Instance.resources.GetRoadObstacleByType(BattleManager.Instance.CurrentRoadColor).name;
        int current_count = PoolManager.Instance.GetCount(envi_name);
        int spawn_count = total_number_envi - current_count;
        if (spawn_count > 0)
        {
            PoolManager.Instance.Spawn(envi_name, spawn_count);
        }
    }


    public void Init()
    {
        InitPoolEnvironment();
        FunctionButtonBack.Instance.CheckStateInGame();
        // ShowWarning and SpawnPlane each reschedule themselves, so these single Invokes start
        // endless chains: the first rockets or hazards come after 8 s and the first plane after
        // 100 s.
        Invoke("ShowWarning", TIME_DISPLAY_WARNING);
        // Starts at once and runs every 0.2 s; SpawnWave counts these ticks to pace the waves.
        InvokeRepeating("SpawnWave", 0, TIME_SPAWN_WAVE);
        Invoke("SpawnPlane", TIME_SPAWN_BOMB);
        m_Counter = 0;
        m_CountHazard = 0;
        m_WaveCounter = 0;
        m_InBoostSpeed = false;
        m_HasHazards = false;
        m_Enemies.Clear();
        m_Obstacles.Clear();
        m_Explosion.Clear();
        IsBossVisible = false;
        m_NeedSpawnBoss = false;
        BossScoreCount = 0;
        m_CurrBossLevel = 0;
        mFlagGetPos = false;

        // Bombs stay suppressed for 3 s, until DisbaleIgnoreBomb clears this flag.
        m_NeedIgnoreBomb = true;
        Invoke("DisbaleIgnoreBomb", 3);
        m_CountRocket = 1;
        m_CountBomb = 1;
        m_SpeedInitEnemies = 10;
        StyleEnemy = 2;
        m_CountEnemyDangerous = 0;
        IsInitDangerousEnemy = false;
        Is_Spawn_Chopper = false;
    }

    void Start()
    {
        mSoundManager_Instance = SoundManager.Instance;
    }

    private void Update()
    {
        CheckDistance();
    }

    /// <summary>
    /// Immortal mode only stops the boss flag from being raised; ShowWarningBoss still runs every
    /// frame, so a boss that is already pending can still appear.
    /// </summary>
    void CheckDistance()
    {
        if (!PlayerController.Instance.IsImmortalMode())
        {
            if(!m_NeedSpawnBoss && BossScoreCount > GameConfig.DistanceShowBoss)
            {
                m_NeedSpawnBoss = true;
            }
        }
        ShowWarningBoss();
    }

    void ShowWarningBoss()
    {
        // The warning waits until no tracked car or obstacle remains; SpawnWave stops while
        // m_NeedSpawnBoss is set, which lets the road empty.
        if (!IsBossVisible && m_NeedSpawnBoss && m_Enemies.Count == 0 && m_Obstacles.Count == 0)
        {
            string boss_warning_name = string.Empty;
            // Example: m_CurrBossLevel 0 gives 1, which is odd, so a tank warning; 1 gives 2,
            // which is even, so a plane warning. This matches GetBossName and SpawnBoss.
            if ((m_CurrBossLevel + 1) % 2 == 0)
            {
                boss_warning_name = "PlaneBossWarning";
            }
            else
            {
                boss_warning_name = "TankBossWarning";
            }
            GameObject objWarningBoss = PoolManager.Instance.GetFreeObject(boss_warning_name, new Vector3(10f, 0.5f, 0), true);
            float alivedTime = objWarningBoss.GetComponent<TimeToLive>().timeToLive;
            // The boss arrives when the warning object's lifetime ends.
            Invoke("SpawnBoss", alivedTime);
            // Clearing the flag and setting IsBossVisible here keeps the next frame from starting
            // a second warning.
            m_NeedSpawnBoss = false;
            IsBossVisible = true;
            BossScoreCount = 0;
        }
    }

    /// <summary>
    /// Declares A name of boss based on level param.
    /// </summary>
    /// <param name="level">level of boss.</param>
    /// <returns>name of boss.</returns>
    private string GetBossName(int level)
    {
        string name = "Boss";
        // Example: level 2 gives "BossPlane", while level 1 or 3 gives "Boss".
        if (level % 2 == 0)
        {
            name = "BossPlane";
        }
        else
        {
            name = "Boss";
        }
        return name;
    }

    //Spawn boss
    void SpawnBoss()
    {
        float cameraHeight = Camera.main.orthographicSize;
        // The y position is the camera's orthographic half-height plus two units.
        Vector3 bossPos = new Vector3(0, cameraHeight + 2f, 0);
        string boss_name = GetBossName(m_CurrBossLevel + 1);
        GameObject boss = PoolManager.Instance.GetFreeObject(boss_name, bossPos, true);
        // Toggling the object off and on makes its OnDisable and OnEnable run again before Init,
        // even if GetFreeObject returned it already active.
        boss.SetActive(false);
        boss.SetActive(true);
        if ((m_CurrBossLevel + 1) % 2 == 0)
        {
            // A plane boss keeps its BossPlane script on a child, so the search covers the
            // children.
            boss.transform.GetComponentInChildren<BossPlane>().Init(m_CurrBossLevel + 1);
        }
        else
        {
            boss.GetComponent<Boss>().Init(m_CurrBossLevel + 1);
        }
        // Advancing after Init makes the next boss alternate type. Once the level is clamped at
        // MAX_BOSS, every later boss is the same type.
        m_CurrBossLevel++;
        if (m_CurrBossLevel > GameConfig.MAX_BOSS)
        {
            m_CurrBossLevel = GameConfig.MAX_BOSS;
        }
    }

    #region spawn_plane
    /// <summary>
    /// Reschedules itself every 15 to 29 s before doing anything else (the integer Random.Range
    /// excludes 30), so the chain continues whichever branch returns.
    /// </summary>
    void SpawnPlane()
    {
        // schedule the next spawn during play
        Invoke("SpawnPlane", UnityEngine.Random.Range(15, 30));
        // Half the time the pass is a single immediate bomb at the player's position; that branch
        // skips PlusBomb, so only full passes grow the bomb count.
        if (Random.Range(0, 2) == 0)
        {
            StartCoroutine(SpawnBomb(Get_Pos_Near_Player(), 0));
            return;
        }
        // A style from 1 to 3 sets GetPos's lane pattern for the whole pass.
        int StyleSpawn = Random.Range(1, 4);

        mSoundManager_Instance.PlayOnShoot(SoundType.Plane);
        // top-centre position
        Vector3 Pos_Plane = SpawnPos[2].transform.position;
        PoolManager.Instance.GetFreeObject("PlaneShadow", Pos_Plane, true);

        // Bomb i drops i + 1 s after the shadow appears. Example with m_CountBomb 3: bombs fall at
        // 1, 2 and 3 s, in lanes 0, 1, 2 for style 2, lanes 4, 3, 2 for style 3, or alternating
        // lanes 3 and 1 for style 1.
        for (int i = 0; i < m_CountBomb; i++)
        {

            StartCoroutine(SpawnBombs(i, StyleSpawn));
        }
        PlusBomb();
    }


    IEnumerator SpawnBombs(float TimeWait, int StyleSpawn)
    {
        yield return new WaitForSeconds(TimeWait + 1);
        int count = 1;
        // The wait index doubles as GetPos's index, so drop order follows lane order.
        GameObject ObjPosition = GetPos(StyleSpawn, (int)TimeWait);
        // The bomb takes the player's y at the moment the wait ends, so it lands on the player's
        // row in the chosen lane.
        float posY = PlayerController.Instance.GetPosition().y;

        for (int i = 0; i < count; i++)
        {
            Vector3 pos = ObjPosition.transform.position;
            pos.y = posY;
            float delay = 0f;
            StartCoroutine(SpawnBomb(pos, delay));
        }
    }

    IEnumerator SpawnBomb(Vector3 pos, float delay)
    {
        yield return new WaitForSeconds(delay);
        // The flag is read after the delay, so a bomb whose wait ends within 3 s of Init is
        // dropped silently.
        if (!m_NeedIgnoreBomb)
        {
            SoundManager.Instance.PlayOnShoot(SoundType.BombFall);
            PoolManager.Instance.GetFreeObject("BombPlane", pos, true);
        }
    }

    void DisbaleIgnoreBomb()
    {
        m_NeedIgnoreBomb = false;
    }

    void PlusBomb()
    {
        // Increments are allowed while the count is 4 or less, so it tops out at 5; this keeps
        // GetPos style 2 and 3 indices within 0 to 4.
        if (m_CountBomb > 4)
        {
            return;
        }
        m_CountBomb++;
    }
    #endregion
    #region spawn_hazard
    /// <summary>
    /// Reschedules itself every 6 to 11 s. Then, unless hazards are active, it spawns road hazards
    /// half the time when no boss is visible, and a rocket volley otherwise.
    /// </summary>
    void ShowWarning()
    {
        Invoke("ShowWarning", UnityEngine.Random.Range(6, 12));
        if (m_HasHazards)
        {
            return;
        }

        if (UnityEngine.Random.Range(0, 2) == 0 && !IsBossVisible)
        {
            SpawnHazards();
            return;
        }

        var count = 1;
        var style = UnityEngine.Random.Range(1, 4);
        // Style 1 draws from Random.Range(low, m_CountRocket), whose top is exclusive; low becomes
        // 3 once m_CountRocket reaches 3, since Random.Range(3, 4) is always 3. Example:
        // m_CountRocket 5 gives 3 or 4, and 2 gives 1.
        if (style == 1)
        {
            count = UnityEngine.Random.Range(m_CountRocket >= 3 ? UnityEngine.Random.Range(3, 4) : 1, m_CountRocket);
        }
        else if (style == 2)
        {
            // Style 2 allows any count from 1 to m_CountRocket inclusive.
            count = UnityEngine.Random.Range(1, m_CountRocket + 1);
        }
        else
        {
            // Style 3 is a single rocket that tracks the player, handled wholly by RocketTarget.
            count = 1;
        }

        m_ListPosRocket.Clear();
        // GetRandomPos returns distinct lanes; count never exceeds 5 because m_CountRocket is
        // capped at 5.
        m_ListPosRocket = GetRandomPos(count);
        for (int i = 0; i < count; i++)
        {
            Vector3 pos = m_ListPosRocket[i].transform.position;
            if (style == 1)
            {
                // Style 1 shows all warnings at once.
                StartCoroutine(ShowSpriteWarning(0, pos));
            }
            else if (style == 2)
            {
                // Style 2 shows warning i after i seconds.
                StartCoroutine(ShowSpriteWarning(i, pos));
            }
            else
            {
                StartCoroutine(RocketTarget());
                // Returns before SpawnRockets, because RocketTarget schedules its own rocket.
                return;
            }
        }
        // Rockets follow 2 s after the first warning. With style 2, SpawnRockets starts rocket i
        // at 2 + i s, which is 2 s after its own warning at i s.
        StartCoroutine(SpawnRockets(TIME_DISPLAY_ROCKET, style));
    }

    IEnumerator ShowSpriteWarning(float TimeWait, Vector3 pos)
    {
        yield return new WaitForSeconds(TimeWait);
        SoundManager.Instance.PlayOnShoot(SoundType.Warning);
        // The warning keeps the lane's x but sits at ObjPositionWarning's height.
        Vector2 posWarning = new Vector2(pos.x, ObjPositionWarning.transform.position.y);

        PoolManager.Instance.GetFreeObject("Warning", posWarning, true);
    }


    IEnumerator SpawnRockets(float TimeWait, int StyleSpawn)
    {
        yield return new WaitForSeconds(TimeWait);
        // Style 1 plays one shared rocket sound; staggered rockets each play their own in
        // SpawnRocketsOrder.
        if (StyleSpawn == 1)
        {
            mSoundManager_Instance.PlayOnShoot(SoundType.Rocket);
        }

        for (int i = 0; i < m_ListPosRocket.Count; i++)
        {
            Vector3 pos = m_ListPosRocket[i].transform.position;
            if (StyleSpawn == 1)
            {
                SpawnAllRockets(pos);
            }
            else
            {
                StartCoroutine(SpawnRocketsOrder(i, pos));
            }
        }
    }

    /// <summary>
    /// Same pooling and Init call as SpawnRocketsOrder, without its delay or sound.
    /// </summary>
    void SpawnAllRockets(Vector3 PosIn)
    {
        GameObject rocket = PoolManager.Instance.GetFreeObject("Rocket", PosIn, true);
        rocket.transform.position = PosIn;
        rocket.GetComponent<Obstacle>().Init(2 * 6f);
    }

    IEnumerator SpawnRocketsOrder(float TimeWait, Vector3 posIn)
    {
        yield return new WaitForSeconds(TimeWait);
        mSoundManager_Instance.PlayOnShoot(SoundType.Rocket);
        GameObject rocket = PoolManager.Instance.GetFreeObject("Rocket", posIn, true);
        rocket.transform.position = posIn;
        rocket.GetComponent<Obstacle>().Init(2 * 6f);
    }

    /// <summary>
    /// Shows a warning at the player's x and slides it toward the player's current x until one
    /// second before the warning expires. A rocket then fires at the warning's final spot 1.5 s
    /// later.
    /// </summary>
    IEnumerator RocketTarget()
    {
        SoundManager.Instance.PlayOnShoot(SoundType.Warning);
        Vector3 PosPlayer = PlayerController.Instance.transform.position;
        Vector3 PosTarget = new Vector3(PosPlayer.x, ObjPositionWarning.transform.position.y, 0);
        GameObject Obj_Warning = PoolManager.Instance.GetFreeObject("Warning", PosTarget, true);
        // Example: a 4 s warning lifetime gives 3 s of tracking.
        float TimeCountDown = Obj_Warning.GetComponent<TimeToLive>().timeToLive - 1;
        while (TimeCountDown >= 0)
        {
            TimeCountDown -= Time.deltaTime;
            PosPlayer = PlayerController.Instance.transform.position;
            PosTarget = new Vector3(PosPlayer.x, ObjPositionWarning.transform.position.y, 0);

            // MoveTowards limits the marker to 2 units per second, so it lags behind a player
            // moving faster than that.
            Obj_Warning.transform.position = Vector3.MoveTowards(Obj_Warning.transform.position, PosTarget, 2 * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        StartCoroutine(SpawnRocketsOrder(1.5f, Obj_Warning.transform.position));
    }

    public void PlusNumberRocket()
    {
        // Same cap as PlusBomb: at most 5 rockets.
        if (m_CountRocket > 4)
        {
            return;
        }
        m_CountRocket++;
    }

    void SpawnHazards()
    {
        // No hazards spawn during a speed boost or while hazards are flagged as active.
        if (m_HasHazards || m_InBoostSpeed)
        {
            return;
        }
        // The integer range 1 to 4 picks exactly one of the four patterns.
        var pattern = UnityEngine.Random.Range(1, 5);
        if (pattern == 1)
        {
            SpawnHazards4();
        }
        if (pattern == 2)
        {
            SpawnHazards3Lane();
        }
        if (pattern == 3)
        {
            SpawnHazardRandom();
        }
        if (pattern == 4)
        {
            SpawnHazardNear();
        }
    }

    void SpawnHazards4()
    {
        var rand_four_lane = UnityEngine.Random.Range(0, 2);
        if (rand_four_lane > 0)
        {
            // Chooses the reversed lane list or the normal one at even odds.
            SpawnHazards4Lane(SpawnPosRevese);
        }
        else
        {
            SpawnHazards4Lane(SpawnPos);
        }
    }

    void SpawnHazards4Lane(List<GameObject> spawnPos)
    {
        // One draw covers the whole row: either all hazards appear at once, or they are staggered
        // by 0.25 s per lane.
        var rand_sub = UnityEngine.Random.Range(0, 2);
        // Skips the list's last entry. With five lanes, four hazards appear, at 0.25, 0.5, 0.75
        // and 1.0 s in the staggered case.
        for (int index = 0; index < spawnPos.Count - 1; index++)
        {
            var pos = spawnPos[index].transform.position;
            if (rand_sub > 0)
            {
                StartCoroutine(SpawnHazardObject(0, pos));
            }
            else
            {
                StartCoroutine(SpawnHazardObject(((index + 1) * 0.25f), pos));
            }
        }
    }

    void SpawnHazardRandom()
    {
        // Same count formula as rocket style 1, but driven by m_CountHazard; for example,
        // m_CountHazard 5 gives 3 or 4 hazards in distinct lanes.
        var count = UnityEngine.Random.Range(m_CountHazard >= 3 ? UnityEngine.Random.Range(3, 4) : 1, m_CountHazard);
        List<GameObject> ListPosRand = GetRandomPos(count);
        for (int i = 0; i < count; i++)
        {
            Vector3 pos = ListPosRand[i].transform.position;
            StartCoroutine(SpawnHazardObject(0, pos));
        }
    }

    void SpawnHazardNear()
    {
        // The hazard's x comes from the player, so it falls in the player's column;
        // SpawnHazardObject replaces the y.
        StartCoroutine(SpawnHazardObject(0, Get_Pos_Near_Player()));
    }

    /// <summary>
    /// After the wait, fetches the obstacle for the current road colour, gives it a 12 s lifetime
    /// and places it at the given x and y 23.
    /// </summary>
    IEnumerator SpawnHazardObject(float TimeWait, Vector3 pos)
    {
        yield return new WaitForSeconds(TimeWait);
        var name = BattleManager.Instance.resources.GetRoadObstacleByType(BattleManager.Instance.CurrentRoadColor).name;
        // Fetched without activation, so its lifetime and position are set before it becomes
        // active a few lines below.
        var hazard = PoolManager.Instance.GetFreeObject(name);
        hazard.GetComponent<TimeToLive>().timeToLive = 2 * 6f;
        hazard.GetComponent<TimeToLive>().realTime = 2 * 6f;
        float posX = pos.x;
        float posY = 23.0f;
        hazard.transform.position = new Vector2(posX, posY);
        hazard.SetActive(true);
        hazard.GetComponent<Obstacle>().Init(2 * 4.05f);
    }

    #region hazard_old
    void SpawnHazards3Lane()
    {
        var rand_speed = UnityEngine.Random.Range(0, 2);
        // The start lane is 0 to 2, so the three consecutive lanes end at index 4 at most.
        var rand_pos = UnityEngine.Random.Range(0, 3);

        for (int i = rand_pos; i < rand_pos + 3; i++)
        {
            var posSpawn = SpawnPos[i].transform.position;
            if (rand_speed == 0)
            {
                StartCoroutine(SpawnHazardObject(0, posSpawn));

            }
            else
            {
                StartCoroutine(SpawnHazardObject(0, posSpawn));
            }
        }
    }
    #endregion
    void OnHazardsInvisible()
    {
        // Clearing this lets ShowWarning and SpawnHazards spawn hazards again.
        m_HasHazards = false;
    }
    #endregion

    #region Common_method
    /// <summary>
    /// Picks count distinct lanes from SpawnPos 0 to 4 by drawing without replacement. count must
    /// be 5 or less, since a sixth draw would index an empty list.
    /// </summary>
    List<GameObject> GetRandomPos(int count)
    {
        List<GameObject> Pos = new List<GameObject>();
        int[] arrInitPos = { 0, 1, 2, 3, 4 };
        List<int> ArrPos = new List<int>(arrInitPos);

        for (int i = 0; i < count; i++)
        {
            int RandIndex = Random.Range(0, ArrPos.Count);
            int laneIndex = ArrPos[RandIndex];
            // Removes by value; the values are unique, so this drops exactly the drawn entry.
            ArrPos.Remove(ArrPos[RandIndex]);
            Pos.Add(SpawnPos[laneIndex]);
        }
        return Pos;
    }

    /// <summary>
    /// Style 1 ignores the index and alternates lanes 3 and 1 across calls via mFlagGetPos. Style 2
    /// returns the lane at the index. Any other style mirrors it, so index 0 gives lane 4 and index
    /// 4 gives lane 0.
    /// </summary>
    GameObject GetPos(int Style, int PositionIndex)
    {
        if (Style == 1)
        {
            if (mFlagGetPos)
            {
                mFlagGetPos = false;
                return SpawnPos[1];
            }
            mFlagGetPos = true;
            return SpawnPos[3];
        }
        else if (Style == 2)
        {
            return SpawnPos[PositionIndex];
        }
        else
        {
            return SpawnPos[Mathf.Abs(PositionIndex - 4)];
        }
    }
    #endregion
    #region spawn_enemies
    void SpawnWave()
    {
        // No new cars appear while a boss is on screen or pending, so the road can empty for
        // ShowWarningBoss.
        if (IsBossVisible || m_NeedSpawnBoss)
        {
            return;
        }
        m_Counter++;
        // Once the counter passes 15, one tick resets it without spawning. SpawnEnemies therefore
        // sees only values 0 to 15, and only 10 marks the special wave.
        if (m_WaveCounter > 15)
        {
            m_WaveCounter = 0;
        }
        else if (PlayerController.Instance != null && PlayerController.Instance.IsImmortalMode() || m_Counter >= m_SpeedInitEnemies)
        {
            SpawnEnemies();
            m_Counter = 0;
            m_WaveCounter++;
        }
    }

    public void PlusNumberHazard()
    {
        if (m_CountHazard > 4)
        {
            return;
        }
        m_CountHazard++;
    }

    Vector3 Get_Pos_Near_Player()
    {
        return PlayerController.Instance.transform.position;
    }

    void SpawnEnemies()
    {
        // One to three cars per wave, each in its own lane.
        int count = UnityEngine.Random.Range(1, 4);
        bool isSpawnSpecial = false;
        if (m_WaveCounter > 0 && m_WaveCounter % 10 == 0)
        {
            isSpawnSpecial = true;
        }
        var ListPos = GetRandomPos(count);
        for (int i = 0; i < count; i++)
        {
            var lanePosition = ListPos[i].transform.position;
            // A random vertical offset of up to one unit either side of the lane anchor keeps the
            // cars of a wave from lining up.
            float randY = UnityEngine.Random.Range(-1.0f, 1.0f);
            Vector3 posXYZ = new Vector3(0, randY, 0);
            posXYZ += lanePosition;
            // The upper bound is exclusive, so StyleEnemy 2 draws only from the first two entries.
            string NameEnemies = EnemiesName[UnityEngine.Random.Range(0, StyleEnemy)].name;
            if (isSpawnSpecial)
            {
                // Only the first car of the special wave is swapped.
                isSpawnSpecial = false;
                NameEnemies = SpecialCars[UnityEngine.Random.Range(0, SpecialCars.Count)];
            }

            // Runs after the special pick, so a dangerous car can replace a special one.
            NameEnemies = SpawnEnemiesDangerous(NameEnemies);
            // get a car of that type
            GameObject enemy = PoolManager.Instance.GetFreeObject(NameEnemies, posXYZ, true);
            // The car's level comes from the current score via GetEnemyLevel.
            enemy.GetComponent<Enemy>().Init(GetEnemyLevel());
            m_Enemies.Add(enemy);
        }
    }

    public void UpLevelStyleEnemies()
    {
        // Stops at 10 and never goes beyond EnemiesName's length, so the random index in
        // SpawnEnemies stays in range.
        if (StyleEnemy == 10)
        {
            return;
        }
        StyleEnemy += 1;
        if (StyleEnemy > EnemiesName.Length)
        {
            StyleEnemy = EnemiesName.Length;
            return;
        }
    }

    string SpawnEnemiesDangerous(string nameIn)
    {
        m_CountEnemyDangerous++;
        // The counter rises even while dangerous cars are disabled, so once they are enabled the
        // next car is dangerous if 10 or more have passed; after that, every tenth car is.
        if (IsInitDangerousEnemy && m_CountEnemyDangerous >= 10)
        {
            m_CountEnemyDangerous = 0;
            nameIn = DangerousCars[UnityEngine.Random.Range(0, DangerousCars.Count)];
        }
        return nameIn;
    }

    /// <summary>
    /// A direct call first drops any pending scheduled call, so only one chopper chain runs; the
    /// method then reschedules itself every 30 to 49 s.
    /// </summary>
    public void SpawnChopperEnemies()
    {
        // remove invoke chopper
        CancelInvoke("SpawnChopperEnemies");
        // Returns before the reschedule below, so calling this during a boss ends the chopper
        // chain.
        if (IsBossVisible)
        {
            return;
        }
        GameObject chopper;
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            chopper = PoolManager.Instance.GetFreeObject("ChopperLeft", new Vector3(-5f, 0.36f, 0), true);
        }
        else
        {
            chopper = PoolManager.Instance.GetFreeObject("ChopperRight", new Vector3(5f, 0.36f, 0), true);
        }
        chopper.SetActive(true);
        chopper.GetComponent<Chopper>().Init(GetEnemyLevel());
        Invoke("SpawnChopperEnemies", UnityEngine.Random.Range(30, 50));
    }

    public void DestroyEnemy(GameObject enemy)
    {
        // Removing the car from m_Enemies is what lets ShowWarningBoss find the road empty.
        m_Enemies.Remove(enemy);
        enemy.SetActive(false);
    }
    #endregion
    public void DestroyObstacle(GameObject obstacle)
    {
        m_Obstacles.Remove(obstacle);
        obstacle.SetActive(false);
    }

    public void DestroyExplosion(GameObject explosion)
    {
        m_Explosion.Remove(explosion);
        explosion.SetActive(false);
    }

    // Speed up - effect power_up

    public void IncreaseEnemiesSpeed()
    {
        // This guard keeps a boost from being applied twice to the same objects.
        if (m_InBoostSpeed)
        {
            return;
        }
        m_InBoostSpeed = true;

        // enemies
        foreach (GameObject enemy in m_Enemies)
        {
            // Only cars and explosions tracked at this moment are sped up; later spawns start at
            // normal speed.
            enemy.GetComponent<Enemy>().IncreaseSpeed();
        }

        // explosions
        foreach (GameObject explosion in m_Explosion)
        {
            explosion.GetComponent<TimeToLive>().IncreaseSpeed();
        }


    }

    public void DecreaseEnemiesSpeed()
    {
        // Runs whether or not a boost is active, calling DecreaseSpeed on every tracked car and
        // explosion.
        m_InBoostSpeed = false;

        // enemies
        foreach (GameObject enemy in m_Enemies)
        {
            enemy.GetComponent<Enemy>().DecreaseSpeed();
        }

        // explosions
        foreach (GameObject explosion in m_Explosion)
        {
            explosion.GetComponent<TimeToLive>().DecreaseSpeed();
        }
    }

    int GetEnemyLevel()
    {
        // Example: a score of 2500 is below 3000, so level 2; a score of 10000 or more gives 5.
        var score = (int)BattleManager.Instance.playerInfo.score;
        var result = 1;
        if (score < 1000)
        {
            result = 1; // lv1
        }
        else if (score < 3000)
        {
            result = 2; // lv2
        }
        else if (score < 6000)
        {
            result = 3; // lv3
        }
        else if (score < 10000)
        {
            result = 4; // lv4
        }
        else
        {
            result = 5; // lv5
        }
        return result;
    }

    public void AddExplosionToList(GameObject ObjIn)
    {
        m_Explosion.Add(ObjIn);
    }

    public void UpSpeedInitEnemies()
    {
        // The floor of 5 ticks means at most one wave per second.
        if (m_SpeedInitEnemies <= 5)
        {
            return;
        }
        m_SpeedInitEnemies -= 1;
    }

    public void InitGate()
    {
        // The gate appears at (0, 6, 0).
        PoolManager.Instance.GetFreeObject("Gate", Vector3.up * 6, true);
    }
}
