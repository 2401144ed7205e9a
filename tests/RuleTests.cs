/*
 * Drives the game through the Game test harness. Each test starts a scene, sets shared static
 * flags, taps and waits, then checks positions, sprites, texts and saved values. The static fields
 * on SelectMapController, GamePlayManager, SaveLocalGame and SettingGame are set before the spawn
 * or scene load that reads them, so moving a setup line after that call changes what is tested.
 * Each test begins with Game.Start before touching that shared state.
 */
using System.Linq;
using SA.CrossPlatform.InApp;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the jobs rest on, related cases grouped.</summary>
public class RuleTests
{
    /// <summary>
    /// Sends the spawn command to the marker and waits 0.1 s for it to act. It then fetches the new
    /// enemy by the "(Clone)" suffix Unity gives instantiated copies.
    /// </summary>
    static Enemy Spawn(string marker, string enemy)
    {
        Game.Run("send " + marker + " SinhQuai");
        Game.Wait(0.1f);
        return Game.Get<Enemy>(enemy + "(Clone)");
    }

    /// <summary>
    /// Each row is hard, endless, boss, the endless count and the expected hp, compared to two
    /// decimals. All flags off gives 100 and hard alone gives 170. Endless gives 400 at count 0 but
    /// 8160 at count 2, so the count only matters in those rows.
    /// </summary>
    [Theory]
    [InlineData(false, false, false, 2, 100f)]
    [InlineData(true, false, false, 2, 170f)]
    [InlineData(true, true, false, 2, 8160f)]
    [InlineData(false, true, false, 0, 400f)]
    [InlineData(false, false, true, 2, 600f)]
    public void EnemyHpScalesByMode(bool hard, bool endless, bool boss, int count, float hp)
    {
        Game.Start("GamePlay");
        SelectMapController.isHard = hard;
        SelectMapController.isEndless = endless;
        SelectMapController.isBoss = boss;
        // Rows without endless still set the count to 2, so their expected hp must hold with a
        // nonzero count.
        GamePlayManager.countIndexEnless = count;
        Assert.Equal(hp, Spawn("spawn1", "monster_shishigui").mHp, 2);
    }

    [Fact]
    public void SlowStunAndPushBackChangeTheWalk()
    {
        Game.Start("GamePlay");
        Enemy enemy = Spawn("spawn1", "monster_shishigui");
        // Three seconds in, the enemy is walking at its normal pace before any effect is applied.
        Game.Wait(3f);
        float x = enemy.transform.position.x;
        enemy.slowEnemy(1f);
        Game.Wait(1f);
        // A slowed second covers 19 to 21.5 units, about half of the 38 to 41 units an unslowed
        // second covers below.
        Assert.InRange(enemy.transform.position.x - x, 19f, 21.5f);
        x = enemy.transform.position.x;
        enemy.StunEnemy(1f);
        Game.Wait(1f);
        // While stunned, at most 1.5 units of drift are allowed.
        Assert.InRange(enemy.transform.position.x - x, 0f, 1.5f);
        x = enemy.transform.position.x;
        enemy.backEnemy(0.5f);
        Game.Wait(0.5f);
        // The push-back moves the enemy the other way, 90 to 101 units in half a second, much
        // faster than walking.
        Assert.InRange(x - enemy.transform.position.x, 90f, 101f);
        // Seven seconds in, the enemy walks back at its own speed for two seconds.
        Game.Wait(1.6f);
        x = enemy.transform.position.x;
        Game.Wait(1f);
        Assert.InRange(x - enemy.transform.position.x, 38f, 41f);
        // Once the game is lost, enemies stop.
        GamePlayManager.isGameOver = true;
        x = enemy.transform.position.x;
        Game.Wait(1f);
        Assert.Equal(x, enemy.transform.position.x);
    }

    [Fact]
    public void EnemyOnALoopingMapGoesRoundInsteadOfLeaking()
    {
        Game.Start();
        // Set between Start and Load so the GamePlay scene builds level 5. The next assert checks
        // the map type as a precondition.
        SelectMapController.levelSelected = 5;
        Game.Load("GamePlay");
        Assert.Equal("1", Game.Get<GamePlayManager>("GamePlayManager").map.Type);
        Spawn("spawn1", "monster_shishigui");
        // After 35 s the enemy still exists and health is still 20, so the run lost no life.
        Game.Wait(35f);
        Assert.True(Game.Exists("monster_shishigui(Clone)"));
        Assert.Equal(20, Game.Get<GamePlayManager>("GamePlayManager").health);
    }

    [Fact]
    public void BuyLabelStaysOnScreenBesideItsSpot()
    {
        Game.Start("GamePlay");
        var label = Game.Get<TowerLabel>("buyLabel");
        // At (400, 250) label2 is offset left and down to (-95, -70) and label1 stays hidden. At
        // (-400, 0) the offset flips to (95, 70). At (0, 300) it is (0, -70). A second argument of
        // 0 hides every label.
        label.VisibleLabel(new Vector3(400, 250, 0), 2);
        Assert.Equal(new Vector3(-95, -70, 0), Game.Find("label2").transform.localPosition);
        Assert.False(Game.Active("label1"));
        Assert.Equal(400f, Game.Find("buyLabel").transform.position.x);
        label.VisibleLabel(new Vector3(-400, 0, 0), 1);
        Assert.Equal(new Vector3(95, 70, 0), Game.Find("label1").transform.localPosition);
        label.VisibleLabel(new Vector3(0, 300, 0), 1);
        Assert.Equal(new Vector3(0, -70, 0), Game.Find("label1").transform.localPosition);
        label.VisibleLabel(Vector3.zero, 0);
        Assert.DoesNotContain(label.labels, l => l.activeSelf);
    }

    [Fact]
    public void TutorialStepWaitsForThePreviousOneShowsOnceAndHands()
    {
        Game.Start("SelectLevel", tutorialsDone: false);
        // Step 3 is shown before step 0. Only one mask may be live, so the later step must not add
        // its own.
        TutorialManager.Instance.GetTutorialByIndex(3).Show(null, Vector3.zero, new Vector2(1, 1));
        TutorialManager.Instance.GetTutorialByIndex(0).Show(null, Vector3.zero, new Vector2(1, 1));
        Assert.Single(Engine.Live(), g => g.name == "mask");

        Game.Start();
        // Marking step 8 unseen before loading makes it show. The camera then accepts only layer 8
        // (1 << 8 = 256) and time is paused. Tapping the mask restores -1, which lets every layer
        // through, sets timeScale back to 1 and saves the step as 1.
        SaveLocalGame.Tutorials[8] = 0;
        Game.Load("GamePlay");
        var camera = Camera.main.GetComponent<tk2dUICamera>();
        Assert.Equal(1 << 8, camera.raycastLayerMask);
        Assert.Equal(0f, Time.timeScale);
        Game.Tap("mask");
        Assert.Equal(-1, camera.raycastLayerMask);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, SaveLocalGame.Tutorials[8]);
        Game.Wait(0.1f);
        Assert.False(Game.Exists("mask"));
    }

    [Fact]
    public void UpgradePanelShowsUnaffordableAndMaxAndKeepsButtonsOnScreen()
    {
        Game.Start();
        SelectMapController.arrSelectHeroes[1] = 1;
        Game.Load("GamePlay");
        Game.Tap("build2");
        Game.Wait(0.1f);
        Game.Tap("buyTower1(Clone)");
        Game.Wait(0.1f);
        Game.Tap("tower1(Clone)");
        Game.Wait(0.1f);
        // The upgrade button sits at (-105, 0, -18.2) beside this spot.
        Assert.Equal(new Vector3(-105f, 0f, -18.2f), Game.Find("btnUpgradeTower").transform.localPosition);
        Assert.Equal("ui_build_lvlupbutton", Game.Sprite("btnUpgradeTower"));
        // With 100 gold the sprite switches to the cannot-afford one within 0.1 s. Tapping it
        // leaves the skin at 0 and the gold at 100.
        GamePlayManager.golds = 100;
        Game.Wait(0.1f);
        Assert.Equal("ui_build_lvlupcannot", Game.Sprite("btnUpgradeTower"));
        Game.Tap("btnUpgradeTower");
        Assert.Equal(0, Game.Get<Tower>("tower1(Clone)").currentSkin);
        Assert.Equal(100, GamePlayManager.golds);

        GamePlayManager.golds = 5000;
        // Two upgrades with 0.3 s waits bring the skin to 2. That is the top level here: the
        // button shows the max sprite, the price is empty and the button ignores touches.
        for (int level = 1; level <= 2; level++)
        {
            Game.Wait(0.3f);
            Game.Tap("tower1(Clone)");
            Game.Tap("btnUpgradeTower");
        }
        Assert.Equal(2, Game.Get<Tower>("tower1(Clone)").currentSkin);
        Game.Wait(0.3f);
        Game.Tap("tower1(Clone)");
        Game.Wait(0.1f);
        Assert.Equal("ui_build_max", Game.Sprite("btnUpgradeTower"));
        Assert.Equal(string.Empty, Game.Text("txtPriceUpgrade"));
        Game.Tap("btnUpgradeTower");
        Assert.Contains("btnUpgradeTower does not take touches now", Game.Printed);
    }

    [Fact]
    public void TowerMenusCloseOnTheNextTapAndBuyingNeedsGold()
    {
        Game.Start();
        SelectMapController.arrSelectHeroes[1] = 1;
        Game.Load("GamePlay");
        Game.Tap("build1");
        // Tapping another spot while a menu is open only closes the menu. isBuy is false, build1's
        // renderer is off and buyLabel is parked at x -1800.
        Game.Tap("build3");
        Assert.False(TowerManager.isBuy);
        Assert.False(Game.Get<MeshRenderer>("build1").enabled);
        Assert.Equal(-1800f, Game.Find("buyLabel").transform.position.x);
        // A second tap on build3 opens its menu, so buyLabel moves to that spot's x. A tap on
        // nothing closes it again.
        Game.Tap("build3");
        Assert.Equal(Game.Find("build3").transform.position.x, Game.Find("buyLabel").transform.position.x);
        Game.Tap(null);
        Assert.False(TowerManager.isBuy);

        // With 50 gold the purchase fails: no tower appears and the gold stays 50.
        GamePlayManager.golds = 50;
        Game.Tap("build1");
        Game.Wait(0.1f);
        Game.Tap("buyTower1(Clone)");
        Game.Wait(0.1f);
        Assert.False(Game.Exists("tower1(Clone)"));
        Assert.Equal(50, GamePlayManager.golds);
    }

    [Fact]
    public void UpgradeScreenSendsRealMoneyHeroesToTheStore()
    {
        Game.Start();
        // Set before loading so the Upgrade screen opens on hero 7. By default payment answers
        // fail, so the first tap only prints an error and the level stays 0.
        SettingGame.typeOpenShop = 7;
        Game.Load("Upgrade");
        Game.Tap("btnUpgradeHero");
        Assert.Contains("dialog: Error: Payment failed!", Game.Printed);
        Assert.Equal(0, SaveLocalGame.arrTowerLevel[7]);
        try
        {
            UM_InAppService.Client.AnswerPaid(true);
            Game.Tap("btnUpgradeHero");
            Assert.Equal(1, SaveLocalGame.arrTowerLevel[7]);
            Assert.Equal("Upgrade", Game.Text("txtUpgradeLabel"));
            Game.Tap("btnMax");
        }
        finally { UM_InAppService.Client.AnswerPaid(false); }
        // btnMax takes the level from 1 to 6, then hides itself and shows "max" as the price.
        Assert.Equal(6, SaveLocalGame.arrTowerLevel[7]);
        Assert.False(Game.Active("btnMax"));
        Assert.Equal("max", Game.Text("txtPrice"));
    }

    [Fact]
    public void BackKeyClosesPanelsAsksToExitAndLeavesTheUpgradeScreen()
    {
        Game.Start("SelectLevel");
        Game.Tap("level1");
        // The first Escape closes the map info panel without opening a dialog. The next one asks
        // to exit: "no" keeps the game running and "yes" requests quit.
        Game.Run("key Escape");
        Assert.False(Game.Active("inforMap"));
        Assert.False(NativeDialogManager.Waiting);
        Game.Run("key Escape");
        Game.Run("no");
        Assert.False(Engine.QuitRequested);
        Game.Run("key Escape");
        Game.Run("yes");
        Assert.True(Engine.QuitRequested);

        Game.Start("Upgrade");
        // On the Upgrade screen, Escape loads SelectLevel instead of asking.
        Game.Run("key Escape");
        Assert.Equal("SelectLevel", Engine.Scene);
    }

    [Fact]
    public void MenuLogoLoopsItsSecondAnimationAfterTheFirst()
    {
        Game.Start("Menu");
        var logo = Game.Get<SkeletonAnimation>("logo");
        Assert.Equal("run 1", logo.state.ToString());
        // After 1.1 s the logo has moved from "run 1" to "run 2".
        Game.Wait(1.1f);
        Assert.Equal("run 2", logo.state.ToString());
    }
}
