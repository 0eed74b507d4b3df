/*
 * Registers a named builder with the engine for every prefab, and each builder assembles its
 * object from components. Register pairs each name with a delegate. Loops over the enums and over
 * the enemy arrays produce several names at once, and each lambda captures its own copy of the
 * loop values. Pooled builders start from Pooled and then add shared helpers: Body for physics,
 * Life for a TimeToLive, Sprites for numbered sprite lists and HealthBarOf for a bar child.
 * RoadObstacle and PickUpName make a name the same way both where it is registered and where it is
 * built.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using static Build;

/// <summary>
/// The prefabs the code loads by name: the [Prefab] singletons, the shop button, and every object
/// the pool hands out. Pooled prefabs are saved inactive; the pool places and activates copies.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// Enemies and s_EnemyTypes are parallel arrays, where index i gives a prefab name and its
    /// EnemyType (index 2 pairs "Taxi" with EnemyType.Taxi). They must keep the same order and
    /// length, because Register reads s_EnemyTypes[i] for every i below Enemies.Length and a
    /// shorter type array would throw IndexOutOfRangeException.
    /// </summary>
    public static readonly string[] Enemies = { "WeakCar", "MediumCar", "Taxi", "PoliceCar", "AmbulanceCar", "StrongCar" };
    static readonly EnemyType[] s_EnemyTypes = { EnemyType.WeakCar, EnemyType.MediumCar, EnemyType.Taxi, EnemyType.PoliceCar, EnemyType.AmbulanceCar, EnemyType.StrongCar };

    /// <summary>
    /// Each name is also the sprite name, since Explosion passes the same string to SpriteOn.
    /// </summary>
    static readonly string[] s_Explosions = { "BigExplosion", "ExplosionRed", "EffectBossDead", "ImmortalExplosion" };

    public static string RoadObstacle(RoadEnum road)
    {
        // The suffix is the enum member's ToString: a member X gives "RoadObstacleX". Register
        // calls this same method, so a lookup built with it matches the registered name.
        return "RoadObstacle" + road;
    }

    public static void Register()
    {
        Prefab("SoundManager", SoundManager);
        Prefab("Loading", Loading);
        // These three singletons are a bare object with one component from Single, while
        // SoundManager, Loading and ItemBuy need children or filled fields and so have their own
        // builders.
        Prefab("DataManager", () => Single<DataManager>("DataManager"));
        Prefab("GPGSManager", () => Single<GPGSManager>("GPGSManager"));
        Prefab("PoolManager", () => Single<PoolManager>("PoolManager"));
        Prefab("ItemBuy", ItemBuy);

        Prefab("BulletMain", () => Bullet("BulletMain"));
        Prefab("BulletSideWeapon", () => Bullet("BulletSideWeapon"));
        Prefab("BulletEnemy", BulletEnemy);
        Prefab("TankBullet", () => BossBullet("TankBullet"));
        Prefab("PlaneBullet", () => BossBullet("PlaneBullet"));
        Prefab("RocketPlane", RocketPlane);
        // Rocket shares the obstacle builder with road obstacles but lives 4 seconds instead of
        // 12, and Obstacle puts it on the "Rocket" layer.
        Prefab("Rocket", () => Obstacle("Rocket", ObstacleType.Rocket, "Rocket", 4f));
        foreach (RoadEnum road in Enum.GetValues(typeof(RoadEnum)))
        {
            string name = RoadObstacle(road);
            // name is declared inside the loop, so each lambda keeps the name of its own road
            // instead of the last one.
            Prefab(name, () => Obstacle(name, ObstacleType.RoadObstacle, "RoadObstacle", 12f));
        }
        // Warnings are plain effects and differ only in lifetime: 2 seconds for the general one
        // and 3 for the boss ones.
        Prefab("Warning", () => Effect("Warning", 2f));
        Prefab("TankBossWarning", () => Effect("TankBossWarning", 3f));
        Prefab("PlaneBossWarning", () => Effect("PlaneBossWarning", 3f));
        Prefab("TextScore", () => TextPopup("TextScore"));
        Prefab("TextMulFactor", () => TextPopup("TextMulFactor"));
        Prefab("CarExplosion", CarExplosion);
        foreach (string name in s_Explosions)
        {
            string explosion = name;
            Prefab(explosion, () => Explosion(explosion));
        }
        // The four buff effects last 1 second each and use a sprite named like the prefab.
        foreach (string name in new[] { "EffectBoost", "EffectMagnet", "EffectScoreMult", "EffectAmor" })
        {
            string effect = name;
            Prefab(effect, () => Effect(effect, 1f));
        }
        Prefab("DestroyAllEnemies", DestroyAllEnemies);
        Prefab("Gate", Gate);
        Prefab("PlaneShadow", PlaneShadow);
        Prefab("BombPlane", BombPlane);
        foreach (PickUpType type in Enum.GetValues(typeof(PickUpType)))
        {
            PickUpType pickUp = type;
            // One pickup prefab per PickUpType member. The registered name comes from PickUpName,
            // so the GameConfig names for Coin, Coin10 and RepairHealth must not equal "PickUp"
            // plus another member's name.
            Prefab(PickUpName(type), () => PickUp(pickUp));
        }
        for (int i = 0; i < Enemies.Length; i++)
        {
            // In a for loop, i is a single variable for the whole loop, so the lambda must capture
            // name and type and not i. A captured i would hold Enemies.Length by the time the
            // builder runs, and the index would throw.
            string name = Enemies[i];
            EnemyType type = s_EnemyTypes[i];
            Prefab(name, () => Enemy(name, type));
        }
        // These three use the enemy builder but are not in the public Enemies array.
        Prefab("FuelTruck", () => Enemy("FuelTruck", EnemyType.FuelTruck));
        Prefab("ArmoredTruck", () => Enemy("ArmoredTruck", EnemyType.ArmoredTruck));
        Prefab("Dualie", () => Enemy("Dualie", EnemyType.Dualie));
        // The two chopper prefabs differ only in Z rotation: 0 degrees for the left one and 180
        // for the right one, which turns it half around.
        Prefab("ChopperLeft", () => Chopper("ChopperLeft", 0f));
        Prefab("ChopperRight", () => Chopper("ChopperRight", 180f));
        Prefab("Boss", Boss);
        Prefab("BossPlane", BossPlane);
        Prefab("Revice", Revice);
    }

    static void Prefab(string name, Func<GameObject> build)
    {
        UnityEngine.Engine.RegisterPrefab(name, build);
    }

    static string PickUpName(PickUpType type)
    {
        // Three members take their names from GameConfig, and any other member T gets "PickUp"
        // plus T. PickUp uses the result for both the object name and the sprite name.
        switch (type)
        {
            case PickUpType.Coin: return GameConfig.PICKUP_COIN;
            case PickUpType.Coin10: return GameConfig.PICKUP_COIN_10;
            case PickUpType.RepairHealth: return GameConfig.PICKUP_REPAIRHEALTH;
            default: return "PickUp" + type;
        }
    }

    static GameObject Single<T>(string name) where T : Component
    {
        // Unlike Pooled, this keeps Obj's other defaults and sets no tag or layer.
        GameObject go = Obj(name);
        go.AddComponent<T>();
        return go;
    }

    /// <summary>
    /// A pooled prefab: saved inactive, with its tag and layer.
    /// </summary>
    static GameObject Pooled(string name, string tag = "Untagged", int layer = 0)
    {
        // Callers that pass no tag or layer get "Untagged" and layer 0, as Effect and Gate do.
        GameObject go = Obj(name, null, false);
        go.tag = tag;
        go.layer = layer;
        return go;
    }

    static Rigidbody2D Body(GameObject go, float gravityScale = 0f)
    {
        // gravityScale defaults to 0, so bodies are not pulled down. In this file only PickUp
        // passes 1.
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = gravityScale;
        return body;
    }

    static TimeToLive Life(GameObject go, float seconds, float drift = 0f)
    {
        // drift defaults to 0. CarExplosion is the only builder here that changes Speed, and it
        // does so after this call.
        TimeToLive life = go.AddComponent<TimeToLive>();
        life.timeToLive = seconds;
        life.Speed = drift;
        return life;
    }

    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            // The numbering starts at 1: Sprites("TankBody", 3) loads TankBody1, TankBody2 and
            // TankBody3, and never TankBody0.
            sprites[i] = Spr(name + (i + 1));
        }
        return sprites;
    }

    static HealthBar HealthBarOf(GameObject parent, float y)
    {
        // The bar sits y units above the parent's origin: 1 for cars and choppers, 1.6 for the
        // tank boss and 1.4 for the plane boss. For the bosses the parent is a HealthGround child,
        // not the root.
        GameObject bar = Obj("HealthBar", parent, new Vector3(0, y, 0));
        HealthBar health = bar.AddComponent<HealthBar>();
        GameObject percent = Obj("Percent", bar);
        // The HealthBar component gets both the Percent child's transform and that child's
        // "HealthBar" sprite renderer.
        health.PercentHealth = percent.transform;
        health.SprHp = SpriteOn(percent, "HealthBar");
        return health;
    }

    static GameObject SoundManager()
    {
        GameObject go = Obj("SoundManager");
        SoundManager sound = go.AddComponent<SoundManager>();
        Array types = Enum.GetValues(typeof(SoundType));
        sound.Clips = new Sound[types.Length];
        // Clips[i] holds the i-th value in the order Enum.GetValues returns, and each clip is
        // named after its SoundType member.
        for (int i = 0; i < types.Length; i++)
        {
            SoundType type = (SoundType)types.GetValue(i);
            sound.Clips[i] = new Sound { type = type, clip = new AudioClip(type.ToString()) };
        }
        // The tank engine sound has its own looping AudioSource on a child, apart from the clips
        // in the Clips array.
        sound.Audio_Tank_Moving = Obj("TankMoving", go).AddComponent<AudioSource>();
        sound.Audio_Tank_Moving.clip = new AudioClip("Tank_Moving");
        sound.Audio_Tank_Moving.loop = true;
        return go;
    }

    static GameObject Loading()
    {
        GameObject go = Obj("Loading");
        go.AddComponent<Loading>();
        GameObject anim = Img(go, "AnimLoading", "Loading").gameObject;
        // The negative speed spins the loading image the opposite way to the chopper rotor's 720.
        anim.AddComponent<RotateObject>().Speed = -360f;
        return go;
    }

    static GameObject ItemBuy()
    {
        GameObject go = Obj("ItemBuy");
        ItemBuy item = go.AddComponent<ItemBuy>();
        // The Image and the Button go on the same object as ItemBuy and are stored in its fields.
        item.myImage = go.AddComponent<Image>();
        item.btnBuy = go.AddComponent<Button>();
        return go;
    }

    static GameObject Bullet(string name)
    {
        GameObject go = Pooled(name, GameConfig.BULLET_TAG, GameConfig.BULLET_LAYER);
        Body(go);
        Box(go, 0.2f, 0.5f, true);
        Bullet bullet = go.AddComponent<Bullet>();
        // The renderer is created with no sprite. The list holds GameConfig.MAX_LEVEL sprites,
        // named name1 up to name plus MAX_LEVEL.
        bullet.SpriteRender = SpriteOn(go, null);
        bullet.List_Sprite_Bullet = Sprites(name, GameConfig.MAX_LEVEL);
        Life(go, 1.5f);
        return go;
    }

    static GameObject BulletEnemy()
    {
        // Unlike player bullets, this one gets no Rigidbody2D and keeps layer 0.
        GameObject go = Pooled("BulletEnemy", GameConfig.ENEMY_BULLET_TAG);
        Box(go, 0.2f, 0.2f, true);
        SpriteOn(go, "BulletEnemy");
        go.AddComponent<BulletEnemy>();
        Life(go, 3f);
        return go;
    }

    static GameObject BossBullet(string name)
    {
        GameObject go = Pooled(name, GameConfig.BOSS_BULLET_TAG);
        Body(go);
        Box(go, 0.3f, 0.3f, true);
        SpriteOn(go, name);
        // The tank and plane boss bullets share the TankBullet component, each with five numbered
        // sprites of its own name.
        go.AddComponent<TankBullet>().ListSprite = Sprites(name, 5);
        Life(go, 4f);
        return go;
    }

    static GameObject RocketPlane()
    {
        // The plane boss's rocket has the boss bullet tag but no Rigidbody2D. Rocket gets speed 6
        // and the object lives 5 seconds.
        GameObject go = Pooled("RocketPlane", GameConfig.BOSS_BULLET_TAG);
        Box(go, 0.3f, 0.3f, true);
        SpriteOn(go, "RocketPlane");
        go.AddComponent<Rocket>().Speed = 6f;
        Life(go, 5f);
        return go;
    }

    static GameObject Obstacle(string name, ObstacleType type, string sprite, float seconds)
    {
        // The tag is always "Obstacle", and the layer depends on type: Rocket goes on the "Rocket"
        // layer, every other type on "RoadObstacle". The sprite is a separate argument, so every
        // road variant shares the "RoadObstacle" sprite while keeping its own name.
        GameObject go = Pooled(name, "Obstacle", LayerMask.NameToLayer(type == ObstacleType.Rocket ? "Rocket" : "RoadObstacle"));
        Body(go);
        Box(go, 0.8f, 0.8f, true);
        SpriteOn(go, sprite);
        go.AddComponent<Obstacle>().Type = type;
        Life(go, seconds);
        return go;
    }

    static GameObject Effect(string name, float seconds)
    {
        GameObject go = Pooled(name);
        SpriteOn(go, name);
        Life(go, seconds);
        return go;
    }

    static GameObject TextPopup(string name)
    {
        GameObject go = Pooled(name);
        GameObject text = Obj("Text", go);
        text.AddComponent<TextMesh>();
        text.AddComponent<MeshRenderer>();
        Life(go, 1f);
        return go;
    }

    static GameObject CarExplosion()
    {
        GameObject go = Effect("CarExplosion", 0.6f);
        // This reuses Effect with a 0.6-second life and then replaces its drift with
        // GameConfig.SPEED_EXPLOSION_DEFAULT.
        go.GetComponent<TimeToLive>().Speed = GameConfig.SPEED_EXPLOSION_DEFAULT;
        return go;
    }

    /// <summary>
    /// Plays once; its last state turns the object off.
    /// </summary>
    static GameObject Explosion(string name)
    {
        GameObject go = Pooled(name);
        SpriteOn(go, name);
        // Explode lasts 0.6 seconds and then moves to End. The DestroyerAnimator is keyed by the
        // state name "End", so the two strings must match. This prefab has no TimeToLive.
        Animator animator = Anim(go, Clip("Explode", 0.6f).Then("End"), Clip("End"));
        animator.behaviours["End"] = new DestroyerAnimator();
        return go;
    }

    static GameObject DestroyAllEnemies()
    {
        GameObject go = Pooled("DestroyAllEnemies", "Untagged", LayerMask.NameToLayer("Effect"));
        // A wide trigger box, 12 by 1, on the "Effect" layer.
        Box(go, 12f, 1f, true);
        PowerUpBoost boost = go.AddComponent<PowerUpBoost>();
        boost.m_Transform = go.transform;
        // GetMask returns bit masks, while NameToLayer elsewhere in this file returns layer
        // indices. PowerUpBoost gets masks for the rocket, road obstacle and chopper layers.
        boost.layerRocket = LayerMask.GetMask("Rocket");
        boost.layerRoadObstacle = LayerMask.GetMask("RoadObstacle");
        boost.LayerChopper = LayerMask.GetMask("Chopper");
        Life(go, 1f);
        return go;
    }

    static GameObject Gate()
    {
        GameObject go = Pooled("Gate");
        // Gate_Controller holds the renderer, which is created with no sprite. The gate lives 2.5
        // seconds.
        go.AddComponent<Gate_Controller>().Gate_Spr = SpriteOn(go, null);
        Life(go, 2.5f);
        return go;
    }

    static GameObject PlaneShadow()
    {
        GameObject go = Pooled("PlaneShadow");
        Plane plane = go.AddComponent<Plane>();
        plane.MySprite = SpriteOn(go, null);
        // The shadow's renderer starts empty, and Plane gets three sprites: PlaneShadow1 to
        // PlaneShadow3.
        plane.SprPlane = Sprites("PlaneShadow", 3);
        Life(go, 2f);
        return go;
    }

    static GameObject BombPlane()
    {
        GameObject go = Pooled("BombPlane");
        Box(go, 1f, 1f, true);
        Bomb bomb = go.AddComponent<Bomb>();
        // The bomb sprite is drawn on the Container child, not on the root.
        bomb.container = Obj("Container", go);
        SpriteOn(bomb.container, "Bomb");
        // The single "Fall" clip sends OnGround at 1 second, which is its full length. The object
        // lives 2 seconds.
        Anim(go, Clip("Fall", 1f).Event(1f, "OnGround"));
        Life(go, 2f);
        return go;
    }

    static GameObject PickUp(PickUpType type)
    {
        GameObject go = Pooled(PickUpName(type), "PickUp", GameConfig.PICKUP_LAYER);
        // This is the only prefab with gravity 1. Like enemies, its box is made without the
        // trigger flag.
        Body(go, 1f);
        Box(go, 0.5f, 0.5f);
        SpriteOn(go, PickUpName(type));
        go.AddComponent<PickUp>().Type = type;
        Life(go, 6f);
        return go;
    }

    static GameObject Enemy(string name, EnemyType type)
    {
        GameObject go = Pooled(name, GameConfig.ENEMY_TAG, GameConfig.ENEMY_LAYER);
        Body(go);
        // The car box is taller than it is wide (0.9 by 1.6). This builder adds no TimeToLive, so
        // no lifetime is set here.
        Box(go, 0.9f, 1.6f);
        SpriteOn(go, name);
        go.AddComponent<Car>().Type = type;
        HealthBarOf(go, 1f);
        return go;
    }

    static GameObject Chopper(string name, float angle)
    {
        GameObject go = Pooled(name, GameConfig.CHOPPER_TAG, LayerMask.NameToLayer("Chopper"));
        go.transform.localRotation = Quaternion.Euler(0, 0, angle);
        Box(go, 1.4f, 1.4f);
        Chopper chopper = go.AddComponent<Chopper>();
        chopper.Type = EnemyType.Chopper;
        // The shadow is offset by (0.3, -0.3) and is a sibling of Body. The rotor is a child of
        // Body, so it follows the body, and it spins at 720.
        chopper.BodyShadow = Obj("BodyShadow", go, new Vector3(0.3f, -0.3f, 0));
        SpriteOn(chopper.BodyShadow, "ChopperShadow");
        chopper.Body = Obj("Body", go);
        SpriteOn(chopper.Body, "Chopper");
        GameObject rotor = Obj("Rotor", chopper.Body);
        SpriteOn(rotor, "Rotor");
        rotor.AddComponent<RotateObject>().Speed = 720f;
        Gun gun = Obj("Gun", go).AddComponent<Gun>();
        // The muzzle sits 0.5 units above the Gun child.
        gun.Pos_Init_Bullet = Obj("Muzzle", gun.gameObject, new Vector3(0, 0.5f, 0)).transform;
        chopper.HealthBar_Script = HealthBarOf(go, 1f);
        Life(go, 14f);
        return go;
    }

    static GameObject Boss()
    {
        // The tank boss has the "Boss" tag on its root and keeps layer 0.
        GameObject go = Pooled("Boss", "Boss");
        Box(go, 2.5f, 2.5f);
        Boss boss = go.AddComponent<Boss>();
        // Enter moves the boss to local (0, 3.2, 0) over 2 seconds, then hands over to Move, a
        // 1-second loop.
        boss.Anim = Anim(go, Clip("Enter", 2f).MoveTo(new Vector3(0, 3.2f, 0)).Then("Move"), Clip("Move", 1f).Looping());
        boss.SpriteBody = SpriteOn(go, null);
        boss.ListSpriteBody = Sprites("TankBody", 6);
        boss.HealthGround = Obj("HealthGround", go);
        boss.HealthBar = HealthBarOf(boss.HealthGround, 1.6f);
        GameObject turret = Obj("Turret", go);
        boss.SpriteTurret = SpriteOn(turret, null);
        boss.ListSpriteTurret = Sprites("TankTurret", 6);
        boss.BossTurret = turret.AddComponent<Turret>();
        // The bullet start point is 1 unit below the turret. The turret's fire effect gets its own
        // 0.3-second clip.
        boss.BossTurret.BulletStart = Obj("BulletStart", turret, new Vector3(0, -1f, 0)).transform;
        GameObject fire = Obj("Fire", turret);
        boss.BossTurret.AnimEffectFire = Anim(fire, Clip("Fire", 0.3f));
        return go;
    }

    static GameObject BossPlane()
    {
        GameObject go = Pooled("BossPlane");
        // Unlike the tank boss, the root here only carries Pooled's setup. The Boss tag, collider,
        // sprite and BossPlane component all go on the "Plane" child.
        GameObject body = Obj("Plane", go);
        body.tag = "Boss";
        Box(body, 3f, 2f);
        SpriteOn(body, "BossPlane");
        BossPlane plane = body.AddComponent<BossPlane>();
        plane.Shadow = Obj("Shadow", body);
        SpriteOn(plane.Shadow, "BossPlaneShadow");
        plane.GroundHealth = Obj("GroundHealth", body);
        plane.HealthBar = HealthBarOf(plane.GroundHealth, 1.4f);
        GameObject gun = Obj("Gun", body);
        plane.Gun = gun.AddComponent<BossPlaneGunShip>();
        plane.Gun.ShootPosition = Obj("ShootPosition", gun, new Vector3(0, -1f, 0)).transform;
        // The rocket points sit 1.2 units to either side of the gun and the shoot point 1 unit
        // below it. ShadowGun hangs under the Shadow child instead.
        plane.Gun.RocketPositionLeft = Obj("RocketLeft", gun, new Vector3(-1.2f, 0, 0)).transform;
        plane.Gun.RocketPositionRight = Obj("RocketRight", gun, new Vector3(1.2f, 0, 0)).transform;
        plane.Gun.ShadowGun = Obj("ShadowGun", plane.Shadow).transform;
        return go;
    }

    static GameObject Revice()
    {
        GameObject go = Pooled("Revice");
        SpriteOn(go, "Revive");
        go.AddComponent<Revice>();
        // The clip sends PlaySoundExplosion at 0.3 seconds and Revival at 1 second.
        Animator animator = Anim(go, Clip("Revive", 1f).Event(0.3f, "PlaySoundExplosion").Event(1f, "Revival"));
        // Unscaled time lets this animation run even while Time.timeScale is 0.
        animator.unscaledTime = true;
        return go;
    }
}
