using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test loads the start's scene afresh and plays it through the typed commands.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Debug.unityLogger.logEnabled = false;
        UnityEngine.Random.InitState(7);
        Scene.Load();
    }

    protected static string Run(string line) => Program.Run(line);

    protected static MiniPlayersManager Manager => Scene.Master.Manager;
    protected static MiniPlayerBase Turret(int n) => Manager.GetPlayer((PlayerNumber)(n - 1));
    protected static PlayerData Data(int n) => Manager.GetPlayerData((PlayerNumber)(n - 1));
    protected static Button ButtonOf(int n) => Scene.Buttons[n - 1].GetComponent<Button>();

    protected static EnemyBody[] Spawners =>
        Object.FindObjectsOfType<EnemySpawner>().Select(s => s.GetComponent<EnemyBody>()).ToArray();

    protected static EnemyBody[] Enemies =>
        Object.FindObjectsOfType<EnemyMovement>().Select(s => s.GetComponent<EnemyBody>()).ToArray();

    /// <summary>Plays frames until the condition holds, for at most the given seconds.</summary>
    protected static bool WaitFor(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++) Engine.Frame();
        return condition();
    }

    /// <summary>Waits, shooting down each spawner as it comes, so that no enemy disturbs the test.</summary>
    protected static void WaitCalm(float seconds)
    {
        for (int i = 0; i < seconds * 60; i++)
        {
            foreach (var spawner in Spawners) spawner.DealDamage(1000);
            Engine.Frame();
        }
    }

    protected static void Launch(int n)
    {
        Run("key " + n);
        Run("wait 1.1");
    }

    /// <summary>Holds the turret's move axis just long enough to face the point from the centre.</summary>
    protected static void Aim(int n, Vector3 point)
    {
        var turn = (Program.Angle(point) - Program.Angle(Turret(n).transform.up) + 540) % 360 - 180;
        var frames = Math.Max(1, (int)Math.Ceiling(Math.Abs(turn) / 5));
        Run(FormattableString.Invariant($"axis P{n}Move {-turn / (5 * frames)} {frames / 60f}"));
    }

    /// <summary>Asserts that two angles in degrees lie within the tolerance of each other.</summary>
    protected static void Near(float expected, float actual, float tolerance = 0.5f) =>
        Assert.InRange((actual - expected + 540) % 360 - 180, -tolerance, tolerance);

    /// <summary>Waits for a spawner to come and finish its flight.</summary>
    protected static EnemyBody ArrivedSpawner()
    {
        Assert.True(WaitFor(() => Spawners.Any(), 8));
        Run("wait 2.6");
        return Spawners.First();
    }
}
