/*
 * Runs game code inside the test process on the engine. The constructor gives each test a fresh
 * scene 99 that holds only a main camera. The Engine collection keeps these tests from running in
 * parallel, since they share singletons such as Reward, MainController, ControllerGame and Config.
 * Frames advances the engine and fails the test if anything logged contains "Error". The tests
 * cover reward and money maths, level progress and game end, reloading, guard AI actions, matrix
 * helpers, spawning and scene loading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.SniperCity;
using Assets.Scripts.SniperCity.Controllers;
using GARRITIX;
using RAIN.Action;
using RAIN.Core;
using RAIN.Representation;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The game's rules, in process; each test starts in a scene with only a main camera.</summary>
[Collection("Engine")]
public class RuleTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts in this empty scene whatever
    /// an earlier test loaded.
    /// </summary>
    public RuleTests()
    {
        Engine.AddScene(99, "Empty", () => new GameObject("Camera", typeof(Camera)).tag = "MainCamera");
        Engine.Start(99);
    }

    /// <summary>Runs frames; a script's exception (logged as an error) fails the test.</summary>
    private static void Frames(int count)
    {
        // The finally puts Console.Out back even when a frame throws, so later tests still write
        // to the real console.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { for (int i = 0; i < count; i++) Engine.RunFrame(); }
        finally { Console.SetOut(console); }
        // Any captured text containing "Error" fails the test, and the whole log becomes the
        // failure message.
        Assert.True(!log.ToString().Contains("Error"), log.ToString());
    }

    private static AI Spawn(GameObject prefab) { return Object.Instantiate(prefab).GetComponent<AIRig>().AI; }

    /// <summary>
    /// Places a plain object at x on the axis and returns what Guard.CreateSniperEntity makes of
    /// it.
    /// </summary>
    private static GameObject Sniper(float x)
    {
        var sniper = new GameObject("Sniper");
        sniper.transform.position = new Vector3(x, 0f, 0f);
        return Guard.CreateSniperEntity(sniper);
    }

    /// <summary>
    /// The cases test the edges: 50 of a best payout of 100 is only Finished, 51 to 99 is Good, and
    /// 100 is Excellent.
    /// </summary>
    [Theory]
    [InlineData(50, LevelStatus.Finished)]
    [InlineData(51, LevelStatus.Good)]
    [InlineData(99, LevelStatus.Good)]
    [InlineData(100, LevelStatus.Excellent)]
    public void CompletionRatesTheShareOfTheBestPayout(int amount, LevelStatus status)
    {
        Assert.Equal(status, Reward.GetInstance().GetDetailsCompletion(100, amount).Status);
    }

    [Fact]
    public void PayoutGivesHealthBonusFrom60PercentAndHeadshotsDouble()
    {
        Reward reward = Reward.GetInstance();
        // With no kills, health 60 earns 100 more than 59.9. A headshot and a body shot at zero
        // health earn 350.
        Assert.Equal(300, reward.GetAmountMoney(new List<Kill>(), 60f));
        Assert.Equal(200, reward.GetAmountMoney(new List<Kill>(), 59.9f));
        Assert.Equal(350, reward.GetAmountMoney(new List<Kill> { Kill.Headshot, Kill.Body }, 0f));
    }

    [Fact]
    public void RewardOfTheDocumentedExampleIsGoodWith550()
    {
        DetailsLevelCompletion details = Reward.GetInstance().GetReward(new List<Kill> { Kill.Headshot, Kill.Headshot, Kill.Body }, 75f);
        Assert.Equal(LevelStatus.Good, details.Status);
        Assert.Equal(550, details.MoneyReward);
    }

    [Fact]
    public void MoneyStaysWithinMinAndMax()
    {
        // Adding 100 would pass the 9,000,000 cap, so the sum is refused and Amount stays the
        // same. Adding 50 reaches the cap exactly. Deducting more than is held is refused, while
        // deducting all of it leaves 0.
        var money = new Assets.Scripts.SniperCity.Money { Amount = 8999950 };
        money.Add(100);
        Assert.Equal(8999950, money.Amount);
        money.Add(50);
        Assert.Equal(9000000, money.Amount);
        money.Deduct(9000001);
        Assert.Equal(9000000, money.Amount);
        money.Deduct(9000000);
        Assert.Equal(0, money.Amount);
    }

    [Fact]
    public void LevelStatusOnlyRises()
    {
        MainController main = MainController.GetInstance();
        // Initialize runs before SetLevelId and SetLevel, which then write into Config's level
        // list.
        main.Initialize();
        main.SetLevelId(3);
        main.SetLevel(true, LevelStatus.Good);
        // A lower status after Good is ignored.
        main.SetLevel(true, LevelStatus.Finished);
        Assert.Equal(LevelStatus.Good, Config.GetInstance().Levels[3].Status);
        main.SetLevel(true, LevelStatus.Excellent);
        Assert.Equal(LevelStatus.Excellent, Config.GetInstance().Levels[3].Status);
    }

    [Fact]
    public void AllGuardsDeadEndTheLastLevelAsCompleteOthersAsEnemysDead()
    {
        MainController.GetInstance().Initialize();
        ControllerGame game = ControllerGame.GetInstance();
        // The shared singleton's callback is kept and put back in the finally, so other tests keep
        // the original handler.
        Action<Finished> old = game.OnFinishedGame;
        var ends = new List<Finished>();
        game.OnFinishedGame = ends.Add;
        try
        {
            // Index 29 is the last of the 30 levels. Resetting the count before each level keeps
            // kills from carrying over, and the second death ends the level.
            foreach (int level in new[] { 29, 28 })
            {
                MainController.GetInstance().SetLevelId(level);
                game.ResetEnemyCount();
                game.SetEnemyCount(2);
                game.EnemyDie(1, Kill.Body);
                game.EnemyDie(2, Kill.Headshot);
            }
        }
        finally { game.OnFinishedGame = old; }
        Assert.Equal(new[] { Finished.Complete, Finished.EnemysDead }, ends);
        MainController.GetInstance().SetLevelId(29);
        // Asking for the next level on the last one stays at 29.
        MainController.GetInstance().SetNextLevelId();
        Assert.Equal(29, MainController.GetInstance().Level);
    }

    [Fact]
    public void ReloadTakesNoMoreThanTheReserveHolds()
    {
        Program.Register();
        MainController.GetInstance().Initialize();
        MainController.GetInstance().SetLevelId(0);
        // Register and SetLevelId come first, so scene 1 starts on level 0. Two frames let its
        // managers start up.
        Engine.Start(1);
        Frames(2);
        var weapons = Object.FindObjectOfType<Assets.Scripts.SniperCity.Behaviour.Managers.WeaponsManager>();
        weapons.Weapon.Ammo = 3;
        // With 3 rounds in reserve, six shots with 100 frames each leave room for reloads. Ending
        // at cage 3 with 0 reserve shows a reload took only the 3 rounds that were there.
        for (int shot = 0; shot < 6; shot++)
        {
            weapons.FireWeapon();
            Frames(100);
        }
        Assert.Equal((3, 0), (weapons.Weapon.CurrentCage, weapons.Weapon.Ammo));
    }

    [Fact]
    public void DetectSniperKeepsTheNearestSniperInRange()
    {
        AI ai = Object.Instantiate(Guard.CreatePrefab(), Vector3.zero, Quaternion.identity).GetComponent<AIRig>().AI;
        var detect = new DetectSniper { SniperVariable = new Expression("sniper") };
        detect.Start(ai);
        // A sniper at x = 70 alone is not detected. Once snipers at 30 and 10 exist, the one at 10
        // is stored under the "sniper" variable.
        Sniper(70f);
        Assert.Equal(ActionResult.FAILURE, detect.Execute(ai));
        Sniper(30f);
        GameObject near = Sniper(10f);
        Assert.Equal(ActionResult.SUCCESS, detect.Execute(ai));
        Assert.Same(near, ai.WorkingMemory.GetItem("sniper"));
    }

    [Fact]
    public void AlarmReachesSubscribedGuardsOnly()
    {
        GameObject prefab = Guard.CreatePrefab();
        // caller is a bare AI, not spawned. Only listener subscribes to "sniperChannel", so deaf
        // must get nothing.
        AI listener = Spawn(prefab), deaf = Spawn(prefab), caller = new AI();
        listener.GetCustomElement<CommunicationElement>().SubscribeTo("sniperChannel");
        var sniper = new GameObject("Sniper");
        caller.WorkingMemory.SetItem("sniper", sniper);
        new Alarm().Execute(caller);
        Assert.Same(sniper, listener.WorkingMemory.GetItem("sniper"));
        Assert.Null(deaf.WorkingMemory.GetItem("sniper"));
    }

    [Fact]
    public void DeadGuardReportsItsKillOnceAndLiesStill()
    {
        ControllerGame.GetInstance().ResetEnemyCount();
        GameObject guard = Object.Instantiate(Guard.CreatePrefab());
        HealthElement health = guard.GetComponent<AIRig>().AI.GetCustomElement<HealthElement>();
        health.ReceiveDamage(100, Kill.Headshot);
        // The second hit on an already dead guard records no kill. The 20 frames let the death
        // handling remove the colliders and make the body kinematic.
        health.ReceiveDamage(100, Kill.Body);
        Frames(20);
        Assert.Equal(new[] { Kill.Headshot }, ControllerGame.GetInstance().Kills);
        Assert.Empty(guard.GetComponentsInChildren<Collider>());
        Assert.True(guard.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void MatrixScaleIsColumnLengthsAndDeterminantIsOfThe3x3()
    {
        // A quarter turn about z of the scale (2, 3, 4), moved by (5, 0, 0).
        var m = new Matrix4x4 { m01 = -3f, m03 = 5f, m10 = 2f, m22 = 4f, m33 = 1f };
        // The scale is the length of each of the first three columns: (0,2,0) is 2, (-3,0,0) is 3
        // and (0,0,4) is 4. The translation column is left out. The upper 3x3 has determinant 4 *
        // (0*0 - (-3)*2) = 24.
        Assert.Equal(new Vector3(2f, 3f, 4f), m.GetScale());
        Assert.Equal(24f, m.GetDeterminant(), 4);
    }

    [Fact]
    public void SpawnerManagerSpawnsTheFirstEntryWithItsRouteAndNothingForNone()
    {
        var route = new GameObject("Route");
        route.transform.position = new Vector3(5f, 0f, 5f);
        var spawner = new Spawner { WaypointRoute = route, AI = Guard.CreatePrefab() };
        new GameObject("Spawners").AddComponent<SpawnerManager>().LevelSpawner = new[] { new LevelSpawner { Spawners = new[] { spawner } } };
        // A manager with an empty LevelSpawner array spawns nothing, so exactly one guard must
        // exist after one frame. It stands at the route's position and holds the route in
        // WaypointRoute.
        new GameObject("NoSpawners").AddComponent<SpawnerManager>().LevelSpawner = new LevelSpawner[0];
        Frames(1);
        AIRig guard = Assert.Single(Object.FindObjectsOfType<AIRig>());
        Assert.Same(route, guard.AI.WorkingMemory.GetItem("WaypointRoute"));
        Assert.Equal(route.transform.position, guard.transform.position);
    }

    [Fact]
    public void LoaderGoesThroughTheLoadingScreen()
    {
        Program.Register();
        Engine.Start(0);
        // One frame after LoadLevel the loading scene is current. By 20 frames the menu has loaded
        // and the loading-screen manager is gone.
        new GameObject("Loader").AddComponent<Loader>().LoadLevel(0);
        Frames(1);
        Assert.Equal("Loading", Engine.SceneName);
        Frames(20);
        Assert.Equal("Menu", Engine.SceneName);
        Assert.Null(Object.FindObjectOfType<LoadingScreenManger>());
    }
}
