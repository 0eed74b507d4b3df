/*
 * Build creates the gameplay scene's objects in one pass and wires references between them. The
 * HUD, pause, game-over, save-me, notify and boss-remind panels plus the tutorial are stored on
 * InGameManager. The player is then built against the HUD so it can reach the coin text's
 * animator, and the enemy generator gets spawn lanes, chopper points, enemy prefabs and the
 * tutorial and remind objects. Order matters: the game-over panel must exist before the save-me
 * panel and the back list read it, and the manager's panels before the generator.
 * FunctionButtonBack is given only the in-game state list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using static Build;

/// <summary>
/// Lays out the game scene the way its scene file would: camera, road, the bottom destroyer zone,
/// the in-game UI under InGameManager, the player's car and drone, and the enemy generator.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// The main menu's Play button loads the scene under this name.
    /// </summary>
    public const string Name = "GamePlay";

    public static void Build()
    {
        // A z of -10 puts the camera in front of content placed at z 0.
        GameObject camera = Obj("Main Camera", null, new Vector3(0, 0, -10));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographic = true;

        GameObject road = Obj("Road");
        // Stretches the road to 6 by 10.7 units.
        road.transform.localScale = new Vector3(6f, 10.7f, 1f);
        road.AddComponent<MeshRenderer>();
        road.AddComponent<QuadBackground>();

        // Placed at y -7.5, below where the lanes spawn, as a trigger strip 20 units wide and 1
        // tall.
        GameObject destroyer = Obj("Destroyer", null, new Vector3(0, -7.5f, 0));
        Box(destroyer, 20f, 1f, true);
        destroyer.AddComponent<Destroyer>();

        Obj("FPS").AddComponent<FPSDisplay>();

        InGameManager manager = Obj("InGameManager").AddComponent<InGameManager>();
        GameObject ui = manager.gameObject;
        manager.PanelGameHud = Hud(ui, manager);
        GameObject pauseRoot = Obj("PauseRoot", ui);
        SetState(pauseRoot, State.GamePause);
        manager.PanelGamePause = PausePanel(pauseRoot, manager);
        // Taken from the pause panel just built; PausePanel's Anim call is what added that
        // Animator.
        manager.AnimPause = manager.PanelGamePause.GetComponent<Animator>();
        manager.PanelGameOver = GameOverPanel(ui);
        // The save-me panel is handed the game-over object, so it has to be built after it.
        manager.PanelSaveMe = SaveMePanel(ui, manager.PanelGameOver.gameObject);
        // NotifyPanel returns the panel object. Its child 0 is the Content that EffectContent
        // made, and that Content holds the NotifyInfo.
        manager.PanelNotifyInfo = MainMenuScene.NotifyPanel(ui).transform.GetChild(0).GetComponent<NotifyInfo>();
        // The content's parent is the panel, so this hides the whole notify panel at start.
        manager.PanelNotifyInfo.transform.parent.gameObject.SetActive(false);
        manager.PanelBossRemindFriendly = RemindPanel(ui);
        manager.Tutorial = Obj("Tutorial", ui);
        Txt(manager.Tutorial, "TxtHint", "Hold anywhere to drive and shoot.");
        Btn(manager.Tutorial, "BtnPlay", manager.HideTutorialPlay);

        PlayerController player = Player(manager.PanelGameHud);
        GameObject drone = Obj("Drone", null, new Vector3(-0.8f, -4.5f, 0));
        SpriteOn(drone, "Drone");
        DroneController droneController = drone.AddComponent<DroneController>();
        // PosLeft is a child of the player, 0.8 to its left, so it moves with the car.
        droneController.Player = player.gameObject;
        droneController.Player_Pos_Left = Obj("PosLeft", player.gameObject, new Vector3(-0.8f, 0, 0));

        EnemyGenerator generator = Obj("EnemyGenerator").AddComponent<EnemyGenerator>();
        // Five lanes at y 7 with x at -2.2, -1.1, 0, 1.1 and 2.2; for i = 3 that gives -2.2 + 3.3
        // = 1.1.
        for (int i = 0; i < 5; i++)
        {
            generator.SpawnPos.Add(Obj("Lane" + i, generator.gameObject, new Vector3(-2.2f + 1.1f * i, 7f, 0)));
        }
        // A copy of the list, then reversed, so it holds the same lane objects ordered Lane4 down
        // to Lane0.
        generator.SpawnPosRevese = new List<GameObject>(generator.SpawnPos);
        generator.SpawnPosRevese.Reverse();
        // The two chopper points sit at x -5 and x 5.
        generator.List_Spawn_pos_Chopper = new GameObject[] {
            Obj("ChopperLeft", generator.gameObject, new Vector3(-5f, 0.36f, 0)),
            Obj("ChopperRight", generator.gameObject, new Vector3(5f, 0.36f, 0)) };
        generator.ObjPositionWarning = Obj("Warning", generator.gameObject, new Vector3(0, 4.6f, 0));
        // Each name in Prefabs.Enemies is loaded from Resources. Any name that fails to load
        // leaves a null slot.
        generator.EnemiesName = System.Array.ConvertAll(Prefabs.Enemies, n => Resources.Load(n) as GameObject);
        generator.Tutorial = manager.Tutorial;
        generator.Remind_Boss = manager.PanelBossRemindFriendly.gameObject;

        FunctionButtonBack back = Obj("FunctionButtonBack").AddComponent<FunctionButtonBack>();
        // An empty array, because the menu list has nothing to track in this scene.
        back.ListStateObject = new GameObject[0];
        // Topmost first: the first active one names the state.
        back.ListStateObjectInGame = new GameObject[] { manager.PanelGameOver.PanelRateGame, manager.PanelGameOver.gameObject,
            manager.PanelSaveMe, pauseRoot, manager.PanelGameHud.gameObject };
    }

    static GameHud Hud(GameObject ui, InGameManager manager)
    {
        GameObject go = Obj("GameHud", ui);
        // The HUD carries the GameHub state that the last back-list entry reports.
        SetState(go, State.GameHub);
        go.AddComponent<EventTrigger>();
        GameHud hud = go.AddComponent<GameHud>();
        hud.PlayerHealth = Img(go, "HealthBar", "HealthBar");
        hud.TxtPlayerScore = Txt(go, "TxtScore");
        // The Distance clip is set to loop, but its Animator starts disabled.
        hud.TxtPlayerScore.gameObject.AddComponent<Animator>().Clip(Clip("Distance", 0.5f).Looping()).enabled = false;
        hud.TxtPlayerCoin = Txt(go, "TxtCoin");
        // Popup plays for 0.3 s and then moves to Idle. The trigger named "Popup" maps to that
        // clip.
        Animator coin = Anim(hud.TxtPlayerCoin.gameObject, Clip("Idle"), Clip("Popup", 0.3f).Then("Idle"));
        coin.triggers["Popup"] = "Popup";
        hud.NeedleVelocity = Img(go, "Needle", "Needle").gameObject;
        // Each switch clip hands over to its steady clip: VelocitySwitchFast to VelocityFast, and
        // VelocitySwitchNormal to VelocityNormal.
        Anim(hud.NeedleVelocity, Clip("VelocityNormal"), Clip("VelocitySwitchFast").Then("VelocityFast"), Clip("VelocityFast"),
            Clip("VelocitySwitchNormal").Then("VelocityNormal"));
        hud.ObjNotifi = Txt(go, "Notify", "Boss incoming").gameObject;
        Btn(go, "BtnPause", manager.ShowGamePause);
        return hud;
    }

    static GamePause PausePanel(GameObject pauseRoot, InGameManager manager)
    {
        GameObject go = Obj("PanelGamePause", pauseRoot);
        GamePause pause = go.AddComponent<GamePause>();
        DeactiveObject hide = go.AddComponent<DeactiveObject>();
        // Hiding lists pauseRoot, so closing the panel deactivates the whole pause state, not just
        // the panel.
        hide.ListObjs = new GameObject[] { pauseRoot };
        hide.IsInGame = true;
        hide.ObjActive = Obj("Sparkles", go);
        hide.ObjActive.AddComponent<ParticleSystem>();
        hide.ObjActive.AddComponent<UnscaledTimeParticle>();
        // Show fires PlayParticleUnscaleTime as it starts. At 0.3 s, the end of Resume, that clip
        // fires BtnResume and then DeactiveListGameObject.
        Animator animator = Anim(go, Clip("Show", 0.3f).Event(0f, "PlayParticleUnscaleTime"),
            Clip("Resume", 0.3f).Event(0.3f, "BtnResume").Event(0.3f, "DeactiveListGameObject"));
        // The pause clips run on unscaled time, so they advance by real time whatever the game's
        // time scale is.
        animator.unscaledTime = true;
        pause.SliderSound = Sld(go, "SliderSound", pause.SetVolumeSound, pause.SoundTouchDown, pause.SoundTouchUp);
        pause.SliderMusic = Sld(go, "SliderMusic", pause.SetVolumeMusic, pause.MusicTouchDown, pause.MusicTouchUp);
        pause.ToggleSound = Tgl(go, "ToggleSound", pause.TurnOnOffSound);
        pause.ToggleMusic = Tgl(go, "ToggleMusic", pause.TurnOnOffMusic);
        pause.SoundBg = Img(pause.ToggleSound.gameObject, "SoundBg", "SoundOff").gameObject;
        pause.SoundCheck = Img(pause.ToggleSound.gameObject, "SoundCheck", "SoundOn").gameObject;
        pause.MusicBg = Img(pause.ToggleMusic.gameObject, "MusicBg", "MusicOff").gameObject;
        pause.MusicCheck = Img(pause.ToggleMusic.gameObject, "MusicCheck", "MusicOn").gameObject;
        Btn(go, "BtnResume", manager.HideGamePause);
        // Restart first calls the pause handler and then deactivates pauseRoot.
        Btn(go, "BtnRestart", pause.BtnRestart, () => pauseRoot.SetActive(false));
        Btn(go, "BtnHome", pause.BtnGoHome);
        return pause;
    }

    static GameOver GameOverPanel(GameObject ui)
    {
        // Game over starts hidden.
        GameObject go = Obj("PanelGameOver", ui, false);
        SetState(go, State.GameOver);
        GameOver gameOver = go.AddComponent<GameOver>();
        Txt(go, "TxtTitle", "Game Over");
        Btn(go, "BtnHome", gameOver.BtnBack);
        // The rate panel lives inside game over and starts hidden. It carries its own state and
        // heads the back list.
        gameOver.PanelRateGame = Obj("PanelRateGame", go, false);
        SetState(gameOver.PanelRateGame, State.PanelRateGame);
        Txt(gameOver.PanelRateGame, "TxtMessage", "Enjoying the ride? Rate us!");
        Btn(gameOver.PanelRateGame, "BtnClose", gameOver.HidePanelRateGame);
        return gameOver;
    }

    static GameObject SaveMePanel(GameObject ui, GameObject gameOver)
    {
        GameObject go = Obj("PanelSaveMe", ui, false);
        SetState(go, State.PanelSaveMe);
        SaveMe saveMe = go.AddComponent<SaveMe>();
        saveMe.Panel_Gameover = gameOver;
        saveMe.Txt_Coin = Txt(go, "TxtCoin");
        saveMe.Time_CountDown = Img(go, "ImgCountDown", "Clock");
        saveMe.Bt_Save = Btn(go, "BtnSave", saveMe.ButtonSave);
        // A 5 s countdown on unscaled time; Clock_Count_Down fires at its end.
        Animator clock = Anim(go, Clip("CountDown", 5f).Event(5f, "Clock_Count_Down"));
        clock.unscaledTime = true;
        return go;
    }

    static BossRemindFriendly RemindPanel(GameObject ui)
    {
        GameObject go = Obj("BossRemindFriendly", ui);
        BossRemindFriendly remind = go.AddComponent<BossRemindFriendly>();
        remind.imgGirl = Img(go, "ImgGirl", "Girl");
        remind.imgBoss = Img(go, "ImgBoss", "BossFace");
        remind.txtMessage = Txt(go, "TxtMessage", "Watch out, a boss waits down the road!");
        // The Animator gets the Hidden, RemindFriendly and RemindFriendlyOut clips, in that order.
        remind.animator = Anim(go, Clip("Hidden"), Clip("RemindFriendly", 0.5f), Clip("RemindFriendlyOut", 0.5f));
        return remind;
    }

    static PlayerController Player(GameHud hud)
    {
        GameObject go = Obj("Player");
        // Tag and layer come from GameConfig.
        go.tag = GameConfig.PLAYER_TAG;
        go.layer = GameConfig.PLAYER_LAYER;
        Box(go, 0.8f, 1.4f);
        go.AddComponent<Rigidbody2D>();
        PlayerController player = go.AddComponent<PlayerController>();
        // The body starts with the CarGreen sprite, the first of the menu's CarSprites.
        player.carBody = SpriteOn(Obj("Body", go), "CarGreen");
        player.PlayerHurt = Obj("PlayerHurt", go, false);
        SpriteOn(player.PlayerHurt, "PlayerHurt");
        // Each part row holds four hidden images, named from MainWeaponLevel0 to MainWeaponLevel3
        // and likewise for the other rows.
        player.MainWeaponLevel = Row(go, "MainWeaponLevel", 4, "MainWeaponPart", false);
        player.SideWeaponLevel = Row(go, "SideWeaponLevel", 4, "SideWeaponPart", false);
        player.ArmorLevel = Row(go, "ArmorLevel", 4, "ArmorPart", false);
        // The player reaches the HUD coin text's Animator, which is why Hud runs before Player.
        player.AnimTextCoin = hud.TxtPlayerCoin.GetComponent<Animator>();
        player.GameHud_Script = hud;
        player.SprMulfactorX2 = Spr("MulfactorX2");
        player.SprMulfactorX3 = Spr("MulfactorX3");
        player.SprMulfactorX4 = Spr("MulfactorX4");
        player.SprMulfactorX5 = Spr("MulfactorX5");
        return player;
    }
}
