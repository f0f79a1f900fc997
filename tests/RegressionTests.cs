/*
 * Regression tests drive the game through scripted Run commands and GameTest helpers, then assert
 * on live scene objects. Each test checks one behaviour: enemy hit points at spawn, homing-missile
 * steering, or repairing a destroyed turret.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Faults the game once had; the repair and game-over tests in GameplayTests also cover the
/// repair's end state and the game over.
/// </summary>
public class RegressionTests : GameTest
{
    [Fact]
    public void EnemyBodiesStartFullSoTheyTakeSeveralHitsAndSpawnersSpawn()
    {
        var spawner = ArrivedSpawner();
        // The spawner starts at 80, so 10 damage leaves it standing and able to spawn.
        Assert.Equal(80, spawner.HitPoints);
        spawner.DealDamage(10);
        Run("wait 0");
        // Unity's overloaded != is false once an object is destroyed.
        Assert.True(spawner != null);
        Assert.True(WaitFor(() => Enemies.Length > 0, 8));
        Run("wait 0");
        Assert.Equal(30, Enemies[0].HitPoints);
    }

    [Fact]
    public void AHomingMissileTurnsTowardTheEnemyNearestTheCentre()
    {
        Launch(1);
        Run("click P1");
        Run("click P1ChangeClass");
        Run("click P1Next");
        Run("click P1Next");
        Run("click P1Healer");
        Run("wait 4.2");
        var target = ArrivedSpawner();
        // Aims at the spawner's position negated, so a matching angle below comes from the missile
        // turning, not from the aim.
        Aim(1, -target.transform.position);
        Run("axis P1Shot 1 0");
        Run("wait 0.1");
        // Position magnitude is the distance from the centre, so First is the nearest enemy.
        var nearest = Object.FindObjectsOfType<EnemyBody>().OrderBy(e => e.transform.position.magnitude).First();
        var missile = Object.FindObjectsOfType<BulletMovementFollower>().Single();
        Near(Program.Angle(nearest.transform.position), Program.Angle(missile.transform.up), 1);
    }

    [Fact]
    public void HealRepairsADestroyedTurretFromTheHangarAndSendsItOut()
    {
        Launch(1);
        // A full body is 100, so 1000 damage destroys it.
        Turret(1).PlayerBody.DealDamage(1000);
        Run("wait 1.1");
        Run("click P1");
        Run("click P1Heal");
        Assert.Equal(PlayerState.Repairing, Turret(1).State);
        WaitCalm(5);
        // Partway through the repair the turret is still hidden.
        Assert.InRange(Turret(1).PlayerBody.HitPoints, 20, 60);
        Assert.True(Turret(1).PlayerPivot.IsHidden);
        WaitCalm(14);
        Assert.Equal(100, Turret(1).PlayerBody.HitPoints);
        Assert.True(Turret(1).IsInGame);
        Assert.Equal(PlayerState.ReadyForGame, Data(1).State);
        Run("click P1");
        Assert.True(Scene.Upgrades[0].gameObject.activeSelf);
        Launch(1);
        Assert.True(Turret(1).PlayerPivot.IsHidden);
    }
}
