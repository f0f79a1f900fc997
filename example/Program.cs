using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Assets.Scripts.PowerUps;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start: loads the scene, then reads typed commands, one a line, and prints what the screen
/// would show after each.
/// </summary>
public static class Program
{
    const string Usage = "commands: wait S | key K [S] (K: 1-4, p) | axis NAME V S | scroll D | click NAME | status | quit";
    static readonly string[] Keys = { "1", "2", "3", "4", "p" };
    static readonly string[] Axes = new[] { "Horizontal", "Vertical" }
        .Concat(Enumerable.Range(1, 4).SelectMany(i => new[] { "P" + i + "Move", "P" + i + "Shot", "P" + i + "Special" })).ToArray();

    public static void Main()
    {
        Scene.Load();
        Console.WriteLine(Screen());
        for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
            Console.WriteLine(Run(line));
    }

    /// <summary>Carries out one typed command and returns what is printed.</summary>
    public static string Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture);
        try
        {
            switch (w.FirstOrDefault())
            {
                case "wait" when w.Length == 2:
                    Wait(Number(1));
                    break;
                case "key" when (w.Length == 2 || w.Length == 3) && Keys.Contains(w[1]):
                    Input.keys.Add(w[1]);
                    Wait(w.Length == 3 ? Number(2) : 0);
                    Input.keys.Remove(w[1]);
                    break;
                case "axis" when w.Length == 4 && Axes.Contains(w[1]):
                    Input.axes[w[1]] = Number(2);
                    Wait(Number(3));
                    Input.axes.Remove(w[1]);
                    break;
                case "scroll" when w.Length == 2:
                    Input.mouseScrollDelta = new Vector2(0, Number(1));
                    Engine.Frame();
                    Input.mouseScrollDelta = Vector2.zero;
                    break;
                case "click" when w.Length == 2:
                    if (!Click(w[1])) return w[1] + " can't be clicked\n" + Screen();
                    break;
                case "status" when w.Length == 1:
                    break;
                default:
                    return Usage;
            }
        }
        catch (FormatException)
        {
            return Usage;
        }
        return Screen();
    }

    /// <summary>Runs S seconds of frames, at least one.</summary>
    static void Wait(float seconds)
    {
        for (int i = Math.Max(1, (int)Math.Round(seconds * 60)); i > 0; i--) Engine.Frame();
    }

    /// <summary>As the UI would: only an active, interactable button on a shown canvas takes a click.</summary>
    static bool Click(string name)
    {
        var button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name);
        if (button == null || !button.interactable) return false;
        for (var t = button.transform; t != null; t = t.parent)
            if (t.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled) return false;
        button.onClick.Invoke();
        Engine.Frame();
        return true;
    }

    public static string Screen()
    {
        var s = new StringBuilder();
        var master = Scene.Master;
        var manager = master.Manager;
        s.AppendLine($"time {Time.time:F2} s, wave {Scene.WaveText.text}" + (master == null ? ", GAME OVER" : ""));
        s.AppendLine($"master: HP {master.Body.HitPoints}/{master.Body.MaxHitPoints}, mana {master.CurrentMana}/{master.MaxMana}, money {master.CurrentMoney}, position {master.Movement.Position}");
        s.AppendLine($"HUD: HP bar {Scene.HpSlider.value}/{Scene.HpSlider.maxValue}, mana bar {Scene.ManaSlider.value}/{Scene.ManaSlider.maxValue}, money text \"{Scene.MoneyText.text}\", light {Scene.Light.color}, " +
            $"pause overlay {(Scene.Gui.BeerPauseCanvas.enabled ? "shown" : "hidden")}, hangar rotator {Angle(Scene.Rotator.up):F0}°");
        var track = Scene.Audio.GetComponentsInChildren<AudioSource>().FirstOrDefault(a => a.isPlaying);
        s.AppendLine($"camera size {Scene.MainCamera.orthographicSize:F2}, background offset {Scene.Background.material.GetTextureOffset("_MainTex")}, music {(track == null ? "off" : track.name)}");
        for (int i = 0; i < manager.PlayerCount; i++)
        {
            var number = (PlayerNumber)i;
            var player = manager.GetPlayer(number);
            var data = manager.GetPlayerData(number);
            var button = Scene.Buttons[i].GetComponent<Button>();
            s.Append($"P{i + 1}: {data.Type} {data.State}, HP {data.Health}/{data.MaxHealth}, in game {Yes(player.IsInGame)}, facing {Angle(player.transform.up):F0}°");
            s.Append($" | button \"{Scene.Buttons[i].GetComponentInChildren<Text>().text}\" {button.image.sprite?.name}, clickable {Yes(button.interactable)}");
            var upgrades = Scene.Upgrades[i];
            s.Append(upgrades.gameObject.activeSelf
                ? $" | upgrades: Heal {Yes(upgrades.HealButton.interactable)}, Change class {Yes(upgrades.ClassChangeButton.interactable)}, Upgrade {Yes(upgrades.UpgradeButton.interactable)}"
                : " | upgrades closed");
            var shown = Scene.Classes[i].ClassButtons.FirstOrDefault(b => b.gameObject.activeSelf);
            s.AppendLine(Scene.Classes[i].gameObject.activeSelf ? $" | classes: {shown?.name}" : " | classes closed");
        }
        var bodies = Object.FindObjectsOfType<EnemyBody>();
        List(s, "enemies", bodies.Where(b => b.GetComponent<EnemySpawner>() == null), b => $"{b.name} HP {b.HitPoints}/{b.MaxHitPoints} at {Place(b)} facing {Angle(b.transform.up):F0}°");
        List(s, "spawners", bodies.Where(b => b.GetComponent<EnemySpawner>() != null), b => $"{b.name} HP {b.HitPoints}/{b.MaxHitPoints} at {Place(b)}");
        List(s, "bullets", Object.FindObjectsOfType<BulletBase>(), b => $"{b.name} at {Place(b)} heading {Angle(b.transform.up):F0}°");
        List(s, "power-ups", Object.FindObjectsOfType<PowerUpBase>(), p => $"{p.name} at {Place(p)}");
        List(s, "effects alive", Object.FindObjectsOfType<ParticleSystem>().Where(p => p.IsAlive()), p => $"{p.name} at {Place(p)}");
        s.AppendLine($"planet rotation {Scene.Planet.rotation}, asteroid at {Scene.Asteroid.position}, test mover at {Scene.Mover.position}");
        s.Append($"menu panel: {string.Join(", ", Scene.Menu.Panels.Where(p => p.activeSelf).Select(p => p.name))}");
        return s.ToString();
    }

    static void List<T>(StringBuilder s, string title, System.Collections.Generic.IEnumerable<T> items, Func<T, string> describe) =>
        s.AppendLine($"{title}: " + (items.Any() ? string.Join("; ", items.Select(describe)) : "none"));

    static string Yes(bool value) => value ? "yes" : "no";

    /// <summary>Distance from the master and angle, counter-clockwise from up.</summary>
    static string Place(Component c) => $"{c.transform.position.magnitude:F1} @ {Angle(c.transform.position):F0}°";

    public static float Angle(Vector3 v) => (Mathf.Atan2(-v.x, v.y) * Mathf.Rad2Deg + 360) % 360;
}
