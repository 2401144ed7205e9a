/*
 * Builds each scene's object tree in code. Register names two layers and gives Engine one builder
 * per scene name. Each builder then makes its objects through Go and the helpers built on it.
 * Button and Wire add a collider and a tk2dUIItem that sends a named method to a target object on
 * a tap. Text adds a text mesh, and Touchable adds a hidden, pickable sprite. The builders put
 * what they make straight into the scripts' fields, through reflection where a field is private or
 * is chosen by name. SelectLevel, Upgrade and GamePlay build the tutorial overlays before anything
 * else.
 */
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's scenes, built in code as the engine's scene files would hold them: the objects, tags,
/// names and links that the scripts look up, and each button wired to the method a tap on it calls.
/// There is no art.
/// </summary>
public static class Scenes
{
    // Tower type (row of the hero tables) of each hero index in SelectMapController.arrSelectHeroes.
    static readonly int[] heroIndices = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 11, 12 };
    /// <summary>
    /// Parallel to heroIndices. The hero at index 0 (prefab tower1) is tower type 1, and the one at
    /// index 4 (tower5) is type 0. GamePlay gives each tower prefab this type and prices it by the
    /// first id in that type's row.
    /// </summary>
    static readonly int[] towerTypes = { 1, 3, 2, 4, 0, 7, 6, 5, 8, 9, 10 };
    /// <summary>
    /// Names of the enemy prefabs that GamePlay makes. Their count, 14, also sets how many monster
    /// ids the spawn markers cycle through.
    /// </summary>
    static readonly string[] monsterActions = {
        "monster_shishigui", "monster_silingfashi", "monster_toushiche", "boss_shitouren", "monster_xiaoshu",
        "monster_lang", "monster_yingshenren", "monster_yuren", "boss_xiaonajia", "boss_roushan",
        "boss_heilong", "boss_lanpang", "boss_kulouwang", "monster_enemy_new1" };

    /// <summary>
    /// Names layers 0 and 8, then maps each of the five scene names to the method that builds that
    /// scene.
    /// </summary>
    public static void Register()
    {
        LayerMask.names[0] = "Default";
        LayerMask.names[8] = "Tutorial";
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("SelectLevel", SelectLevel);
        Engine.RegisterScene("Upgrade", Upgrade);
        Engine.RegisterScene("GamePlay", GamePlay);
    }

    /// <summary>
    /// Builds the objects the first scene needs: the Save object, the language reader fed both
    /// language assets, the audio object and the loading bar. The Save object's SaveLocalGame reads
    /// stored progress in Awake and keeps its object across scenes.
    /// </summary>
    static void Loading()
    {
        MainCamera();
        GameObject save = Go("Save");
        save.tag = "Save";
        save.AddComponent<SaveLocalGame>();
        var language = Go("Language").AddComponent<XMLReader>();
        language.txtLanguage = (TextAsset)Resources.Load("language_en");
        language.txtLanguageVi = (TextAsset)Resources.Load("language_vi");
        Go("Audio").AddComponent<AudioControllerLocal>();
        var loading = Go("Loading").AddComponent<LoadingScene>();
        loading._bar = Go("loadingBar", loading.gameObject).AddComponent<tk2dClippedSprite>();
        // The clip rectangle begins one full width to the left (x from -1 to 0), so the bar is set
        // up showing nothing rather than full.
        loading._bar.ClipRect = new Rect(-1f, 0f, 1f, 1f);
    }

    static void Menu()
    {
        MainCamera();
        var menu = Go("MenuController").AddComponent<MenuController>();
        // touchTxt holds the object, not the text mesh, so the text is set through GetComponent.
        menu.touchTxt = Text("touchTxt", menu.gameObject).gameObject;
        menu.touchTxt.GetComponent<tk2dTextMesh>().text = "Touch to start";
        var logo = Go("logo").AddComponent<SkeletonAnimation>();
        logo.AnimationName = "run 1";
        logo.gameObject.AddComponent<MenuLogo>();
    }

    static void SelectLevel()
    {
        MainCamera();
        Tutorials();
        GameObject root = Go("SelectMapController");
        // The Manager tag is how SelectHeroes.ClickMe finds this SelectMapController.
        root.tag = "Manager";
        var map = root.AddComponent<SelectMapController>();
        map.txtGoldMain = Text("txtGoldMain", root);
        map.txtGemMain = Text("txtGemMain", root);
        map._switchBtn = Button("btnSwitchMap", root, root, "SwitchMap").gameObject.AddComponent<tk2dSprite>();
        map.MapEasy = Go("MapEasy", root);
        map.MapHard = Go("MapHard", root);
        Go("effectSelectMap", root);
        for (int level = 1; level <= 60; level++)
        {
            // The easy and hard maps each get a button for every level from 1 to 60, and every one
            // of them sends SelectLevel to root. Only the easy buttons for levels 1 and 2 also
            // serve as tutorial targets.
            tk2dUIItem easy = Stage("level" + level, map.MapEasy, root, level);
            Stage("hardLevel" + level, map.MapHard, root, level);
            if (level == 1) map.UIItemTut1 = easy;
            if (level == 2) map.UIItemTut12 = easy;
        }
        map.UIItemTut9 = Button("btnUpgrade", root, root, "Upgrade", 400, -280);
        Button("btnBoss", root, root, "OpenBoss");
        Button("btnEndless", root, root, "OpenEndless");
        Button("btnMission", root, root, "OpenMission");
        Button("btnRate", root, root, "openRateApp");
        Button("btnFanpage", root, root, "openFanpage");
        Button("btnShop", root, root, "OpenShop");
        Button("btnSlotMachine", root, root, "OpenSlotMachine");
        Button("btnGift", root, root, "OpenPopUpGift");
        map.GiftPopUp = Go("giftPopUp", root, active: false);
        map.activeMission = Go("activeMission", root);
        map._Mission = Go("mission", root, active: false);
        Button("btnCloseMission", map._Mission, root, "CloseMission");

        map._inforMap = Go("inforMap", root, active: false);
        map.txtDesMap = Text("txtDesMap", map._inforMap);
        map.txtNameMap = Text("txtNameMap", map._inforMap);
        map.txtNameHero = Text("txtNameHero", map._inforMap);
        map.txtNameHeroBand = Text("txtNameHeroBand", map._inforMap);
        map.txtTypeGame = Text("txtTypeGame", map._inforMap);
        map._bgMap = Go("bgMap", map._inforMap).AddComponent<tk2dSprite>();
        // The scripts switch on only the chosen icon.
        map.btnQuestion = Go("btnQuestion", map._inforMap, active: false);
        map.arrMapIcon = new GameObject[60];
        for (int i = 0; i < 60; i++) map.arrMapIcon[i] = Go("mapIcon" + (i + 1), map._inforMap, active: false);
        map.arrHeroesIcon = new GameObject[heroIndices.Length];
        // Sized by heroIndices, so there is one inactive icon for each hero button built below.
        for (int i = 0; i < heroIndices.Length; i++) map.arrHeroesIcon[i] = Go("heroIcon" + (i + 1), map._inforMap, active: false);
        map.UIItemTut2 = Button("btnNext", map._inforMap, root, "nextSelectHeroes", 300, -250);
        Button("btnCloseInfor", map._inforMap, root, "closePanels");

        map._selectHeroes = Go("selectHeroes", root, active: false);
        for (int i = 0; i < heroIndices.Length; i++)
        {
            // Each hero button starts with no target because its own object does not exist until
            // Go makes it. The next line points the tap back at that object, whose
            // SelectHeroes.ClickMe finds the manager by tag. The buttons run from x -400 for the
            // first hero to 400 for the eleventh.
            tk2dUIItem item = Button("hero" + heroIndices[i], map._selectHeroes, null, "ClickMe", -400 + 80 * i, 0);
            item.sendMessageTarget = item.gameObject;
            var hero = item.gameObject.AddComponent<SelectHeroes>();
            hero.type = heroIndices[i];
            if (i == 0) map.UIItemTut3 = hero;
        }
        // Five inactive slots for the chosen heroes, each with a sprite, all stacked at the
        // panel's origin.
        map._arrHeroesSelected = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            map._arrHeroesSelected[i] = Go("heroSelected" + (i + 1), map._selectHeroes, 0, 0, false);
            map._arrHeroesSelected[i].AddComponent<tk2dSprite>();
        }
        map.UIItemTut4 = Button("btnPlay", map._selectHeroes, root, "PlayGame", 300, -250);
        Button("btnCloseHeroes", map._selectHeroes, root, "closePanels");

        // Shop returns the panel, so the gold and gem texts become children of the panel, while
        // ShopController stays on its own active object.
        map.SHOP = Shop(root);
        map.txtGold = Text("txtGold", map.SHOP);
        map.txtGem = Text("txtGem", map.SHOP);
        map.btnFirstPur = Button("btnFirstPurchase", root, root, "OpenFirstPurchase").gameObject;
        map.firstPurchase = Go("firstPurchase", root, active: false);
        Button("btnGetFirstPurchase", map.firstPurchase, root, "GetFirstPurchase");
        Button("btnCloseFirstPurchase", map.firstPurchase, root, "CloseFirstPurchase");

        map.SlotMachine = Go("slotMachine", root, active: false);
        var slot = map.SlotMachine.AddComponent<SlotMachineController>();
        // The light walks round the 12 slots, so they stand in a ring (radius 150, clockwise from the top).
        slot.arrSlot = new Transform[12];
        // Worked example: slot 4 (i = 3) has sin = 1 and cos = 0, so it sits at (150, 100) on the
        // ring's right side. Slot 7 (i = 6) sits at (0, -50).
        for (int i = 0; i < 12; i++)
            slot.arrSlot[i] = Go("slot" + (i + 1), map.SlotMachine, 150 * (float)System.Math.Sin(i * System.Math.PI / 6),
                100 + 150 * (float)System.Math.Cos(i * System.Math.PI / 6)).transform;
        // The light starts at (0, 250), the same place as slot 1.
        slot.slot_light = Go("slotLight", map.SlotMachine, 0, 250);
        slot.btnPlay = Button("btnDraw", map.SlotMachine, map.SlotMachine, "OnClickDraw").gameObject;
        slot.btnPlay.AddComponent<tk2dSprite>();
        // The slot machine shares the map screen's shop panel instead of building its own.
        slot.Shop = map.SHOP;
        Button("btnCloseSlotMachine", map.SlotMachine, map.SlotMachine, "CloseSlotMachine");
    }

    static void Upgrade()
    {
        MainCamera();
        Tutorials();
        GameObject root = Go("UpgradeManager");
        root.tag = "Manager";
        var upgrade = root.AddComponent<UpgradeManager>();
        // Eleven heroes: index i is given to the model's TouchHeroesUpgrade and the button's
        // BtnHeroesUpgrade alike, so model i and button i carry the same number.
        upgrade.arrHeroes = new GameObject[11];
        for (int i = 0; i < 11; i++)
        {
            upgrade.arrHeroes[i] = Go("heroModel" + i, root);
            upgrade.arrHeroes[i].AddComponent<BoxCollider>();
            upgrade.arrHeroes[i].AddComponent<SkeletonAnimation>();
            upgrade.arrHeroes[i].AddComponent<TouchHeroesUpgrade>().index = i;
            tk2dUIItem button = Button("btnHero" + i, root, root, "SelectHero", -400 + 80 * i, -250);
            button.gameObject.AddComponent<BtnHeroesUpgrade>().type = i;
        }
        upgrade.arrStars = new GameObject[6];
        for (int i = 0; i < 6; i++) upgrade.arrStars[i] = Go("star" + (i + 1), root);
        // All four arrays share the stat order Atk, Skill, Range, so entry i of each belongs to
        // the same stat. The skill icons are named skill1 to skill3 by position instead.
        string[] stats = { "Atk", "Skill", "Range" };
        upgrade.txtCurent = new tk2dTextMesh[3];
        upgrade.txtUpgrade = new tk2dTextMesh[3];
        upgrade.clipUpgrade = new tk2dClippedSprite[3];
        upgrade.txtSkill = new tk2dSprite[3];
        for (int i = 0; i < 3; i++)
        {
            upgrade.txtCurent[i] = Text("txtCurrent" + stats[i], root);
            upgrade.txtUpgrade[i] = Text("txtUpgrade" + stats[i], root);
            upgrade.clipUpgrade[i] = Go("bar" + stats[i], root).AddComponent<tk2dClippedSprite>();
            upgrade.txtSkill[i] = Go("skill" + (i + 1), root).AddComponent<tk2dSprite>();
        }
        upgrade.iconPrice = Go("iconPrice", root).AddComponent<tk2dSprite>();
        upgrade.txtPrice = Text("txtPrice", root);
        upgrade.btnMax = Button("btnMax", root, root, "BuyMax").gameObject;
        upgrade.UIItemTut10 = Button("btnUpgradeHero", root, root, "UpgradeTower", 300, -150);
        // The upgrade button is the tutorial 10 item's own object, and its label text is made a
        // child of it.
        upgrade.btnUpgrade = upgrade.UIItemTut10.gameObject;
        Text("txtUpgradeLabel", upgrade.btnUpgrade);
        upgrade.UIItemTut11 = Button("btnBack", root, root, "btnBack", -450, 280);
        upgrade.txtPriceMoney = Text("txtPriceMoney", root);
        upgrade.txtTotalGold = Text("txtTotalGold", root);
        upgrade.txtTotalGem = Text("txtTotalGem", root);
        upgrade.txtTotalName1 = Text("txtTotalName1", root);
        upgrade.txtTotalName2 = Text("txtTotalName2", root);
        upgrade.txtTotalLore = Text("txtTotalLore", root);
        Button("btnOpenShop", root, root, "OpenShop");
        // Shop builds a second ShopController under root, and upgrade.Shop keeps the panel it
        // returns.
        upgrade.Shop = Shop(root);
    }

    static void GamePlay()
    {
        MainCamera();
        Tutorials();
        var manager = Go("GamePlayManager").AddComponent<GamePlayManager>();
        // Setting a component's tag sets the tag of its object, so the GamePlayManager object is
        // the one tagged Manager.
        manager.tag = "Manager";
        Touchable("background", null, 0, 0).tag = "BG";
        Touchable("prop1", null, -200, 150).tag = "Props";
        Touchable("prop2", null, 200, -150).tag = "Props";

        for (int p = 1; p <= 8; p++)
        {
            GameObject path = Go("path" + p);
            // Path 1 is tagged Path and the others Path2 to Path8, the tags the Paths objects are
            // listed under.
            path.tag = p == 1 ? "Path" : "Path" + p;
            var points = path.AddComponent<Paths>();
            // Each path is a step. At y = 280 - 70(p - 1) it runs from x -500 to -100, drops 60,
            // then goes on to x 500. Path 3, for example, runs at y 140 and then at y 80.
            float y = 280 - 70 * (p - 1);
            float[][] turns = { new float[] { -500, y }, new float[] { -100, y }, new float[] { -100, y - 60 }, new float[] { 500, y - 60 } };
            for (int k = 0; k < turns.Length; k++)
                points.pathArr.Add(Go("path" + p + "_point" + (k + 1), path, turns[k][0], turns[k][1]).transform);
        }
        // Six build spots zigzag: x = -450 + 150b gives -300 for b = 1 and 450 for b = 6, with
        // even b at y 240 and odd b at -10. build_tutorial_4 is one more spot.
        for (int b = 1; b <= 6; b++) Touchable("build" + b, null, -450 + 150 * b, b % 2 == 0 ? 240 : -10).tag = "Build";
        Touchable("build_tutorial_4", null, -300, 100).tag = "Build";

        var towers = Go("TowerManager").AddComponent<TowerManager>();
        manager.towerManager = towers;
        // The target icon is parked at x -1000, and buyLabel and upgradePanel at -1800, so all
        // three start away from the map's objects.
        towers._targetIcon = Go("targetIcon", null, -1000, 0);
        towers._collectionFix = Go("buildCollection").AddComponent<tk2dSpriteCollectionData>();
        towers.towers = new GameObject[11];
        var buyButtons = new GameObject[11];
        // The hero id table is read from a Tower's field initializer and is only used for pricing
        // here.
        var heroIds = new Tower().arrHeroes;
        for (int i = 0; i < heroIndices.Length; i++)
        {
            GameObject tower = Prefab("tower" + heroIndices[i]);
            tower.tag = "Tower";
            tower.AddComponent<BoxCollider>();
            var script = tower.AddComponent<Tower>();
            script.type = towerTypes[i];
            // The price comes from the first-level id in the tower's type row, parsed as a float
            // and truncated. For index 0, type 1 gives id 40011.
            script.firstPrice = (int)float.Parse(CSVReader.getPriceHero(heroIds[towerTypes[i]][0]), CultureInfo.InvariantCulture);
            towers.towers[i] = tower;
            buyButtons[i] = Prefab("buyTower" + heroIndices[i]);
            // Each buy button taps into TowerManager with BuyTower plus the same number as its
            // tower prefab, for example BuyTower5 for tower5.
            Wire(buyButtons[i], towers.gameObject, "BuyTower" + heroIndices[i]);
        }
        towers.buyLabel = Go("buyLabel", null, -1800, 0);
        var label = towers.buyLabel.AddComponent<TowerLabel>();
        label.labels = new GameObject[5];
        // Five labels, for one to five choices. Label n + 1 holds n + 1 slots at x = 80k - 40n,
        // centred on its origin, so label3 (n = 2) puts them at -80, 0 and 80. Every label shares
        // the full array of buy buttons.
        for (int n = 0; n < 5; n++)
        {
            label.labels[n] = Go("label" + (n + 1), towers.buyLabel, 0, 0, false);
            var buy = label.labels[n].AddComponent<TowerLabelBuy>();
            buy.type = n + 1;
            buy.arrSelectTower = buyButtons;
            buy.arrLocalTower = new GameObject[n + 1];
            for (int k = 0; k <= n; k++) buy.arrLocalTower[k] = Go("label" + (n + 1) + "_slot" + (k + 1), label.labels[n], 80 * k - 40 * n, 0);
        }
        GameObject panel = Go("upgradePanel", null, -1800, 100);
        panel.AddComponent<tk2dSprite>();
        var upgrade = panel.AddComponent<UpgradePanel>();
        // Upgrade and Sell are sent to the panel itself, from buttons 103 above and 103 below its
        // centre. Each price text is a child of its button.
        upgrade.btnUpgrade = Button("btnUpgradeTower", panel, panel, "Upgrade", 0, 103).gameObject;
        upgrade.btnUpgrade.AddComponent<tk2dSprite>();
        upgrade.btnUpgrade.AddComponent<BoxCollider2D>();
        upgrade.btnSell = Button("btnSell", panel, panel, "Sell", 0, -103).gameObject;
        upgrade.priceUpgradeTxt = Text("txtPriceUpgrade", upgrade.btnUpgrade);
        upgrade.priceSellTxt = Text("txtPriceSell", upgrade.btnSell);
        towers.updatePanel = panel;

        var castle = Go("castle", null, 450, -200).AddComponent<SkeletonAnimation>();
        castle.AnimationName = "dung im";
        castle.loop = true;
        // The health text sits inside healthPanel under the castle and carries HealthUI.
        Text("txtHealth", Go("healthPanel", castle.gameObject)).gameObject.AddComponent<HealthUI>();
        GameObject win = Go("winPanel", null, 0, 0, false);
        win.AddComponent<Animator>();
        win.AddComponent<WinStars>();

        // One death-effect prefab and one gold-popup prefab serve every enemy type. The effect
        // scales from half size to one and a half times, with a timeScale of 0.5.
        GameObject effectDie = Prefab("effectDie");
        effectDie.AddComponent<tk2dSprite>();
        var tween = effectDie.AddComponent<AnimationTk2d>();
        tween.startScale = new Vector3(0.5f, 0.5f, 1f);
        tween.endScale = new Vector3(1.5f, 1.5f, 1f);
        tween.timeScale = 0.5f;
        GameObject goldPopup = Prefab("goldIncreament");
        goldPopup.AddComponent<tk2dTextMesh>();
        goldPopup.AddComponent<GoldIncreament>();
        var enemies = new GameObject[monsterActions.Length];
        for (int i = 0; i < enemies.Length; i++)
        {
            // Each enemy prefab is tagged Enemy and gets a collider, a looping run animation and a
            // clipped health-bar child.
            enemies[i] = Prefab(monsterActions[i]);
            enemies[i].tag = "Enemy";
            enemies[i].AddComponent<BoxCollider>();
            var skeleton = enemies[i].AddComponent<SkeletonAnimation>();
            skeleton.AnimationName = "run";
            skeleton.loop = true;
            var enemy = enemies[i].AddComponent<Enemy>();
            enemy.skeletonAnimation = skeleton;
            enemy.health = Go("healthBar", enemies[i]).AddComponent<tk2dClippedSprite>();
            enemy.effectDie = effectDie;
            enemy.GoldInceament = goldPopup;
        }
        // A spawn marker per row of the monster table, the rows used again after the last so the 20
        // lives can run out, each at the start of a path with the Animator whose event spawns it.
        for (int i = 0; i < 20; i++)
        {
            // Worked example: marker 10 (i = 9) takes path 2 at y 210 with ID 50010. Marker 15 (i
            // = 14) takes path 7 and wraps back to ID 50001. The x of -500 matches each path's
            // first waypoint.
            int path = i % 8 + 1;
            GameObject spawn = Go("spawn" + (i + 1), null, -500, 280 - 70 * (path - 1));
            spawn.AddComponent<Animator>();
            var marker = spawn.AddComponent<EnemyEffectAppear>();
            marker.ID = (50001 + i % monsterActions.Length).ToString();
            marker.path = path;
            marker.enemies = enemies;
        }
    }

    // The tutorial overlays that BaseTutorial loads: a mask button over the pointed place, and a finger.
    static void Tutorials()
    {
        // TutorialManager sets its static Instance and builds its 15 steps in Awake.
        Go("TutorialManager").AddComponent<TutorialManager>();
        foreach (string name in new[] { "UITutorial3D", "UITutorial2D" })
        {
            GameObject overlay = Prefab(name);
            var ui = overlay.AddComponent<TutorialUI>();
            // mask and finger are private fields of TutorialUI, so Set writes them by reflection.
            // A tap on the mask calls OnClick on the overlay itself.
            Set(ui, "mask", Button("mask", overlay, overlay, "OnClick").transform);
            Set(ui, "finger", Go("finger", overlay).transform);
            // Each overlay is registered under the same name as its prefab.
            Resources.Register(name, overlay);
        }
    }

    /// <summary>
    /// Lays the levels out ten to a row from the top left, with x = -450 + 90((level - 1) % 10) and
    /// y = 250 - 90((level - 1) / 10). Level 23 lands at (-270, 70) and level 60 at (360, -200).
    /// Each stage carries its level number and a stars group with three star children.
    /// </summary>
    static tk2dUIItem Stage(string name, GameObject map, GameObject target, int level)
    {
        tk2dUIItem item = Button(name, map, target, "SelectLevel", -450 + 90 * ((level - 1) % 10), 250 - 90 * ((level - 1) / 10));
        item.gameObject.AddComponent<tk2dSprite>();
        var stage = item.gameObject.AddComponent<Stage>();
        stage.level = level;
        stage.Stars = Go(name + "_stars", item.gameObject);
        for (int i = 1; i <= 3; i++) Go(name + "_star" + i, stage.Stars);
        return item;
    }

    // The shop: ShopController on an object that stays active, its panel (returned) opened by buttons.
    static GameObject Shop(GameObject parent)
    {
        GameObject controller = Go("ShopController", parent);
        var shop = controller.AddComponent<ShopController>();
        shop.Shop = Go("shop", controller, 0, 0, false);
        shop.RestoreOb = Button("btnRestore", shop.Shop, controller, "RestorePurchase").gameObject;
        // Each name serves twice: after "txt" it names a text object and also a public
        // ShopController field. A name with no matching field makes GetField return null, and
        // SetValue then throws.
        foreach (string field in new[] { "10000Diamons", "25000Diamons", "60000Diamons", "150000Diamons", "350000Diamons",
            "5Stones", "12Stones", "25Stones", "60Stones", "150Stones" })
            typeof(ShopController).GetField("txt" + field).SetValue(shop, Text("txt" + field, shop.Shop));
        // Buy buttons 1 to 5 of each currency send BuyDiamon1 to BuyDiamon5 and BuyStone1 to
        // BuyStone5 to the controller.
        for (int i = 1; i <= 5; i++)
        {
            Button("btnBuyDiamon" + i, shop.Shop, controller, "BuyDiamon" + i);
            Button("btnBuyStone" + i, shop.Shop, controller, "BuyStone" + i);
        }
        Button("btnCloseShop", shop.Shop, controller, "CloseShop");
        return shop.Shop;
    }

    static void MainCamera()
    {
        GameObject camera = Go("Main Camera");
        // Tagged MainCamera so that lookups of the main camera by tag find this object.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<tk2dUICamera>();
    }

    /// <summary>
    /// Every object in every scene passes through here. It is parented if a parent is given, placed
    /// at (x, y, 0) relative to that parent, and set active or inactive. A null parent leaves the
    /// object at the root, so x and y are then world values.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        g.SetActive(active);
        return g;
    }

    static GameObject Prefab(string name)
    {
        GameObject g = Go(name);
        Engine.MarkPrefab(g);
        return g;
    }

    // A place the finger can touch: a collider, and a sprite that shows when it is picked.
    static GameObject Touchable(string name, GameObject parent, float x, float y)
    {
        GameObject g = Go(name, parent, x, y);
        g.AddComponent<BoxCollider>();
        g.AddComponent<tk2dSprite>();
        // The renderer starts disabled, so the sprite stays hidden until a script turns it on.
        g.AddComponent<MeshRenderer>().enabled = false;
        return g;
    }

    static tk2dUIItem Button(string name, GameObject parent, GameObject target, string method, float x = 0, float y = 0)
    {
        return Wire(Go(name, parent, x, y), target, method);
    }

    /// <summary>
    /// Adds the collider a tap needs and a tk2dUIItem that sends method to target when tapped. The
    /// method is matched by its name only.
    /// </summary>
    static tk2dUIItem Wire(GameObject g, GameObject target, string method)
    {
        g.AddComponent<BoxCollider>();
        var item = g.AddComponent<tk2dUIItem>();
        item.sendMessageTarget = target;
        item.SendMessageOnClickMethodName = method;
        return item;
    }

    static tk2dTextMesh Text(string name, GameObject parent)
    {
        return Go(name, parent).AddComponent<tk2dTextMesh>();
    }

    // A private [SerializeField] field, as the scene file sets it.
    static void Set(object script, string field, object value)
    {
        // Looks only for non-public instance fields. A public or misspelt field is not found, so
        // GetField returns null and SetValue then throws.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
