/*
 * Build makes the menu camera, a BattleManager whose ResourceManager arrays are filled per enum
 * value, and then the UIMainMenu root with every panel. Panel helpers return the object the
 * MainMenu stores. The single not-enough-money popup is made first and handed to the upgrade,
 * pickup, paint and road shops. The main-menu buttons are bound only after every panel exists,
 * since their handlers and lambdas refer to those panels. FunctionButtonBack is filled last with
 * the menu panels, topmost first. NotifyPanel is public because the game scene builds its notify
 * panel with it too.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using static Build;

/// <summary>
/// Lays out the "MainMenu" scene the way its scene file would: the camera, the BattleManager with
/// its resources, and the UIMainMenu root with every panel, its fields, buttons and clips.
/// </summary>
public static class MainMenuScene
{
    /// <summary>
    /// Order is green, red, orange, blue. Entry 0 is the intro's starting sprite, and IntroGame
    /// receives all four in this order.
    /// </summary>
    public static readonly string[] CarSprites = { "CarGreen", "CarRed", "CarOrange", "CarBlue" };

    public static void Build()
    {
        GameObject camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        // Unlike the game scene's camera, this one is not set orthographic.
        camera.AddComponent<Camera>();

        BattleManagerObject();

        GameObject root = Obj("UIMainMenu");
        MainMenu menu = root.AddComponent<MainMenu>();
        // The analytics component sits on a child of the menu root.
        menu.googleAnalytics = Obj("GoogleAnalytics", root).AddComponent<GoogleAnalyticsV4>();
        Obj("UnityAdsControl").AddComponent<UnityAdsControl>();
        Obj("FacebookManager").AddComponent<FacebookManager>();

        // One not-enough-money popup serves every shop panel.
        GameObject notEnough = Obj("AniNotEnough", root, false);
        // ClosingPanel returns the popup's Animator, which closes with its "Hide" clip. The
        // content is made without refreshesBack, so it gets no DeactiveObject of its own.
        menu.AniNotEnough = ClosingPanel(notEnough, "Hide", State.PopupNotEnoughMoney);
        GameObject notEnoughContent = EffectContent(notEnough);
        Txt(notEnoughContent, "TxtMessage", "Not enough coins");
        Btn(notEnoughContent, "BtnClose", menu.ButtonBackNotEnough);

        // The main panel is the only large panel that starts active without going through
        // ClosingPanel or EffectContent.
        menu.PanelMainMenu = Obj("PanelMainMenu", root);
        SetState(menu.PanelMainMenu, State.PanelMainMenu);
        menu.PanelSetting = SettingPanel(root);
        // The menu is passed in so the upgrade panel's video button can call the menu's own video
        // handler.
        menu.Upgrade = UpgradePanel(root, menu, notEnough);
        // The pickup panel is kept only in this local variable; the main-menu button and the back
        // list reach it through that.
        GameObject pickups = PickupPanel(root, notEnough);
        menu.PanelPaintShop = PaintShop(root, notEnough);
        menu.PanelRoadShop = RoadShopPanel(root, notEnough);
        // The menu is passed so the shop's close and video buttons use MainMenu handlers.
        menu.PanelShop = ShopPanel(root, menu);
        menu.PanelNotifyInfo = NotifyPanel(root);
        menu.Intro = IntroCar(root);

        menu.PanelAbout = Obj("PanelAbout", root);
        // About closes with its FadeOut clip, which ends by calling Deactive.
        ClosingPanel(menu.PanelAbout, "FadeOut", State.PanelAbout);
        Txt(menu.PanelAbout, "TxtAbout", "Road combat: drive, shoot, survive.");
        Btn(menu.PanelAbout, "BtnClose", menu.CloseAbout);

        GameObject main = menu.PanelMainMenu;
        // The lambda loads the gameplay scene by GameScene.Name.
        Btn(main, "BtnPlay", () => menu.LoadLevel(GameScene.Name));
        Btn(main, "BtnUpgrade", menu.ShowUpgrade);
        // Pickups opens by direct activation rather than through a MainMenu method.
        Btn(main, "BtnPickups", () => pickups.SetActive(true));
        Btn(main, "BtnSetting", menu.ShowSetting);
        Btn(main, "BtnShop", menu.ShowShopIAP);
        Btn(main, "BtnRoadShop", menu.ShowRoadShop);
        Btn(main, "BtnVideo", menu.ButtonShowVideo);
        Btn(main, "BtnLeaderboard", menu.ButtonShowLeaderboard);
        Btn(main, "BtnAbout", menu.ShowAbout);
        Btn(main, "BtnRate", menu.BtnShowRate);
        Btn(main, "BtnMoreGame", menu.ButtonMoreGame);
        Btn(main, "BtnLoginFB", menu.LoginFB);
        Btn(main, "BtnShareFB", menu.ShareFB);
        Btn(main, "BtnExit", menu.ExitGame);

        // The tutorial starts hidden. Its own DeactiveObject receives the Skip clip's Deactive
        // event at 0.25 s.
        menu.Tutorial = Obj("Tutorial", root, false);
        Tutorial tutorial = menu.Tutorial.AddComponent<Tutorial>();
        menu.Tutorial.AddComponent<DeactiveObject>();
        tutorial.Anim = Anim(menu.Tutorial, Clip("Show"), Clip("Skip").Event(0.25f, "Deactive"));
        // Maps the "Skip" trigger to the Skip clip.
        tutorial.Anim.triggers["Skip"] = "Skip";
        Txt(menu.Tutorial, "TxtHint", "Hold to drive and shoot. Upgrade your car between runs.");
        Btn(menu.Tutorial, "BtnSkip", tutorial.ButtonSkip);

        // The fill panel starts hidden and has no children.
        menu.PanelFill = Obj("PanelFill", root, false);
        menu.leaderboard = LeaderBoardPanel(root);

        // The login panel starts hidden and offers a login button and a close button.
        menu.Panel_Login = Obj("Panel_Login", root, false);
        Txt(menu.Panel_Login, "TxtMessage", "Sign in to see the leaderboard");
        Btn(menu.Panel_Login, "BtnLogin", menu.ActionLogin);
        Btn(menu.Panel_Login, "BtnClose", menu.Action_Close_Panel_Login);

        GameObject cross = Obj("CrossPromotion", root);
        CrossPromotionController promotion = cross.AddComponent<CrossPromotionController>();
        // The file name and the default entry are given to the cross-promotion controller.
        promotion.LinkFile = "CrossPromotion.json";
        promotion.crossPromotion = new CrossPromotion { TitleGame = "Cross promotion", LinkDownloadAndroid = "market://details?id=com.example.crosspromotion" };
        promotion.imgBG = Img(cross, "ImgBG", "CrossPromotionBG");
        Btn(cross, "BtnDownload", promotion.ButtonDownload);
        Btn(cross, "BtnClose", promotion.ButtonClose);

        FunctionButtonBack back = Obj("FunctionButtonBack").AddComponent<FunctionButtonBack>();
        // Topmost first: the first active one names the state.
        back.ListStateObject = new GameObject[] { notEnough, menu.Upgrade.GetComponent<Upgrade>().PopupUpgrade, pickups,
            menu.PanelPaintShop, menu.Upgrade, menu.PanelSetting, menu.PanelRoadShop, menu.PanelShop, menu.PanelAbout, menu.PanelMainMenu };
        // An empty array, because the in-game list has nothing to track in the menu.
        back.ListStateObjectInGame = new GameObject[0];
    }

    /// <summary>
    /// Creates the BattleManager, adds a ResourceManager on the same object and links it as
    /// battle.resources. It then fills the resource arrays, one entry per enum value.
    /// </summary>
    static void BattleManagerObject()
    {
        GameObject go = Obj("BattleManager");
        BattleManager battle = go.AddComponent<BattleManager>();
        ResourceManager res = go.AddComponent<ResourceManager>();
        battle.resources = res;

        List<StructCar> uiCars = new List<StructCar>(), cars = new List<StructCar>(), buttonCars = new List<StructCar>();
        foreach (CarColorEnum color in System.Enum.GetValues(typeof(CarColorEnum)))
        {
            // None and Default are skipped, so only real colours get car sprites.
            if (color == CarColorEnum.None || color == CarColorEnum.Default)
            {
                continue;
            }
            // Sprite names are a prefix plus the enum member name, so each colour gets a UICar,
            // Car and ButtonCar sprite.
            uiCars.Add(new StructCar { type = color, sprite = Spr("UICar" + color) });
            cars.Add(new StructCar { type = color, sprite = Spr("Car" + color) });
            buttonCars.Add(new StructCar { type = color, sprite = Spr("ButtonCar" + color) });
        }
        List<StructRoad> roads = new List<StructRoad>(), uiRoads = new List<StructRoad>(), buttonRoads = new List<StructRoad>(), gates = new List<StructRoad>();
        List<StructMaterialRoad> materials = new List<StructMaterialRoad>();
        List<structRoadObstacle> obstacles = new List<structRoadObstacle>();
        // Every RoadEnum member is used here, with no members skipped as there are for cars.
        foreach (RoadEnum road in System.Enum.GetValues(typeof(RoadEnum)))
        {
            roads.Add(new StructRoad { type = road, sprite = Spr("Road" + road) });
            uiRoads.Add(new StructRoad { type = road, sprite = Spr("UIRoad" + road) });
            buttonRoads.Add(new StructRoad { type = road, sprite = Spr("ButtonRoad" + road) });
            gates.Add(new StructRoad { type = road, sprite = Spr("Gate" + road) });
            materials.Add(new StructMaterialRoad { type = road, material = new Material("Road" + road) });
            // The obstacle prefab path comes from Prefabs.RoadObstacle. A road whose prefab fails
            // to load gets a null obj.
            obstacles.Add(new structRoadObstacle { type = road, obj = Resources.Load(Prefabs.RoadObstacle(road)) as GameObject });
        }
        // Field names are passed as strings, so a renamed ResourceManager field is not caught when
        // compiling.
        UnityEngine.Engine.SetField(res, "m_SpriteUICars", uiCars.ToArray());
        UnityEngine.Engine.SetField(res, "m_SpriteCars", cars.ToArray());
        UnityEngine.Engine.SetField(res, "m_SpriteButtonCars", buttonCars.ToArray());
        UnityEngine.Engine.SetField(res, "m_SpriteRoads", roads.ToArray());
        UnityEngine.Engine.SetField(res, "m_SpriteUIRoads", uiRoads.ToArray());
        UnityEngine.Engine.SetField(res, "m_SpriteButtonRoads", buttonRoads.ToArray());
        UnityEngine.Engine.SetField(res, "m_MaterialRoads", materials.ToArray());
        UnityEngine.Engine.SetField(res, "m_RoadObstacles", obstacles.ToArray());
        // The enemies array is left empty.
        UnityEngine.Engine.SetField(res, "m_Enemies", new structRoadObstacle[0]);
        UnityEngine.Engine.SetField(res, "m_Gates", gates.ToArray());
        // Three medals, each tied to its own sprite: Gold, Silver and Copper.
        UnityEngine.Engine.SetField(res, "m_Medals", new StructMedal[] {
            new StructMedal { type = MedalEnum.Gold, sprite = Spr("MedalGold") },
            new StructMedal { type = MedalEnum.Silver, sprite = Spr("MedalSilver") },
            new StructMedal { type = MedalEnum.Copper, sprite = Spr("MedalCopper") } });
        // The ItemBuy prefab is loaded from Resources; a failed load leaves the field null.
        res.itemBuyReference = Resources.Load("ItemBuy") as GameObject;
    }

    /// <summary>
    /// Same sliders, toggles and on/off images as the pause panel. This panel closes with a "Close"
    /// clip that ends in Deactive.
    /// </summary>
    static GameObject SettingPanel(GameObject root)
    {
        GameObject panel = Obj("PanelSetting", root);
        Setting setting = panel.AddComponent<Setting>();
        ClosingPanel(panel, "Close", State.PanelSetting);
        setting.SliderSound = Sld(panel, "SliderSound", setting.SetVolumeSound, setting.SoundTouchDown, setting.SoundTouchUp);
        setting.SliderMusic = Sld(panel, "SliderMusic", setting.SetVolumeMusic, setting.MusicTouchDown, setting.MusicTouchUp);
        setting.ToggleSound = Tgl(panel, "ToggleSound", setting.TurnOnOffSound);
        setting.ToggleMusic = Tgl(panel, "ToggleMusic", setting.TurnOnOffMusic);
        setting.SoundBg = Img(setting.ToggleSound.gameObject, "SoundBg", "SoundOff").gameObject;
        setting.SoundCheck = Img(setting.ToggleSound.gameObject, "SoundCheck", "SoundOn").gameObject;
        setting.MusicBg = Img(setting.ToggleMusic.gameObject, "MusicBg", "MusicOff").gameObject;
        setting.MusicCheck = Img(setting.ToggleMusic.gameObject, "MusicCheck", "MusicOn").gameObject;
        Btn(panel, "BtnClose", setting.BtnClose);
        return panel;
    }

    static GameObject UpgradePanel(GameObject root, MainMenu menu, GameObject notEnough)
    {
        // Unlike the pickup panel, the upgrade panel starts active.
        GameObject panel = Obj("Upgrade", root);
        Upgrade upgrade = panel.AddComponent<Upgrade>();
        ClosingPanel(panel, "Close", State.PanelUpgrade);
        upgrade.SprEnable = Spr("LevelOn");
        // Three rows of ten level slots start with the LevelOff sprite; SprEnable holds the lit
        // sprite.
        upgrade.MainWeaponLevel = Row(panel, "MainWeaponLevel", 10, "LevelOff");
        upgrade.SideWeaponLevel = Row(panel, "SideWeaponLevel", 10, "LevelOff");
        upgrade.ArmorLevel = Row(panel, "ArmorLevel", 10, "LevelOff");
        // Four hidden parts per stat, matching the part rows on the gameplay car.
        upgrade.MainWeaponMapToCar = Row(panel, "MainWeaponMapToCar", 4, "MainWeaponPart", false);
        upgrade.SideWeaponMapToCar = Row(panel, "SideWeaponMapToCar", 4, "SideWeaponPart", false);
        upgrade.ArmorMapToCar = Row(panel, "ArmorMapToCar", 4, "ArmorPart", false);
        upgrade.InfoCar = Img(panel, "InfoCar");
        upgrade.TxtCurrentCoin = Txt(panel, "TxtCoin");
        upgrade.btnVideoView = Btn(panel, "BtnVideo", menu.ButtonShowVideo).gameObject;
        // Upgrade shares the menu's single not-enough popup.
        upgrade.PopUpNotEnoughMoney = notEnough;
        Btn(panel, "BtnMainWeapon", upgrade.BtnMainWeapon);
        Btn(panel, "BtnSideWeapon", upgrade.BtnSideWeapon);
        Btn(panel, "BtnArmor", upgrade.BtnArmor);
        Btn(panel, "BtnPaintShop", upgrade.BtnShowPaintShop);
        Btn(panel, "BtnBack", upgrade.BtnBack);

        GameObject popup = Obj("PopupUpgrade", panel, false);
        popup.AddComponent<DeactiveObject>();
        // The popup starts hidden. Its DeactiveObject receives the Close clip's Deactive event at
        // 0.25 s, and it is the second entry in the back list.
        SetState(popup, State.PopupUpgrade);
        upgrade.PopupUpgrade = popup;
        upgrade.AniPopupUpgrade = Anim(popup, Clip("Open"), Clip("Close").Event(0.25f, "Deactive"));
        // The popup's content fades through EffectPanel. It is made without refreshesBack because
        // the popup's own close clip already hides it.
        GameObject content = EffectContent(popup);
        upgrade.WeaponName = Txt(content, "TxtName");
        upgrade.Description = Txt(content, "TxtDescription");
        upgrade.Price = Txt(content, "TxtPrice");
        upgrade.IconMainWeapon = Img(content, "IconMainWeapon", "IconMainWeapon");
        upgrade.IconSideWeapon = Img(content, "IconSideWeapon", "IconSideWeapon");
        upgrade.IconArmor = Img(content, "IconArmor", "IconArmor");
        // Ten lit slots that start hidden.
        upgrade.LevelWeapon = Row(content, "LevelWeapon", 10, "LevelOn", false);
        upgrade.BuyButton = Btn(content, "BtnBuy", upgrade.BtnBuy);
        Btn(content, "BtnClose", upgrade.ClosePopupUpgrade);
        return panel;
    }

    static GameObject PickupPanel(GameObject root, GameObject notEnough)
    {
        // The pickup panel starts hidden and closes with FadeOut.
        GameObject panel = Obj("PanelPickups", root, false);
        PickupUpgrade pickup = panel.AddComponent<PickupUpgrade>();
        ClosingPanel(panel, "FadeOut", State.PanelPickups);
        pickup.PanelNotEnought = notEnough;
        pickup.TextTitleItem = Txt(panel, "TxtTitle");
        pickup.TextDescription = Txt(panel, "TxtDescription");
        pickup.TextCoin = Txt(panel, "TxtCoin");
        pickup.SprLevelEnable = Spr("LevelOn");
        pickup.SprLevelDisable = Spr("LevelOff");
        GameObject levels = Row(panel, "Levels", 10, "LevelOff");
        // The slot images in child order, Levels0 to Levels9.
        pickup.ListImageLevelItem = Images(levels);
        pickup.BtUpgrade = Btn(panel, "BtnUpgrade", pickup.Event_Button_Upgrade);
        // The price text is a child of the upgrade button.
        Txt(pickup.BtUpgrade.gameObject, "TxtPrice");
        pickup.TransLight = Img(panel, "Light", "Light").transform;
        // Five item buttons, each stored as a Transform and bound to its own choose handler.
        pickup.TransButton_Boost = Btn(panel, "BtnBoost", pickup.ChoseItemBoost).transform;
        pickup.TransButton_Magnet = Btn(panel, "BtnMagnet", pickup.ChoseItemMagnet).transform;
        pickup.TransButton_Mulfactor = Btn(panel, "BtnMulfactor", pickup.ChoseItemMulfactor).transform;
        pickup.TransButton_Hp = Btn(panel, "BtnHp", pickup.ChoseItemHp).transform;
        pickup.TransButton_DoubleShoot = Btn(panel, "BtnDoubleShoot", pickup.ChoseItemDoubleShoot).transform;
        Btn(panel, "BtnBack", pickup.BtnBack);
        return panel;
    }

    static GameObject PaintShop(GameObject root, GameObject notEnough)
    {
        GameObject panel = Obj("PanelPaintShop", root);
        SetState(panel, State.PanelPaintShop);
        // With refreshesBack true, the content gets a DeactiveObject whose fade-out event hides
        // this panel.
        GameObject content = EffectContent(panel, true);
        ColorShop shop = content.AddComponent<ColorShop>();
        // This lookup finds a component only because EffectContent was called with refreshesBack
        // true; without that it would be null.
        shop.ScriptDeactiveObject = content.GetComponent<DeactiveObject>();
        shop.InfoCar = Img(content, "InfoCar");
        shop.TxtInfoCoin = Txt(content, "TxtCoin");
        shop.parentContentCar = Obj("ContentCar", content);
        shop.InforCoinParent = Obj("InfoCoin", content);
        shop.TxtInfoPrice = Txt(shop.InforCoinParent, "TxtPrice");
        Btn(shop.InforCoinParent, "BtnBuy", shop.BuyCar);
        // Both the equip and the buy buttons call BuyCar.
        shop.ButtonEquip = Btn(content, "BtnEquip", shop.BuyCar).gameObject;
        shop.PopUpNotEnoughMoney = notEnough;
        shop.ScrollBarColor = Scroll(content, "ScrollBar", shop.UpdateScrollRectColor);
        shop.ImgNavigaUp = Img(content, "ImgUp", "ArrowUp");
        shop.ImgNavigaDown = Img(content, "ImgDown", "ArrowDown");
        Btn(content, "BtnClose", shop.ClosePanel);
        return panel;
    }

    static GameObject RoadShopPanel(GameObject root, GameObject notEnough)
    {
        GameObject panel = Obj("PanelRoadShop", root);
        SetState(panel, State.PanelRoadShop);
        GameObject content = EffectContent(panel, true);
        RoadShop shop = content.AddComponent<RoadShop>();
        // Writes the road shop's PriceColor as 2000, by field name.
        UnityEngine.Engine.SetField(shop, "PriceColor", 2000);
        shop.InfoRoad = Img(content, "InfoRoad");
        shop.TxtInfoCoin = Txt(content, "TxtCoin");
        shop.parentContentRoad = Obj("ContentRoad", content);
        shop.InforCoinParent = Obj("InfoCoin", content);
        shop.TxtInfoPrice = Txt(shop.InforCoinParent, "TxtPrice");
        Btn(shop.InforCoinParent, "BtnBuy", shop.BuyRoad);
        // Both the equip and the buy buttons call BuyRoad.
        shop.ButtonEquip = Btn(content, "BtnEquip", shop.BuyRoad).gameObject;
        shop.PopUpNotEnoughMoney = notEnough;
        shop.ScrollBarColor = Scroll(content, "ScrollBar", shop.UpdateScrollRectRoad);
        shop.ImgNavigaUp = Img(content, "ImgUp", "ArrowUp");
        shop.ImgNavigaDown = Img(content, "ImgDown", "ArrowDown");
        Btn(content, "BtnClose", shop.ClosePanel);
        return panel;
    }

    static GameObject ShopPanel(GameObject root, MainMenu menu)
    {
        GameObject panel = Obj("PanelShop", root);
        SetState(panel, State.PanelShop);
        GameObject content = EffectContent(panel, true);
        UIShopIAP shop = content.AddComponent<UIShopIAP>();
        shop.TxtCoin = Txt(content, "TxtCoin");
        shop.btnVideoView = Btn(content, "BtnVideo", menu.ButtonShowVideo).gameObject;
        // Each pack button runs its purchase handler and then logs the pack by a zero-based index,
        // from 0 for Pack01 to 3 for Pack04.
        Btn(content, "BtnPack01", shop.ButtonPack01, () => shop.GALogButtonPack(0));
        Btn(content, "BtnPack02", shop.ButtonPack02, () => shop.GALogButtonPack(1));
        Btn(content, "BtnPack03", shop.ButtonPack03, () => shop.GALogButtonPack(2));
        Btn(content, "BtnPack04", shop.ButtonPack04, () => shop.GALogButtonPack(3));
        Btn(content, "BtnClose", menu.CloseShopIAP);
        return panel;
    }

    /// <summary>
    /// Returns the panel; callers find NotifyInfo on its child 0, the content.
    /// </summary>
    public static GameObject NotifyPanel(GameObject root)
    {
        GameObject panel = Obj("PanelNotifyInfo", root);
        SetState(panel, State.PanelNotifyInfor);
        GameObject content = EffectContent(panel);
        NotifyInfo notify = content.AddComponent<NotifyInfo>();
        notify.TxtTitle = Txt(content, "TxtTitle");
        notify.TxtCoin = Txt(content, "TxtCoin");
        notify.TxtDescription = Txt(content, "TxtDescription");
        Btn(content, "BtnClose", notify.BtnClose);
        return panel;
    }

    static GameObject IntroCar(GameObject root)
    {
        GameObject intro = Obj("Intro", root);
        // The intro starts on the first car sprite.
        SpriteOn(intro, CarSprites[0]);
        // Four 4 s clips, one per car colour.
        Anim(intro, Clip("IntroGreenCar", 4f), Clip("IntroBlueCar", 4f), Clip("IntroRedCar", 4f), Clip("IntroOrangeCar", 4f));
        IntroGame game = intro.AddComponent<IntroGame>();
        // Spr is used as the converter, so IntroGame receives the cached sprites in CarSprites
        // order.
        game.ListSprite = System.Array.ConvertAll(CarSprites, Spr);
        return intro;
    }

    static LeaderBoard LeaderBoardPanel(GameObject root)
    {
        // The leaderboard starts hidden, and so does its inner panel. The loading text is made
        // active.
        GameObject go = Obj("LeaderBoard", root, false);
        LeaderBoard board = go.AddComponent<LeaderBoard>();
        board.Text_Loading = Txt(go, "TxtLoading", "Loading...").gameObject;
        board.Panel_LeaderBoard = Obj("Panel_LeaderBoard", go, false);
        board.ContentTopUser = Obj("ContentTopUser", board.Panel_LeaderBoard);
        board.ObjItemTopUser = LeaderRow(board.ContentTopUser, "ItemTopUser");
        board.Content = Obj("Content", board.Panel_LeaderBoard);
        board.ObjItem = LeaderRow(board.Content, "ItemUser");
        // The close button hides the whole leaderboard object, not just the inner panel.
        Btn(board.Panel_LeaderBoard, "BtnClose", () => go.SetActive(false));
        return board;
    }

    /// <summary>
    /// A leaderboard row template, kept inactive as its content's child 0.
    /// </summary>
    static GameObject LeaderRow(GameObject content, string name)
    {
        // The row starts inactive and is added first under its content, so it is child 0.
        GameObject row = Obj(name, content, false);
        ItemLeaderBoard item = row.AddComponent<ItemLeaderBoard>();
        // The background is the Image on the row itself; the medal image starts without a sprite.
        item.Bg = row.AddComponent<Image>();
        item.imgIconUser = Img(row, "ImgUser", "UserIcon");
        item.imgIconMedal = Img(row, "ImgMedal");
        item.txtRankIndex = Txt(row, "TxtRank");
        item.txtName = Txt(row, "TxtName");
        item.txtScore = Txt(row, "TxtScore");
        return row;
    }
}
