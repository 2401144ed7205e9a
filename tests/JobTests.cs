/*
 * Drives the game end to end through the Game helper. Each test starts from a fresh save and
 * launch, loads a scene, taps objects by name or sends text commands, and advances simulated time.
 * It then reads scene objects and the static save fields. All game state lives in statics shared
 * by every test, so each test begins with Game.Start to clear them, and the assembly setting in
 * Game turns off parallel runs. Restart inside a test models a relaunch on the same prefs file, so
 * any value read after it must have come back from the save.
 */
using System;
using System.Linq;
using SA.CrossPlatform.InApp;
using UnityEngine;
using Xunit;

/// <summary>One test a job, through the example's scenes: load, tap, run frames, read the objects.</summary>
public class JobTests
{
    [Fact]
    public void LoadingBarFillsThenTheMenuOpens()
    {
        // Start with no scene leaves the Loading scene running, so the timing below counts from
        // the launch.
        Game.Start();
        Game.Wait(0.5f);
        Assert.Equal("Loading", Engine.Scene);
        // After 0.5 s the bar's clip x must lie strictly between -1 and -0.1, so it has moved but
        // is not yet full; 2 s later (2.5 s in all) the Menu has replaced Loading.
        float x = Game.Get<tk2dClippedSprite>("loadingBar").ClipRect.x;
        Assert.True(x > -1f && x < -0.1f, "bar at " + x);
        Game.Wait(2f);
        Assert.Equal("Menu", Engine.Scene);
    }

    [Fact]
    public void FirstLaunchRewardComesOnceAndATapOpensTheMap()
    {
        Game.Start();
        Game.Wait(3f);
        // The first launch grants 10000 gold, 10 gems and tower slot 7 at level 1.
        Assert.Equal(10000, SaveLocalGame._goldGame);
        Assert.Equal(10, SaveLocalGame._gemGame);
        Assert.Equal(1, SaveLocalGame.arrTowerLevel[7]);
        // A null name sends the bare command "tap ", a tap on no named object, which is enough to
        // leave the Menu.
        Game.Tap(null);
        Assert.Equal("SelectLevel", Engine.Scene);
        // The relaunch keeps the prefs file, so the unchanged 10000 shows the reward was saved and
        // not paid a second time.
        Game.Restart();
        Game.Wait(3f);
        Assert.Equal("Menu", Engine.Scene);
        Assert.Equal(10000, SaveLocalGame._goldGame);
    }

    [Fact]
    public void TextsLoadInTheSystemLanguage()
    {
        // LANG is process-wide, so the finally block restores it; otherwise later tests would read
        // Vietnamese texts.
        string lang = Environment.GetEnvironmentVariable("LANG");
        try
        {
            Game.Start();
            Assert.Equal("Level 1", XMLReader.GetContentText("map_name_1"));
            Assert.Equal(20, SaveLocalGame.arrContentMission.Count);
            // Loading the Loading scene again in the same launch must not append the missions a
            // second time; the count stays at 20.
            Engine.LoadScene("Loading");
            Assert.Equal(20, SaveLocalGame.arrContentMission.Count);
            Environment.SetEnvironmentVariable("LANG", "vi_VN.UTF-8");
            // The relaunch re-reads the texts under vi_VN, so the same key now yields the
            // Vietnamese string and the mission list is rebuilt in that language.
            Game.Restart();
            Assert.Equal("Màn 1", XMLReader.GetContentText("map_name_1"));
            Assert.Equal("Thắng 1 màn ở chế độ thường", SaveLocalGame.arrContentMission[0]);
        }
        finally { Environment.SetEnvironmentVariable("LANG", lang); }
    }

    [Fact]
    public void ProgressSavedByTheMapComesBackAfterARestart()
    {
        Game.Start();
        // These values are only in statics until a scene writes them to the prefs file; here the
        // map is that scene.
        SaveLocalGame._goldGame = 1234;
        SaveLocalGame._gemGame = 56;
        SaveLocalGame.arrTowerLevel[3] = 4;
        SaveLocalGame.arrStarEasy[1] = 3;
        SaveLocalGame.arrEndlessMission.Add(2);
        SaveLocalGame.isPur = true;
        SelectMapController.levelUnlock = 5;
        SelectMapController.arrStarHard[0] = 2;
        Game.Load("SelectLevel");
        Game.Restart();
        Assert.Equal(1234, SaveLocalGame._goldGame);
        Assert.Equal(56, SaveLocalGame._gemGame);
        Assert.Equal(4, SaveLocalGame.arrTowerLevel[3]);
        Assert.Equal(3, SaveLocalGame.arrStarEasy[1]);
        Assert.Single(SaveLocalGame.arrEndlessMission);
        Assert.True(SaveLocalGame.isPur);
        Assert.Equal(5, SelectMapController.levelUnlock);
        Assert.Equal(2, SelectMapController.arrStarHard[0]);
        // Tutorials[14] was set to 1 by Start's tutorialsDone default and comes back from the
        // save.
        Assert.Equal(1, SaveLocalGame.Tutorials[14]);
        // The stored hard unlock was 0 when saved; the map raises it to 1 after saving.
        Assert.Equal(0, SelectMapController.levelUnlockHard);

        Game.Load("SelectLevel");
        Game.Tap("btnFirstPurchase");
        Game.Tap("btnGetFirstPurchase");
        // Escape opens the exit prompt and "yes" confirms it. After the relaunch, 21234 is the
        // saved 1234 plus the 20000 bonus, so this path saved the bonus and isPurCom.
        Game.Run("key Escape");
        Game.Run("yes");
        Game.Restart();
        Assert.Equal(21234, SaveLocalGame._goldGame);
        Assert.True(SaveLocalGame.isPurCom);
    }

    [Fact]
    public void MapSwitchLocksStagesShowsStarsAndMovesTheMarker()
    {
        Game.Start();
        // With levelUnlock 3, levels 1 to 3 get the open sprite, level 4 gets the grey one with
        // its collider off, and the stars stored for level 6 are cleared to 0 because that level
        // is past the unlock.
        SelectMapController.levelUnlock = 3;
        SaveLocalGame.arrStarEasy[0] = 2;
        SaveLocalGame.arrStarEasy[5] = 3;
        Game.Load("SelectLevel");
        Assert.Equal("UI_Button_putongguanka", Game.Sprite("level3"));
        Assert.Equal("UI_Button_putongguankahuitai", Game.Sprite("level4"));
        Assert.False(Game.Get<BoxCollider>("level4").enabled);
        Assert.Equal(0, SaveLocalGame.arrStarEasy[5]);
        Assert.True(Game.Active("level1_star2"));
        Assert.False(Game.Active("level1_star3"));
        // The marker sits 40 units below the highest open stage, level3 here.
        Vector3 marker = Game.Find("effectSelectMap").transform.position;
        Assert.Equal(Game.Find("level3").transform.position.y - 40f, marker.y);

        // Switching maps hides MapEasy. Hard stage 1 opens even though levelUnlockHard is 0 and
        // stage 2 stays grey; hard stage 1 shows no star and the marker moves below it.
        Game.Tap("btnSwitchMap");
        Game.Wait(0.1f);
        Assert.True(SelectMapController.isHard);
        Assert.Equal("UI_Button_qiehuanjingying", Game.Sprite("btnSwitchMap"));
        Assert.False(Game.Active("MapEasy"));
        Assert.Equal("UI_Button_jingyingguanka", Game.Sprite("hardLevel1"));
        Assert.Equal("UI_Button_jingyingguankahuitai", Game.Sprite("hardLevel2"));
        Assert.False(Game.Active("hardLevel1_star1"));
        Assert.Equal(Game.Find("hardLevel1").transform.position.y - 40f, Game.Find("effectSelectMap").transform.position.y);
    }

    [Fact]
    public void ALevelShowsItsInfoFromTheTablesAndTexts()
    {
        Game.Start();
        // Unlocking 60 makes level 17 tappable. Its panel fills from the English tables: name,
        // description, mode, both hero names, hero icon 6, map icon 17 and the ground sprite.
        SelectMapController.levelUnlock = 60;
        Game.Load("SelectLevel");
        Game.Tap("level17");
        Assert.True(Game.Active("inforMap"));
        Assert.Equal(17, SelectMapController.levelSelected);
        Assert.Equal("Level 17", Game.Text("txtNameMap"));
        Assert.Equal("The stone pass over the hills.", Game.Text("txtDesMap"));
        Assert.Equal("Standard", Game.Text("txtTypeGame"));
        Assert.Equal("Traxex", Game.Text("txtNameHeroBand"));
        Assert.Equal("Medusa", Game.Text("txtNameHero"));
        Assert.True(Game.Active("heroIcon6"));
        Assert.False(Game.Active("heroIcon1"));
        Assert.True(Game.Active("mapIcon17"));
        Assert.False(Game.Active("mapIcon1"));
        Assert.Equal("Map_Ground_02", Game.Sprite("bgMap"));
    }

    [Fact]
    public void HeroChoiceKeepsFiveAndPlayNeedsOne()
    {
        Game.Start("SelectLevel");
        Game.Tap("level1");
        Game.Tap("btnNext");
        // Play with no hero chosen shows the dialog and stays on the map.
        Game.Tap("btnPlay");
        Assert.Contains("dialog: Select Heroes: Select your heroes to Start", Game.Printed);
        Assert.Equal("SelectLevel", Engine.Scene);
        // Six taps keep only five picks: the set indices are 1, 2, 3, 4 and 6, and the fifth
        // selected slot shows a skill sprite.
        foreach (int hero in new[] { 1, 2, 3, 4, 5, 6 }) Game.Tap("hero" + hero);
        Assert.Equal(new[] { 1, 2, 3, 4, 6 }, Enumerable.Range(0, 14).Where(i => SelectMapController.arrSelectHeroes[i] == 1));
        Assert.Equal("UI_Battle_BigSkill__huonv", Game.Sprite("heroSelected5"));
        // A second tap on hero2 clears index 2 and hides the fifth slot, leaving four picks, which
        // is enough for Play.
        Game.Tap("hero2");
        Assert.Equal(0, SelectMapController.arrSelectHeroes[2]);
        Assert.False(Game.Active("heroSelected5"));
        Game.Tap("btnPlay");
        Assert.Equal("GamePlay", Engine.Scene);
    }

    [Fact]
    public void BossAndEndlessOpenOnlyPastTheirLevels()
    {
        Game.Start();
        // With levelUnlock 30 both modes refuse: Boss needs more than 40 and Endless more than 30,
        // so 30 itself is not enough and no panel opens.
        SelectMapController.levelUnlock = 30;
        Game.Load("SelectLevel");
        Game.Tap("btnBoss");
        Assert.Contains("dialog: Boss: Pass Level 40 is unlock Boss mode!", Game.Printed);
        Game.Tap("btnEndless");
        Assert.Contains("dialog: Endless: Pass Level 30 is unlock Endless mode!", Game.Printed);
        Assert.False(SelectMapController.isEndless);
        Assert.False(Game.Active("inforMap"));

        // At 41 both open, and they exclude each other: choosing Endless clears isBoss.
        SelectMapController.levelUnlock = 41;
        Game.Tap("btnBoss");
        Assert.True(SelectMapController.isBoss);
        Assert.True(Game.Active("inforMap"));
        Assert.StartsWith("Boss ", Game.Text("txtNameMap"));
        Assert.Equal("Time count down", Game.Text("txtTypeGame"));
        Assert.True(Game.Active("heroIcon9"));
        Game.Tap("btnEndless");
        Assert.True(SelectMapController.isEndless);
        Assert.False(SelectMapController.isBoss);
        Assert.StartsWith("Endless ", Game.Text("txtNameMap"));
        Assert.Equal("Endless", Game.Text("txtTypeGame"));

        // Each mode's battle plays the map its panel showed, with no level looked at first.
        foreach (string mode in new[] { "btnEndless", "btnBoss" })
        {
            Game.Load("SelectLevel");
            Game.Tap(mode);
            string shown = Game.Text("txtNameMap");
            Game.Tap("btnNext");
            // Only the Endless pass taps a hero. Load does not clear
            // SelectMapController.arrSelectHeroes, so that choice is still held when the Boss pass
            // runs.
            if (mode == "btnEndless") Game.Tap("hero1");
            Game.Tap("btnPlay");
            Assert.Equal("GamePlay", Engine.Scene);
            // The map the battle plays resolves through the text table to the same name the panel
            // showed.
            Assert.Equal(shown, XMLReader.GetContentText(Game.Get<GamePlayManager>("GamePlayManager").map.textMap));
        }
    }

    [Fact]
    public void MissionsAreMarkedFromProgressWithTheBadge()
    {
        Game.Start("SelectLevel");
        // With no progress, no mission is marked and the badge stays hidden.
        Assert.False(Game.Active("activeMission"));
        Assert.All(SaveLocalGame.arrMissionComplete, m => Assert.Equal(0, m));

        // A second Start clears the statics and uses a new prefs file, so the progress below
        // starts from zero.
        Game.Start();
        for (int i = 0; i < 10; i++) SaveLocalGame.arrStarEasy[i] = 1;
        SaveLocalGame.arrTowerLevel[0] = SaveLocalGame.arrTowerLevel[1] = 1;
        SaveLocalGame.arrTowerLevel[2] = 3;
        SaveLocalGame.arrEndlessMission.Add(1);
        // Loading the map marks missions from this progress (ten starred easy levels, towers 0 to
        // 2, one endless entry), giving exactly 0, 1, 8, 12, 15 and 16, and shows the badge.
        Game.Load("SelectLevel");
        int[] marked = Enumerable.Range(0, 20).Where(i => SaveLocalGame.arrMissionComplete[i] == 1).ToArray();
        Assert.Equal(new[] { 0, 1, 8, 12, 15, 16 }, marked);
        Assert.True(Game.Active("activeMission"));
        Game.Tap("btnMission");
        Assert.True(Game.Active("mission"));
        Game.Tap("btnCloseMission");
        Assert.False(Game.Active("mission"));
    }

    [Fact]
    public void SlotMachineChargesThenPaysItsSlot()
    {
        Game.Start("SelectLevel");
        Game.Tap("btnSlotMachine");
        // With 0 gold, Draw opens the shop instead of spinning.
        Game.Tap("btnDraw");
        Assert.True(Game.Active("shop"));
        Assert.Equal(0, SaveLocalGame._goldGame);

        // A fixed seed makes the chosen slot repeatable. The spin takes all 10000 gold, and Draw
        // stays disabled until the spin ends within 30 s.
        UnityEngine.Random.InitState(7);
        SaveLocalGame._goldGame = 10000;
        Game.Tap("btnDraw");
        Assert.Equal(0, SaveLocalGame._goldGame);
        Game.Wait(0.1f);
        Assert.False(Game.Get<BoxCollider>("btnDraw").enabled);
        Game.Wait(30f);
        Assert.True(Game.Get<BoxCollider>("btnDraw").enabled);
        Vector3 light = Game.Find("slotLight").transform.position;
        // The slot is the one whose position is within 1 unit of the light, numbered from 1. The
        // tables below are indexed by that number, with entry 0 unused: slot 3, for example, pays
        // 2000 gold and nothing else. A hero slot raises exactly one tower level, so the levels
        // sum to 1.
        int slot = Array.FindIndex(Game.Get<SlotMachineController>("slotMachine").arrSlot, s => Vector3.Distance(s.position, light) < 1f) + 1;
        int[] gold = { 0, 0, 0, 2000, 0, 0, 10000, 0, 0, 5000, 0, 0, 20000 };
        int[] gems = { 0, 0, 1, 0, 0, 10, 0, 0, 5, 0, 0, 2, 0 };
        int[] hero = { -1, 5, -1, -1, 7, -1, -1, 6, -1, -1, 4, -1, -1 };
        Assert.Equal(gold[slot], SaveLocalGame._goldGame);
        Assert.Equal(gems[slot], SaveLocalGame._gemGame);
        Assert.Equal(hero[slot] < 0 ? 0 : 1, SaveLocalGame.arrTowerLevel.Sum());
    }

    [Fact]
    public void ShopPurchaseIsUnpaidUntilTheStorePays()
    {
        Game.Start("SelectLevel");
        Game.Tap("btnShop");
        // The store answers unpaid by default, so the buy shows the error and grants nothing.
        Game.Tap("btnBuyDiamon1");
        Assert.Contains("dialog: Error: Payment failed!", Game.Printed);
        Assert.Equal(0, SaveLocalGame._goldGame);
        Assert.False(SaveLocalGame.isPur);
        try
        {
            // The paid answer is turned off in finally because the store client is static and
            // would stay paid for later tests.
            UM_InAppService.Client.AnswerPaid(true);
            Game.Tap("btnBuyStone2");
        }
        finally { UM_InAppService.Client.AnswerPaid(false); }
        // Stone pack 2 gives 12 gems and sets isPur, which the first-purchase bonus needs.
        Assert.Equal(12, SaveLocalGame._gemGame);
        Assert.True(SaveLocalGame.isPur);
        Assert.Contains("dialog: Success: Purchase Completed.", Game.Printed);
        Game.Tap("btnCloseShop");
        Assert.False(Game.Active("shop"));
    }

    [Fact]
    public void FirstPurchaseBonusOnlyAfterAPurchase()
    {
        Game.Start("SelectLevel");
        // Without isPur the bonus button sends the player to the shop and pays nothing.
        Game.Tap("btnFirstPurchase");
        Game.Tap("btnGetFirstPurchase");
        Assert.True(Game.Active("shop"));
        Assert.Equal(0, SaveLocalGame._goldGame);

        SaveLocalGame.isPur = true;
        // With isPur the bonus pays 20000 gold and 10 gems. Tower 6, already at level 6, keeps
        // that level, so the bonus does not lower a higher hero. The button is gone one frame
        // later.
        SaveLocalGame.arrTowerLevel[6] = 6;
        Game.Tap("btnFirstPurchase");
        Game.Tap("btnGetFirstPurchase");
        Assert.Equal(20000, SaveLocalGame._goldGame);
        Assert.Equal(10, SaveLocalGame._gemGame);
        Assert.Equal(6, SaveLocalGame.arrTowerLevel[6]);
        Assert.True(SaveLocalGame.isPurCom);
        Game.Wait(0.1f);
        Assert.False(Game.Active("btnFirstPurchase"));
    }

    [Fact]
    public void UpgradeScreenSpendsGoldOrGemsAndShowsTheChosenHero()
    {
        Game.Start();
        SaveLocalGame._goldGame = 60000;
        Game.Load("Upgrade");
        // Hero 0 starts locked and costs 50000 gold to unlock: 60000 leaves 10000, level 1 and one
        // star.
        Assert.Equal("Priestess of the Moon", Game.Text("txtTotalName1"));
        Assert.Equal("Unlock", Game.Text("txtUpgradeLabel"));
        Assert.Equal("50000", Game.Text("txtPrice"));
        Game.Tap("btnUpgradeHero");
        Assert.Equal(10000, SaveLocalGame._goldGame);
        Assert.Equal(1, SaveLocalGame.arrTowerLevel[0]);
        Assert.Equal("Upgrade", Game.Text("txtUpgradeLabel"));
        Assert.True(Game.Active("star1"));
        Assert.False(Game.Active("star2"));

        // From level 3, the next step costs gems: 10 gems go to 0, the level becomes 4, and the
        // price icon turns into the gem sprite.
        SaveLocalGame.arrTowerLevel[0] = 3;
        SaveLocalGame._gemGame = 10;
        Game.Tap("btnUpgradeHero");
        Assert.Equal(0, SaveLocalGame._gemGame);
        Assert.Equal(4, SaveLocalGame.arrTowerLevel[0]);
        Assert.Equal("UI_Common__hunshi", Game.Sprite("iconPrice"));
        Assert.Equal("(+50)", Game.Text("txtUpgradeAtk"));
        // The skill bar's clip x is -1 plus the skill value over 1000; a skill of 250, for
        // example, gives -0.75.
        Assert.Equal(-1f + int.Parse(Game.Text("txtCurrentSkill")) / 1000f, Game.Get<tk2dClippedSprite>("barSkill").ClipRect.x, 4);
        // With 0 gems the upgrade opens the shop and the level stays at 4.
        Game.Tap("btnUpgradeHero");
        Assert.True(Game.Active("shop"));
        Assert.Equal(4, SaveLocalGame.arrTowerLevel[0]);

        // Choosing hero 4 changes the names and stats and shows only that hero's model.
        Game.Tap("btnHero4");
        Assert.Equal("Raigor Stonehoof", Game.Text("txtTotalName2"));
        Assert.Equal("280", Game.Text("txtCurrentAtk"));
        Assert.True(Game.Active("heroModel4"));
        Assert.False(Game.Active("heroModel0"));
    }

    [Fact]
    public void BattleBuildsBuysUpgradesSellsAndTargets()
    {
        Game.Start();
        // Choosing hero index 12 is what makes the buy menu offer buyTower12.
        SelectMapController.arrSelectHeroes[12] = 1;
        Game.Load("GamePlay");
        // Tapping a plot enters buy mode, marks the plot with the target sprite and centres the
        // buy label on it.
        Game.Tap("build1");
        Assert.True(TowerManager.isBuy);
        Assert.Equal("ui_build_target", Game.Sprite("build1"));
        Assert.True(Game.Get<MeshRenderer>("build1").enabled);
        Assert.Equal(Game.Find("build1").transform.position.x, Game.Find("buyLabel").transform.position.x);
        Game.Wait(0.1f);
        Game.Tap("buyTower12(Clone)");
        Assert.Equal(400, GamePlayManager.golds);
        Game.Wait(0.1f);
        Assert.Equal(-32f, Game.Find("tower12(Clone)").transform.position.y);

        // Type 10's upgrade is priced from row 8; the sale refunds half of all that was spent.
        Game.Tap("tower12(Clone)");
        var panel = Game.Get<UpgradePanel>("upgradePanel");
        Assert.Equal(180f, panel.priceUpgrade);
        Game.Tap("btnUpgradeTower");
        Assert.Equal(220, GamePlayManager.golds);
        Assert.Equal(1, Game.Get<Tower>("tower12(Clone)").currentSkin);
        Game.Wait(0.3f);
        Game.Tap("tower12(Clone)");
        // The refund of 190 is half of 380, which is the 180 upgrade plus a 200 purchase; 220 +
        // 190 gives the 410 that follows.
        Assert.Equal(190f, panel.priceSell);
        Game.Tap("btnSell");
        Assert.Equal(410, GamePlayManager.golds);
        Assert.False(Game.Exists("tower12(Clone)"));

        Game.Wait(0.3f);
        // Tapping a prop moves the target icon onto it, and tapping the background parks the icon
        // at x = -1000.
        Game.Tap("prop1");
        Game.Wait(0.1f);
        Assert.Equal(Game.Find("prop1").transform.position.x, Game.Find("targetIcon").transform.position.x);
        Game.Tap("background");
        Game.Wait(0.1f);
        Assert.Equal(-1000f, Game.Find("targetIcon").transform.position.x);
    }

    [Fact]
    public void SpawnedEnemyWalksItsPathAndDiesPayingOutUnderBurn()
    {
        Game.Start("GamePlay");
        // The spawn message creates the enemy and removes the spawn point. The enemy has 120 hp,
        // is listed in arrEnemies and walks 43 to 46 units in one second.
        Game.Run("send spawn2 SinhQuai");
        Assert.False(Game.Exists("spawn2"));
        Game.Wait(0.1f);
        var enemy = Game.Get<Enemy>("monster_silingfashi(Clone)");
        Assert.Equal(120f, enemy.mHp);
        Assert.Contains(enemy.gameObject, GamePlayManager.arrEnemies);
        float x = enemy.transform.position.x;
        Game.Wait(1f);
        Assert.InRange(enemy.transform.position.x - x, 43f, 46f);

        // A burn of 60 kills the enemy within 6.1 s. The enemy leaves arrEnemies, golds reaches
        // 611, the die sound plays and an +11 gold label appears.
        Game.Run("send monster_silingfashi(Clone) BurnEnemy 60");
        Game.Wait(6.1f);
        Assert.False(Game.Exists("monster_silingfashi(Clone)"));
        Assert.Empty(GamePlayManager.arrEnemies);
        Assert.Equal(611, GamePlayManager.golds);
        Assert.Equal(1f, Game.Get<GamePlayManager>("GamePlayManager").timeLeft);
        Assert.Contains("audio: enemyDie", Game.Printed);
        Assert.Equal("+11", Game.Text("goldIncreament(Clone)"));
    }

    [Fact]
    public void LivesAreShownAndTheLastLeakPlaysTheLoss()
    {
        Game.Start("GamePlay");
        Assert.Equal("20", Game.Text("txtHealth"));
        // With one life left, the enemy from spawn1 reaches the end within 35 s. That leak brings
        // health to 0, ends the game, shows 0 and plays the castle's "lose 2" animation.
        Game.Get<GamePlayManager>("GamePlayManager").health = 1;
        Game.Run("send spawn1 SinhQuai");
        Game.Wait(35f);
        Assert.False(Game.Exists("monster_shishigui(Clone)"));
        Assert.Equal(0, Game.Get<GamePlayManager>("GamePlayManager").health);
        Assert.True(GamePlayManager.isGameOver);
        Assert.Equal("0", Game.Text("txtHealth"));
        Assert.Equal("lose 2", Game.Get<SkeletonAnimation>("castle").state.ToString());
    }

    [Fact]
    public void WinPanelShowsTheLevelsStars()
    {
        Game.Start();
        // The Star value comes from the saved stars of the chosen level at index level - 1, so
        // level 3 reads arrStarEasy[2].
        SelectMapController.levelSelected = 3;
        SaveLocalGame.arrStarEasy[2] = 2;
        Game.Load("GamePlay");
        Game.Run("enable winPanel");
        Assert.Equal(2, Game.Get<Animator>("winPanel").GetInteger("Star"));
        Game.Run("send winPanel nextStarAnim");
        Assert.Contains("audio: Star", Game.Printed);

        Game.Start();
        SelectMapController.levelSelected = 3;
        // In hard mode the same level reads arrStarHard[2] instead.
        SelectMapController.isHard = true;
        SelectMapController.arrStarHard[2] = 3;
        Game.Load("GamePlay");
        Game.Run("enable winPanel");
        Assert.Equal(3, Game.Get<Animator>("winPanel").GetInteger("Star"));
    }

    [Fact]
    public void TutorialStepsShowInOrderPauseAndAreSaved()
    {
        // With the tutorials not done, one mask appears, time stops, and taps on anything else
        // only print a message.
        Game.Start("SelectLevel", tutorialsDone: false);
        Assert.Single(Engine.Live(), g => g.name == "mask");
        Assert.Equal(0f, Time.timeScale);
        Game.Tap("btnShop");
        Assert.Contains("btnShop: the tutorial holds the input", Game.Printed);
        Assert.False(Game.Active("shop"));

        // Each mask tap saves its step at once; the prefs string is the comma-joined list, so it
        // starts "1,0,".
        Game.Tap("mask");
        Assert.Equal(1, SaveLocalGame.Tutorials[0]);
        Assert.StartsWith("1,0,", PlayerPrefs.GetString("Tutorials"));
        Assert.True(Game.Active("inforMap"));
        Game.Wait(0.1f);
        Assert.Single(Engine.Live(), g => g.name == "mask");
        Assert.Equal(Game.Find("btnNext").transform.position.x, Game.Find("mask").transform.position.x);
        // Steps 1 to 3 lead into the battle. Time runs at load, then stops again one frame later
        // for the battle steps: building, buying, upgrading and the last tap. That tap saves steps
        // 0 to 8 and lets time run.
        foreach (int step in new[] { 1, 2, 3 })
        {
            Game.Tap("mask");
            Assert.Equal(1, SaveLocalGame.Tutorials[step]);
        }
        Assert.Equal("GamePlay", Engine.Scene);
        Assert.Equal(1f, Time.timeScale);
        Game.Wait(0.1f);
        Assert.Equal(0f, Time.timeScale);
        Game.Tap("mask");
        Game.Wait(0.1f);
        Game.Tap("mask");
        Assert.True(TowerManager.isBuy);
        Game.Wait(0.1f);
        Game.Tap("buyTower1(Clone)");
        Game.Wait(0.1f);
        Game.Tap("mask");
        Assert.True(Game.Get<TowerManager>("TowerManager").m_UpgradePanelIsEnabled);
        Game.Tap("mask");
        Assert.Equal(1, Game.Get<Tower>("tower1(Clone)").currentSkin);
        Game.Wait(0.1f);
        Game.Tap("mask");
        Assert.All(SaveLocalGame.Tutorials.Take(9), step => Assert.Equal(1, step));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void DeathEffectScalesUpAndGoes()
    {
        Game.Start("GamePlay");
        Game.Run("send spawn1 SinhQuai");
        Game.Wait(0.1f);
        // Setting hp to 0 kills the enemy. The death effect then grows to a scale of 0.9 to 1.2
        // and is gone 0.3 s later.
        Game.Get<Enemy>("monster_shishigui(Clone)").mHp = 0f;
        Game.Wait(0.1f);
        Game.Wait(0.2f);
        Vector3 scale = Game.Get<tk2dSprite>("effectDie(Clone)").scale;
        Assert.InRange(scale.x, 0.9f, 1.2f);
        Game.Wait(0.3f);
        Assert.False(Game.Exists("effectDie(Clone)"));
    }
}
