/*
 * Collects the game's tuning numbers and the string names shared across scripts: speeds, score
 * rates, Unity layer indices, object and pickup names, upgrade keys, prices and spawn weights.
 * Nearly every member is a const, so its value is built into each script that reads it. Only
 * DistanceShowBoss and MyColor are static fields that can change while the game runs. The class
 * holds no methods and no instance state, and nothing in it depends on call order.
 */
using UnityEngine;

public class GameConfig
{
    public const float
        BG_DEFAULT_SPEED        = 0.8f,
        BOOST_SPEED_FACTOR      = 7f,
        SPEED_EXPLOSION_DEFAULT = 3f,
        SPEED_EXPLOSION_BOOST   = 10f;

    /// <summary>
    /// Unlike its neighbours this is a mutable static, so any script may change it during a run,
    /// and every reader sees the same current value.
    /// </summary>
    public static int 
        DistanceShowBoss = 1500;
    public const int
        SCORE_PER_SECOND = 8;

    public const float
        ENEMY_BOOST_SPEED   = 20f,
        SPEED_HAZARD_DEFAULT = 8f;

    public const float 
        BULLET_TIME_TO_SHOOT = 0.1f,
        BULLET_SPEED         = 12f;

    public const int BULLET_LAYER       = 10;
    public const string 
        BULLET_TAG              = "Bullet",
        BULLET_MAIN             = "BulletMain",
        BULLET_SIDEWEAPON       = "BulletSideWeapon",
        TANK_BULLET             = "TankBullet",
        PLANE_BULLET            = "PlaneBullet",
        ROCKET_PLANE            = "RocketPlane";

    public const float  ENEMY_SPEED         = 2f;
    /// <summary>
    /// BULLET_LAYER, ENEMY_LAYER, PLAYER_LAYER and PICKUP_LAYER are Unity layer indices (0 to 31)
    /// compared directly with GameObject.layer, as PowerUpBoost does with ENEMY_LAYER. To test one
    /// against a LayerMask, shift it: 1 &lt;&lt; 9 = 512 for enemies.
    /// </summary>
    public const int    ENEMY_LAYER         = 9;
    public const string 
        ENEMY_TAG               = "Enemy",
        CHOPPER_TAG             = "Chopper",   
        ENEMY_DEAD              = "CarExplosion",
        ENEMY_DEAD_NEIGHBOR     = "BigExplosion";
    
    public const float  ENEMY_ADDFORCE_Y    = 0.7f;

    /// <summary>
    /// PLAYER_TAG and PLAYER_NAME share the same value but are separate constants, so the tag and
    /// the object name can be changed independently.
    /// </summary>
    public const int    PLAYER_LAYER    = 8;
    public const string 
        PLAYER_TAG      = "Player",
        PLAYER_NAME     = "Player";

    public const int    MAX_LEVEL = 10;

    public const int    PICKUP_LAYER        = 11;
    public const float 
        PICKUP_SPEED        = 8f,
        PICKUP_ADDFORCE_X   = 100f,
        PICKUP_ADDFORCE_Y   = 600f,
        TIME_USE_SCORE_FACTOR_PICKUP    = 10f;

    public const string
        PICKUP_COIN     = "PickupCoin",
        PICKUP_COIN_10  = "PickupCoin10",
        PICKUP_SCORE_X2 = "PickUpScoreX2",
        PICKUP_SCORE_X3 = "PickUpScoreX3",
        PICKUP_SCORE_X4 = "PickUpScoreX4",
        PICKUP_SCORE_X5 = "PickUpScoreX5",
        PICKUP_REPAIRHEALTH = "PickUpRepairHealth",
        PICKUP_BULLET_X2    = "PickUpBulletX2",
        PICKUP_IMMORTAL     = "PickUpImmortal",
        PICKUP_MAGNET       = "PickUpMagnet",
		PICKUP_DOUBLESHOOT  = "PickUpDoubleShoot" ;

    public const string GATE                    = "Gate";
    public const string EFFECT_BOOST            = "EffectBoost";
    public const string EFFECT_MAGNET           = "EffectMagnet";
    public const string EFFECT_SCORE_MULT       = "EffectScoreMult";
    /// <summary>
    /// The value is spelled EffectAmor, and any lookup must use this exact string rather than the
    /// member name.
    /// </summary>
    public const string EFFECT_ARMOR            = "EffectAmor";
    public const string IMMORTAL_EXPLOSION      = "ImmortalExplosion";
    public const string EXPLOSION_RED           = "ExplosionRed";
    public const string OBSTACLE_WARNING        = "Warning";
    public const string OBSTACLE_ROCKET         = "Rocket";
    public const string OBSTACLE_ROAD           = "RoadObstacleSnow";

    //upgrade
    public const string
        UPGRADE_MAINWEAPON  = "MainWeapon",
        UPGRADE_SIDEWEAPON  = "SideWeapon",
        UPGRADE_ARMOR       = "Armor";
    
    //upgrade item
    public const string
        UPGRADE_ITEM_BOOST      = "Boost",
        UPGRADE_ITEM_MAGNET     = "Magnet",
        UPGRADE_ITEM_MULFACTOR  = "Mulfactor",
        UPGRADE_ITEM_HP         = "Hp",
        UPGRADE_ITEM_DOUBLESHOOT = "DoubleShoot";

    //boss
    public const string BOSS_BULLET_TAG = "BossBullet";
    public const int MAX_BOSS = 10;

    //enemy
    public const string ENEMY_BULLET_TAG = "EnemyBullet";
    public const string PLANE = "PlaneShadow";
    public const string BOMB = "BombPlane";
    public const string TextScore = "TextScore";
    public const string TextMulFactor = "TextMulFactor";
    /// <summary>
    /// ItemLeaderBoard parses this with ColorUtility.TryParseHtmlString to tint the local player's
    /// row, so it must stay a '#'-prefixed hex colour string. Because it is static and not const,
    /// it can be reassigned at runtime.
    /// </summary>
    public static string MyColor = "#5DC634FF";

    //level UI tutorial
    public const string KEY_TUTORIAL_MENU = "TutorialMenu";

    public const int VIDEO_BONUS = 100;
    public const int BONUS_KILL_BOSS = 500;

	//packname
	public const int IAP_PACK1 = 7000;
	public const int IAP_PACK2 = 18000;
	public const int IAP_PACK3 = 50000;
	public const int IAP_PACK4 = 120000;
    public const string PACKAGE_NAME = "com.pelvotec.dev.riotroadfightfull";

    //manage ratio spawn item
    public const int RATIO_SPAWN_ITEM_COIN = 80;
    /// <summary>
    /// Together with RATIO_SPAWN_ITEM_COIN, the item weights add up to 80+5+3+1+1+1+1+2+1+2 = 97,
    /// not 100.
    /// </summary>
    public const int RATIO_SPAWN_ITEM_GOLD = 5;
    public const int RATIO_SPAWN_ITEM_MAGNET = 3;
    public const int RATIO_SPAWN_ITEM_SCORE_X2 = 1;
    public const int RATIO_SPAWN_ITEM_SCORE_X3 = 1;
    public const int RATIO_SPAWN_ITEM_SCORE_X4 = 1;
    public const int RATIO_SPAWN_ITEM_SCORE_X5 = 1;
    public const int RATIO_SPAWN_ITEM_REPAIRHEALTH = 2;
    public const int RATIO_SPAWN_ITEM_IMMORTAL = 1;
    public const int RATIO_SPAWN_ITEM_DOUBLESHOOT = 2;
    //end item

    //manage ratio spawn obstacle
    public const int
        DISTANCE_PLUS_ROCKET    = 300,
        DISTANCE_PLUS_HAZARD    = 250,
        DISTANCE_PLUS_SPEEDGAME = 200;

    //manage random armor truck
    public const int
        ARMORED_TRUCK_MIN = 3,
        ARMORED_TRUCK_MAX = 7;

    //CONFIG BULLET SPAWN
    public const int MAX_SPAWN_BULLET = 5;

    //CONFIG OBSTACLE SPAWN
    public const int MAX_SPAWN_OBSTACLE = 5;

    //SHOW RATE GAME
    public const string KEY_SHOW_RATE_GAME = "RateGame";


    //PRE BULLET
    public const string BULLET_ENEMY = "BulletEnemy";

    //NAME ENEMY BASIC
    public const string NAME_ENEMY_CHOPPER_LEFT = "ChopperLeft";

    public const string NAME_ENEMY_CHOPPER_RIGHT = "ChopperRight";

}
