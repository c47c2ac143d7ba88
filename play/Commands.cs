/*
 * Turns one typed line into what a player's hands would do (hold keys, move the player onto an
 * object, click a button, drag a plank, pick a dropdown entry or wait), then keeps stepping Host
 * frames until Host reports no running coroutine, so a dialogue or delay started by the action has
 * finished before the screen is read. Screen walks every root transform and writes an indented
 * tree of the active objects with rounded positions, text and a clickable mark. Program calls Run
 * and then Screen for each line it reads.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The typed commands: each one does what a player's hands would, then frames run until no
/// coroutine is left.
/// </summary>
public static class Commands
{
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "key":
                // Key names joined by plus are held together, as in "key D+W 10". An unknown name
                // makes Enum.Parse throw, and Program prints that message.
                KeyCode[] keys = words[1].Split('+').Select(Enum.Parse<KeyCode>).ToArray();
                // Hold marks a key as down only when it was not already held, so GetKeyDown is
                // true on the first of these frames alone.
                Array.ForEach(keys, Host.Hold);
                // The frame count defaults to 1 when no third word is given.
                Frames(words.Length > 2 ? int.Parse(words[2]) : 1);
                Array.ForEach(keys, Host.Release);
                // Release puts the keys in the up set, and this extra frame lets scripts see
                // GetKeyUp before Frame clears that set.
                Host.Frame();
                break;
            case "goto":
                GameObject target = Find(words[1]);
                // Moving the transform directly means the next frame's trigger check sees the
                // player overlapping the target and sends OnTriggerEnter2D. A missing target only
                // prints a note, and the player stays put.
                if (target != null) GameObject.Find("Player").transform.position = target.transform.position;
                Host.Frame();
                break;
            case "click":
                // The null-conditional keeps a missing object from throwing, and Clickable then
                // rejects the null button.
                Button button = Find(words[1])?.GetComponent<Button>();
                if (Clickable(button)) button.onClick.Invoke();
                else Console.WriteLine(words[1] + " can't be clicked now");
                Host.Frame();
                break;
            case "drag":
                Drag(new Vector2(Number(words[1]), Number(words[2])));
                Host.Frame();
                break;
            case "select":
                // The second word is the option index the dropdown takes.
                Find(words[1]).GetComponent<TMP_Dropdown>().value = int.Parse(words[2]);
                Host.Frame();
                break;
            case "wait":
                // Seconds become whole frames at Time.deltaTime. With 0.02, "wait 1.5" runs 75
                // frames and "wait 0.03" runs Math.Round(1.5) = 2.
                Frames((int)Math.Round(Number(words[1]) / Time.deltaTime));
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                // This return skips the coroutine drain after the switch.
                return;
        }
        while (Host.RunningCoroutines > 0) Host.Frame();
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame();
    }

    /// <summary>
    /// Invariant culture makes "1.5" parse the same whatever the machine's locale.
    /// </summary>
    private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    private static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null) Console.WriteLine("Nothing called " + name + " is on screen");
        return found;
    }

    /// <summary>As in Unity, a button takes a click when it is active, interactable and its graphic is on.</summary>
    public static bool Clickable(Button button) =>
        button != null && button.gameObject.activeInHierarchy && button.interactable && button.GetComponent<Image>().enabled;

    /// <summary>Presses on the topmost plank at its centre and drags it to the point.</summary>
    private static void Drag(Vector2 to)
    {
        // This gives null when no DraggablePlank object exists, for example before any plank is
        // spawned.
        DraggablePlank plank = Object.FindObjectsOfType<DraggablePlank>().LastOrDefault();
        if (plank == null)
        {
            Console.WriteLine("No plank to drag");
            return;
        }
        var rect = (RectTransform)plank.transform;
        // The press lands at the rect's centre: its world position plus the centre of its local
        // rect, which is measured from the pivot.
        plank.OnPointerDown(new PointerEventData { position = (Vector2)rect.position + rect.rect.center });
        // The plank moves in one OnDrag step straight to the target, with no points in between.
        plank.OnDrag(new PointerEventData { position = to });
        plank.OnPointerUp(new PointerEventData { position = to });
    }

    /// <summary>Every object active in the hierarchy, with its position, its text and whether it can be clicked.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        // Only parentless transforms start a walk, because Print reaches every child itself.
        foreach (Transform root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
        {
            Print(root, 0, screen);
        }
        return screen.ToString();
    }

    private static void Print(Transform transform, int depth, StringBuilder screen)
    {
        // Testing activeSelf here drops an inactive object together with its whole subtree.
        if (!transform.gameObject.activeSelf) return;
        screen.Append(' ', depth * 2).Append($"{transform.name} ({Coordinate(transform.position.x)}, {Coordinate(transform.position.y)})");
        TMP_Text text = transform.GetComponent<TMP_Text>();
        // Newlines are escaped so that each object stays on one output line.
        if (text != null) screen.Append($" \"{text.text?.Replace("\n", "\\n")}\"");
        if (Clickable(transform.GetComponent<Button>())) screen.Append(" [button]");
        screen.AppendLine();
        for (int i = 0; i < transform.childCount; i++)
        {
            Print(transform.GetChild(i), depth + 1, screen);
        }
    }

    /// <summary>
    /// Adding 0.0 turns a negative zero into a positive one, so -0.001 rounds to -0 and prints as
    /// "0" rather than "-0".
    /// </summary>
    private static string Coordinate(float value) => (Math.Round(value, 2) + 0.0).ToString(CultureInfo.InvariantCulture);
}
