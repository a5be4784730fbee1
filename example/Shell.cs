using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the scenes from typed commands, a frame of 1/50 s after each, and prints the screen.
/// </summary>
public static class Shell
{
    private const float FrameLength = 1f / 50f;
    private static readonly string[] Buttons = { "Interact", "Interact2", "ChangeLeft", "ChangeRight", "Pause", "Submit", "Cancel" };
    private static bool _running;

    /// <summary>
    /// Opens the game on the main menu: its load and its first frame.
    /// </summary>
    public static void Start()
    {
        Input.ResetInputAxes();
        _running = false;
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
        NextFrame();
    }

    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var command = words.FirstOrDefault();
        var number = 0f;
        var hasNumber = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        if (words.Length == 1 && Buttons.Contains(command))
        {
            Input.PressButton(command);
        }
        else if (words.Length == 1 && command == "Running")
        {
            _running = !_running;
            Input.HoldButton(command, _running);
        }
        else if (hasNumber && (command == "Horizontal" || command == "Vertical"))
        {
            Input.SetAxis(command, number);
        }
        else if (words.Length >= 2 && words.Length <= 3 && command == "click")
        {
            foreach (var target in Object.FindObjectsOfType<MonoBehaviour>().Select(b => b.gameObject).Distinct().ToArray())
            {
                target.SendMessage(words[1], words.Length == 3 ? words[2] : null);
            }
        }
        else if (hasNumber && command == "wait")
        {
            for (var frame = 1; frame < Math.Round(number / FrameLength); frame++)
            {
                Engine.RunFrame(FrameLength);
            }
        }
        else
        {
            return $"unknown command: {line}\n";
        }
        NextFrame();
        return Screen();
    }

    /// <summary>
    /// One frame, and when it loads a scene, that scene's first frame too: the engine first draws
    /// a loaded scene after it.
    /// </summary>
    private static void NextFrame()
    {
        if (Engine.RunFrame(FrameLength))
        {
            Engine.RunFrame(FrameLength);
        }
    }

    /// <summary>
    /// Each active text, image and bar, the selected button, each active tagged object, and each
    /// sound played since the last screen.
    /// </summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        foreach (var text in Object.FindObjectsOfType<TextMeshProUGUI>())
        {
            screen.AppendLine($"{text.name}: {text.text}");
        }
        foreach (var image in Object.FindObjectsOfType<Image>())
        {
            screen.AppendLine(FormattableString.Invariant($"{image.name}: {image.sprite?.name} {image.fillAmount:0.00}"));
        }
        foreach (var bar in Object.FindObjectsOfType<HealthBar>())
        {
            screen.AppendLine(FormattableString.Invariant($"{bar.transform.parent.name} bar: {bar.Bar.transform.localScale.x:0.00}"));
        }
        var selected = EventSystem.current ? EventSystem.current.currentSelectedGameObject : null;
        screen.AppendLine("selected: " + (selected ? selected.name : "none"));
        foreach (var transform in Object.FindObjectsOfType<Transform>().Where(t => !t.CompareTag("Untagged")))
        {
            var stats = transform.GetComponent<Stats>();
            screen.AppendLine($"{transform.tag} {transform.name} {transform.position}" + (stats ? $" health {stats.health}/{stats.maxHealth}" : ""));
        }
        foreach (var source in Object.FindObjectsOfType<AudioSource>())
        {
            source.played.ForEach(clip => screen.AppendLine("sound: " + clip.name));
            source.played.Clear();
        }
        return screen.ToString();
    }
}
