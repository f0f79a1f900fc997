/*
 * Plays each feature of the game through the scene that the GameTest constructor loads afresh,
 * with Random seeded to 7, so hit points, money and mana start from the same values in every test.
 * Input arrives through Run's typed commands (key, wait, axis, click, scroll) or through direct
 * calls such as DealDamage and AddMana. Time moves only as those commands, or the WaitFor,
 * WaitCalm, Launch and ArrivedSpawner helpers, step Engine.Frame at 60 frames a second. Checks
 * read back positions, states, HUD controls and which objects exist, and private fields of
 * EnemySpawner and DropperComponent are read or set by reflection.
 */
using System.Linq;
using System.Reflection;
using Assets.Scripts.PowerUps;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test for each feature of the game, played through the start's scene.</summary>
public class GameplayTests : GameTest
{
    [Fact]
    public void StartShowsTheMasterWithFourHiddenTurretsAndTheHud()
    {
        Assert.Equal(Vector3.zero, Scene.Master.transform.position);
        Assert.Equal(4, Object.FindObjectsOfType<MiniPlayerPivot>().Length);
        for (int n = 1; n <= 4; n++)
        {
            Assert.True(Turret(n).PlayerPivot.IsHidden);
            Assert.False(Turret(n).IsInGame);
            Assert.Equal(PlayerState.NotInGame, Data(n).State);
            Assert.False(Scene.Upgrades[n - 1].gameObject.activeSelf);
            Assert.False(Scene.Classes[n - 1].gameObject.activeSelf);
        }
        // Full bars and 60 money are the base that later tests count from: one 100-point hit
        // leaves 300, and an upgrade bought from 60 leaves 10.
        Assert.Equal((400f, 400f), (Scene.HpSlider.value, Scene.HpSlider.maxValue));
        Assert.Equal((100f, 100f), (Scene.ManaSlider.value, Scene.ManaSlider.maxValue));
        Assert.Equal("60", Scene.MoneyText.text);
        Assert.False(Scene.Gui.BeerPauseCanvas.enabled);
    }

    [Fact]
    public void KeySlidesATurretOutAndBackButNotADestroyedOne()
    {
        // A key press starts a slide of about a second: half way through, the turret is 0.8 to 1.6
        // up but not yet in play, and by 1.1 s it is in game and ready; a second press slides it
        // back.
        Run("key 1");
        Run("wait 0.5");
        Assert.InRange(Turret(1).transform.localPosition.y, 0.8f, 1.6f);
        Assert.False(Turret(1).IsInGame);
        Run("wait 0.6");
        Assert.True(Turret(1).IsInGame);
        Assert.True(Turret(1).PlayerPivot.IsReady);
        Run("key 1");
        Run("wait 1.1");
        Assert.False(Turret(1).IsInGame);
        Assert.True(Turret(1).PlayerPivot.IsHidden);

        // Turret 2 is destroyed before its key is pressed, so the same press and 1.1 s wait leave
        // it hidden and out of the game.
        Turret(2).PlayerBody.DealDamage(1000);
        Launch(2);
        Assert.False(Turret(2).IsInGame);
        Assert.True(Turret(2).PlayerPivot.IsHidden);
    }

    [Fact]
    public void TurretTurnsAndFiresAlongItsFacingAtItsReloadRate()
    {
        // Turret 2 turns while still hidden. At the rate Aim relies on, 5° a frame against the
        // axis sign, 0.5 s is 30 frames and −150°, so turret 1 reaching 210 means it started at 0.
        Run("axis P2Move 1 0.5");
        Near(90, Program.Angle(Turret(2).transform.up));
        Launch(1);
        Run("axis P1Move 1 0.5");
        Near(210, Program.Angle(Turret(1).transform.up));

        var animator = Turret(1).GetComponentInChildren<Animator>();
        // A zero-length hold fires at once: one animator trigger and a live muzzle particle
        // system.
        Run("axis P1Shot 1 0");
        Assert.Equal(1, animator.triggersSet);
        Assert.True(Turret(1).GetComponentInChildren<ParticleSystem>().IsAlive());
        // A full second's hold adds only one more trigger, so the reload keeps shots apart; each
        // shell flies along the 210° facing and sits under EnemiesContainer.
        Run("axis P1Shot 1 1");
        var bullets = Object.FindObjectsOfType<BulletExplosive>();
        Assert.Equal(2, animator.triggersSet);
        Assert.NotEmpty(bullets);
        Assert.All(bullets, b => Near(210, Program.Angle(b.transform.up)));
        Assert.All(bullets, b => Assert.Same(EnemiesContainer.Instance.transform, b.transform.parent));
        Run("wait 2.1");
        Assert.Empty(Object.FindObjectsOfType<BulletExplosive>());
    }

    [Fact]
    public void MasterFliesOppositeToItsInputOnceTheWaveHasArrived()
    {
        // Before the wave has arrived, the input is ignored and the master stays at the origin.
        Run("axis Horizontal 1 1");
        Assert.Equal(Vector3.zero, Scene.Master.Movement.Position);
        Run("wait 3");
        // With the wave in, holding +1 for 2 s carries the master past x = −3, opposite to the
        // input.
        Run("axis Horizontal 1 2");
        var position = Scene.Master.Movement.Position;
        Assert.True(position.x < -3);
        Run("wait 1");
        // position is a copy of the struct, so this shifts only the expected value: a second with
        // no input should carry the master 3 further along −x.
        position.x -= 3;
        Assert.Equal(position.x, Scene.Master.Movement.Position.x, 2);
        // EnemiesContainer sits where the master is, and the background offset is x × 0.1 / 40;
        // for x = −9 that is −0.0225.
        Assert.Equal(Scene.Master.Movement.Position, EnemiesContainer.Instance.transform.position);
        Assert.Equal(position.x * 0.1f / 40, Scene.Background.material.GetTextureOffset("_MainTex").x, 4);
    }

    [Fact]
    public void WavesFollowEachOtherAndGrowPastTheList()
    {
        // Wave 1 starts with the Vertex effect playing and the wave text at 1.
        var vertex = Object.FindObjectsOfType<ParticleSystem>().Single(p => p.name == "Vertex");
        Assert.True(vertex.IsAlive());
        Assert.Equal("1", Scene.WaveText.text);
        // The first spawner appears within 4 s near y = 10 and, once ArrivedSpawner has waited out
        // its flight, rests 8 from the centre.
        Assert.True(WaitFor(() => Spawners.Length == 1, 4));
        Assert.Equal(10, Spawners[0].transform.position.y, 1);
        var spawner = ArrivedSpawner();
        Assert.Equal(8, spawner.transform.position.magnitude, 2);
        Assert.True(WaitFor(() => Enemies.Length > 0, 8));

        for (int wave = 0; wave < 2; wave++)
        {
            // Each pass waits for a lone spawner and kills every spawner, and the wave text moves
            // to wave + 2 at once, before any frame runs.
            Assert.True(WaitFor(() => Spawners.Length == 1, 8));
            Run("wait 0");
            // The second wave's first spawner dies before its second one comes: the wave goes on.
            if (wave == 1)
            {
                Spawners[0].DealDamage(1000);
                Run("wait 0");
                Assert.Equal("2", Scene.WaveText.text);
                Assert.True(WaitFor(() => Spawners.Length == 1, 2));
                Run("wait 0");
            }
            foreach (var s in Spawners) s.DealDamage(1000);
            Assert.Equal((wave + 2).ToString(), Scene.WaveText.text);
            Run("wait 0");
        }
        // Eight more seconds bring three spawners at once, each with a spawnDelayMultiplier, read
        // by reflection, of 0.8 × 0.9 = 0.72 to four places.
        Run("wait 8");
        Assert.Equal(3, Spawners.Length);
        var delay = typeof(EnemySpawner).GetField("spawnDelayMultiplier", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.All(Spawners, s => Assert.Equal(0.8f * 0.9f, (float)delay.GetValue(s.GetComponent<EnemySpawner>()), 4));
    }

    [Fact]
    public void EnemiesCloseInFaceTheCentreAndFire()
    {
        // Up to 15 s for the first enemy. Three seconds later it should be 3.9 to 6.2 from the
        // centre and face it within 2°, since Angle(−at) is the direction from the enemy to the
        // origin.
        Assert.True(WaitFor(() => Enemies.Length > 0, 15));
        var enemy = Enemies[0];
        Run("wait 3");
        var at = enemy.transform.position;
        Assert.InRange(at.magnitude, 3.9f, 6.2f);
        Near(Program.Angle(-at), Program.Angle(enemy.transform.up), 2);
        Run("wait 1");
        // A further second should move it around the centre by 0.2° to 20°, and within 5 s it
        // should have hit the master.
        Assert.InRange(System.Math.Abs(Program.Angle(at) - Program.Angle(enemy.transform.position)), 0.2f, 20);
        Assert.True(WaitFor(() => Scene.Master.Body.HitPoints < 400, 5));

        Launch(1);
        // Turret 1 is re-aimed at the enemy every 0.2 s, for at most 40 rounds (8 s), until the
        // enemy has hit it.
        for (int i = 0; i < 40 && Turret(1).PlayerBody.HitPoints == 100; i++)
        {
            Aim(1, enemy.transform.position);
            Run("wait 0.2");
        }
        Assert.True(Turret(1).PlayerBody.HitPoints < 100);
    }

    [Fact]
    public void AShellDamagesEveryEnemyInItsBlastAndLeavesAPassingEffect()
    {
        Launch(1);
        var spawner = ArrivedSpawner();
        Assert.True(WaitFor(() => Enemies.Length > 0, 8));
        var enemy = Enemies[0];
        // One shell is aimed at the arrived spawner; within 2 s the spawner drops from 80 to 72, 8
        // points, and the same blast leaves the enemy at 22.
        Aim(1, spawner.transform.position);
        Run("axis P1Shot 1 0");
        Assert.True(WaitFor(() => spawner.HitPoints < 80, 2));
        Assert.Equal(72, spawner.HitPoints);
        Assert.Equal(22, enemy.HitPoints);
        // The shell is gone and leaves one ParticleDeleter whose effect plays; 0.6 s later it has
        // been destroyed, which the stub's == reports as null.
        Assert.Empty(Object.FindObjectsOfType<BulletExplosive>());
        var effect = Object.FindObjectsOfType<ParticleDeleter>().Single();
        Assert.True(effect.GetComponent<ParticleSystem>().IsAlive());
        Run("wait 0.6");
        Assert.True(effect == null);
    }

    [Fact]
    public void DeadBodiesAreRemovedAndADeadTurretIsRecalled()
    {
        var spawner = ArrivedSpawner();
        var told = 0;
        // The handler counts each Death call whose body is not null by the stub's ==.
        spawner.Death += body => told += body != null ? 1 : 0;
        spawner.DealDamage(1000);
        // A second hit on a body already at zero tells no one again.
        spawner.DealDamage(1000);
        Assert.Equal(1, told);
        // A zero wait is enough for the queued removal to go through.
        Run("wait 0");
        Assert.True(spawner == null);

        Launch(1);
        // A launched turret killed in play is brought back within 1.1 s. The object survives,
        // hidden and marked Destroyed, and its button shows the Destroyed sprite yet stays
        // clickable.
        Turret(1).PlayerBody.DealDamage(1000);
        Run("wait 1.1");
        Assert.True(Turret(1) != null);
        Assert.False(Turret(1).IsInGame);
        Assert.True(Turret(1).PlayerPivot.IsHidden);
        Assert.Equal(PlayerState.Destroyed, Data(1).State);
        Assert.Equal("Destroyed", ButtonOf(1).image.sprite.name);
        Assert.True(ButtonOf(1).interactable);
    }

    [Fact]
    public void ADyingEnemyDropsAPickupByWeight()
    {
        Assert.True(WaitFor(() => Enemies.Length > 0, 15));
        var dropper = Enemies[0].GetComponent<DropperComponent>();
        // DropChance is private, so reflection sets it to 1 on this enemy's dropper.
        typeof(DropperComponent).GetField("DropChance", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dropper, 1f);
        // Weight 100 for money and 0 for every other pickup leaves MoneyPowerUp as the only
        // possible choice.
        dropper.PowerUps = dropper.PowerUps.Select(p => new RandomPowerUp { PowerUp = p.PowerUp, DropChance = p.PowerUp is MoneyPowerUp ? 100 : 0 }).ToList();
        Run("wait 0");
        var at = dropper.transform.position;
        dropper.GetComponent<EnemyBody>().DealDamage(1000);
        // The pickup exists as soon as DealDamage returns, at the enemy's exact position and under
        // EnemiesContainer.
        var pickup = Object.FindObjectsOfType<PowerUpBase>().Single();
        Assert.IsType<MoneyPowerUp>(pickup);
        Assert.Equal(at, pickup.transform.position);
        Assert.Same(EnemiesContainer.Instance.transform, pickup.transform.parent);
    }

    [Fact]
    public void PickupsThatTouchTheMasterApplyTheirEffect()
    {
        var master = Scene.Master;
        // Clones the one prefab of type T under Scene.Prefabs at (x, 0, 0) and parents it to
        // EnemiesContainer, which keeps its world pose.
        PowerUpBase Drop<T>(float x) where T : PowerUpBase
        {
            var pickup = Object.Instantiate(Scene.Prefabs.transform.GetComponentsInChildren<T>().Single(), new Vector3(x, 0, 0), Quaternion.identity);
            pickup.transform.parent = EnemiesContainer.Instance.transform;
            return pickup;
        }
        // Four calm seconds let the wave arrive with every spawner shot down, so no enemy changes
        // money, health or mana.
        WaitCalm(4);
        var money = Drop<MoneyPowerUp>(6);
        // Each frame holds Horizontal at +1 for zero seconds until the pickup at x = 6 has been
        // taken, for at most 3 s.
        Assert.True(WaitFor(() => { Run("axis Horizontal 1 0"); return money == null; }, 3));
        // Money grows by (int)(40 × the pickup's x scale); a scale of 0.5 would give 60 + 20 = 80.
        Assert.Equal(60 + (int)(40 * money.transform.localScale.x), master.CurrentMoney);

        // Health 400 − 200 = 200 and mana 100 − 5 = 95 leave room for the three pickups dropped on
        // the master's own position.
        master.Body.DealDamage(200);
        master.AddMana(-5);
        var quality = new[] { Drop<HealingPowerUp>(0), Drop<ManaPowerUp>(0), Drop<DamagePowerUp>(0) };
        Run("wait 0");
        Run("wait 0");
        Assert.All(quality, p => Assert.True(p == null));
        // Healing adds (int)(400 × 0.25 × scale), so a scale of 1 gives 300, and mana is expected
        // back at 100.
        Assert.Equal(200 + (int)(400 * 0.25f * quality[0].transform.localScale.x), master.Body.HitPoints);
        Assert.Equal(100, master.CurrentMana);
        // The buff is 1 + scale on every turret's attack and carries over to a shell fired now; 10
        // s later both are back at 1.
        var buff = 1 + quality[2].transform.localScale.x;
        Assert.All(master.GetComponentsInChildren<MiniPlayerAttack>(), a => Assert.Equal(buff, a.DamageMultiplier, 4));
        Launch(1);
        Run("axis P1Shot 1 0");
        Assert.Equal(buff, Object.FindObjectsOfType<BulletExplosive>().Single().BulletDamageMultiplier, 4);
        Run("wait 10");
        Assert.All(master.GetComponentsInChildren<MiniPlayerAttack>(), a => Assert.Equal(1, a.DamageMultiplier, 4));
        Run("axis P1Shot 1 0");
        Assert.Equal(1, Object.FindObjectsOfType<BulletExplosive>().Single().BulletDamageMultiplier, 4);
    }

    [Fact]
    public void UpgradeSwapsInTheNextLevelForItsCostAndLocksTheKeys()
    {
        Launch(1);
        Run("click P1");
        Assert.False(Scene.Upgrades[0].HealButton.interactable);
        Assert.True(Scene.Upgrades[0].UpgradeButton.interactable);
        // While the upgrade runs, key 2 does nothing. After 4.2 s turret 1 is at the next level,
        // with no further level, 150 maximum hit points and back in play, leaving 60 − 50 = 10
        // money.
        Run("click P1Upgrade");
        Assert.Equal(PlayerState.Upgrading, Data(1).State);
        Run("key 2");
        Run("wait 4.2");
        Assert.False(Turret(2).IsInGame);
        Assert.Null(Turret(1).NextLevel);
        Assert.Equal(150, Turret(1).PlayerBody.MaxHitPoints);
        Assert.True(Turret(1).IsInGame);
        Assert.Equal(10, Scene.Master.CurrentMoney);
        // Still four pivots: the new level takes the old one's place.
        Assert.Equal(4, Object.FindObjectsOfType<MiniPlayerPivot>().Length);
        // Reopened, the panel's upgrade button is disabled, with no next level and only 10 money.
        Run("click P1");
        Assert.False(Scene.Upgrades[0].UpgradeButton.interactable);
    }

    [Fact]
    public void RepairHealsTheTurretInTheHangarAndLeavesItReady()
    {
        Launch(1);
        // 30 damage leaves 70. Two seconds into the repair the turret should be part way, 71 to
        // 99, and after 6.5 s in all it should be at 100, ready and free of the operation, with
        // upgrade usable again.
        Turret(1).PlayerBody.DealDamage(30);
        Run("click P1");
        Run("click P1Heal");
        Assert.Equal(PlayerState.Repairing, Data(1).State);
        WaitCalm(2);
        Assert.InRange(Turret(1).PlayerBody.HitPoints, 71, 99);
        WaitCalm(4.5f);
        Assert.Equal(100, Turret(1).PlayerBody.HitPoints);
        Assert.True(Turret(1).PlayerPivot.IsReady);
        Assert.False(Manager.IsOperationOngoing);
        Assert.Equal(PlayerState.ReadyForGame, Data(1).State);
        Assert.True(ButtonOf(1).interactable);
        Run("click P1");
        Assert.True(Scene.Upgrades[0].UpgradeButton.interactable);
    }

    [Fact]
    public void ChangeClassSwapsInTheChosenTypeForNothing()
    {
        Launch(1);
        Run("click P1");
        Run("click P1ChangeClass");
        // Next moves the class panel from the current HeavyDps to FastDps, which is then chosen;
        // the change costs nothing, so money stays at 60.
        Run("click P1Next");
        Run("click P1FastDps");
        Assert.Equal(PlayerState.ChangingType, Data(1).State);
        Run("wait 4.2");
        Assert.Equal(MiniPlayerType.FastDps, Turret(1).Type);
        Assert.True(Turret(1).IsInGame);
        Assert.Equal(60, Scene.Master.CurrentMoney);
        Assert.Equal(4, Object.FindObjectsOfType<MiniPlayerPivot>().Length);
        // Reload 0.28 s at the ship's 0.5 multiplier: a shot every 9 frames.
        Run("axis P1Shot 1 1");
        // 0.28 × 0.5 = 0.14 s, which is 8.4 frames, taken as 9; shots at frames 0, 9, …, 54 make
        // the 7 triggers of a 60-frame hold.
        Assert.Equal(7, Turret(1).GetComponentInChildren<Animator>().triggersSet);
    }

    [Fact]
    public void TurretButtonAndPanelsFollowTheManager()
    {
        var upgrades = Scene.Upgrades[0];
        // Before launch, the button shows its number and the NotInGame sprite and cannot be
        // clicked, and Run reports the refused click.
        Assert.Equal(("1", "NotInGame", false), (Scene.Buttons[0].GetComponentInChildren<Text>().text, ButtonOf(1).image.sprite.name, ButtonOf(1).interactable));
        Assert.Contains("can't be clicked", Run("click P1"));
        Launch(1);
        // Once launched, the label clears and the sprite becomes the turret's type.
        Assert.Equal(("", "HeavyDps", true), (Scene.Buttons[0].GetComponentInChildren<Text>().text, ButtonOf(1).image.sprite.name, ButtonOf(1).interactable));
        Turret(1).PlayerBody.DealDamage(10);
        Run("wait 0");
        // The button's hp bar follows after one frame: 100 − 10 = 90 of 100.
        Assert.Equal((90f, 100f), (Scene.Buttons[0].HpBar.value, Scene.Buttons[0].HpBar.maxValue));

        Run("click P1");
        Assert.Equal((true, true, true), (upgrades.HealButton.interactable, upgrades.ClassChangeButton.interactable, upgrades.UpgradeButton.interactable));
        // Cutting money to 10 disables upgrade on the next frame while the panel is open; a second
        // click closes the panel.
        Scene.Master.CurrentMoney = 10;
        Run("wait 0");
        Assert.False(upgrades.UpgradeButton.interactable);
        Run("click P1");
        Assert.False(upgrades.gameObject.activeSelf);

        Run("click P1");
        Run("click P1ChangeClass");
        // The class panel shows one button at a time, starting at the current class; Previous and
        // Next step through the list.
        string Shown() => Scene.Classes[0].ClassButtons.Single(b => b.gameObject.activeSelf).name;
        Assert.Equal("P1HeavyDps", Shown());
        Run("click P1Previous");
        Assert.Equal("P1Tank", Shown());
        Run("click P1Next");
        Assert.Equal("P1HeavyDps", Shown());
        // Choosing the class the turret already has still starts a change: the button shows
        // ChangingType and is locked.
        Run("click P1HeavyDps");
        Assert.Equal(("ChangingType", false), (ButtonOf(1).image.sprite.name, ButtonOf(1).interactable));
    }

    [Fact]
    public void PShowsThePauseOverlayAndResumeHidesIt()
    {
        // Resume refuses clicks while the overlay is hidden.
        Assert.Contains("Resume can't be clicked", Run("click Resume"));
        Run("key p");
        Assert.True(Scene.Gui.BeerPauseCanvas.enabled);
        Run("click Resume");
        Assert.False(Scene.Gui.BeerPauseCanvas.enabled);
    }

    [Fact]
    public void HudFollowsTheMaster()
    {
        Scene.Master.Body.DealDamage(100);
        Scene.Master.AddMana(-40);
        Scene.Master.CurrentMoney += 15;
        Assert.Equal(300, Scene.HpSlider.value);
        // At 300 of 400, 75 %, the light should be red 0.25, green 0.75, blue 0.
        Assert.Equal(new Color(0.25f, 0.75f, 0), Scene.Light.color);
        Assert.Equal(60, Scene.ManaSlider.value);
        Assert.Equal("75", Scene.MoneyText.text);

        Launch(1);
        // Rotator turns during the class change and stands still after it: its angle differs after
        // 1 s, and between 4.5 s and 5.5 s it stays equal to three places.
        var still = Program.Angle(Scene.Rotator.up);
        Run("click P1");
        Run("click P1ChangeClass");
        Run("click P1HeavyDps");
        Run("wait 1");
        var turned = Program.Angle(Scene.Rotator.up);
        Assert.NotEqual(still, turned, 0);
        Run("wait 3.5");
        var after = Program.Angle(Scene.Rotator.up);
        Run("wait 1");
        Assert.Equal(after, Program.Angle(Scene.Rotator.up), 3);
    }

    [Fact]
    public void GameOverExplodesAndSilencesTheMusicForGood()
    {
        // A 1000-point hit kills the master at once. The game-over explosion clone plays at (0, 1,
        // 0), and one frame later the master is gone.
        Scene.Master.Body.DealDamage(1000);
        var explosion = Object.FindObjectsOfType<ParticleSystem>().Single(p => p.name == "GameOverExplosion(Clone)");
        Assert.True(explosion.IsAlive());
        Assert.Equal(new Vector3(0, 1, 0), explosion.transform.position);
        Run("wait 0");
        Assert.True(Scene.Master == null);
        // For 12 s, checked every 4 s, no audio source plays again.
        for (int i = 0; i < 3; i++)
        {
            Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying);
            Run("wait 4");
        }
    }

    [Fact]
    public void ADifferentTrackFollowsTheOneThatEnds()
    {
        var first = Object.FindObjectsOfType<AudioSource>().Single(a => a.isPlaying);
        // The track playing at the start ends within 7 s, and a different source takes over.
        Assert.True(WaitFor(() => !first.isPlaying, 7));
        Assert.NotSame(first, Object.FindObjectsOfType<AudioSource>().Single(a => a.isPlaying));
    }

    [Fact]
    public void ScrollZoomsSmoothlyWithinLimits()
    {
        // One frame after the scroll, the size is 6 − 10/60 ≈ 5.8333, one frame's step at 10 a
        // second from 6, and it comes to rest at 4 within a second.
        Run("scroll 2");
        Assert.Equal(6 - 10 / 60f, Scene.MainCamera.orthographicSize, 4);
        Run("wait 1");
        Assert.Equal(4, Scene.MainCamera.orthographicSize, 4);
        // Scrolling far the other way stops at the upper limit of 10.
        Run("scroll -20");
        Run("wait 1");
        Assert.Equal(10, Scene.MainCamera.orthographicSize, 4);
    }

    [Fact]
    public void MenuButtonShowsItsPanelOnly()
    {
        Run("click ShowOptions");
        // Only the Options panel is active; the others stay hidden.
        Assert.Equal(new[] { "Options" }, Scene.Menu.Panels.Where(p => p.activeSelf).Select(p => p.name));
    }

    [Fact]
    public void DecorationsMove()
    {
        // Over one second the planet turns, the asteroid moves by (1.5, 3) and the mover rises by
        // 1.
        var before = (Scene.Planet.rotation, Scene.Asteroid.position, Scene.Mover.position);
        Run("wait 1");
        Assert.NotEqual(before.Item1, Scene.Planet.rotation);
        Assert.Equal(before.Item2.x + 1.5f, Scene.Asteroid.position.x, 3);
        Assert.Equal(before.Item2.y + 3, Scene.Asteroid.position.y, 3);
        Assert.Equal(before.Item3.y + 1, Scene.Mover.position.y, 3);
    }

    [Fact]
    public void SpecialSpendsManaOnceOnATimedDamageBuffForThatTurret()
    {
        var master = Scene.Master;
        var attack = Turret(1).GetComponent<MiniPlayerAttack>();
        // Fires one shot and returns the multiplier of the single new shell, told apart from
        // earlier shells by reference.
        float Shot()
        {
            var before = Object.FindObjectsOfType<BulletExplosive>();
            Run("axis P1Shot 1 0");
            return Object.FindObjectsOfType<BulletExplosive>().Except(before).Single().BulletDamageMultiplier;
        }
        Launch(1);
        // Half a second of Special costs 20 mana once, 100 → 80, shown on the slider, and doubles
        // only turret 1's shots.
        Run("axis P1Special 1 0.5");
        Assert.Equal(80, master.CurrentMana);
        Assert.Equal(80, Scene.ManaSlider.value);
        Assert.Equal(2, Shot(), 4);
        Assert.Equal(1, Turret(2).GetComponent<MiniPlayerAttack>().DamageMultiplier, 4);
        // Holding it again while the buff lasts spends nothing more.
        Run("axis P1Special 1 1");
        Assert.Equal(80, master.CurrentMana);
        WaitCalm(4);
        // Four calm seconds later the buff has ended, and a fresh press spends 20 more, 80 → 60.
        Assert.Equal(1, Shot(), 4);
        Run("axis P1Special 1 0");
        Assert.Equal(60, master.CurrentMana);
        WaitCalm(5.1f);
        // After 5.1 s, 60 − 41 = 19 is under the 20 a use costs, so pressing spends nothing and
        // the multiplier stays 1.
        master.AddMana(-41);
        Run("axis P1Special 1 0");
        Assert.Equal(19, master.CurrentMana);
        Assert.Equal(1, attack.DamageMultiplier, 4);
    }
}
