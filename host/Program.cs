/*
 * The start: does the engine's part for the game. It registers the three scenes, loads the menu,
 * then reads typed commands, one a line, as a player's touches and keys, runs frames and prints the
 * screen as text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Scripts.SniperCity.Behaviour.Managers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        // Invariant culture makes float.Parse read 0.5 and F print a dot whatever the machine's
        // locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Register();
        Engine.Start(0);
        // One frame lets the menu scene come up before the first command is read.
        Engine.RunFrame();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Only a space before # starts a trailing comment, because Find uses Name#2 to pick a
            // duplicate.
            if (line.Contains(" #")) line = line.Substring(0, line.IndexOf(" #"));
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines that start with # are skipped without an echo.
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            if (words[0] == "quit") return;
            // Missing arguments and bad numbers print usage; any other exception escapes and ends
            // the run.
            try { Run(words); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine("usage: see the README"); }
        }
    }

    /// <summary>The game's layers and its three scenes by build index.</summary>
    public static void Register()
    {
        // Layer 8 must stay Enemy: Guard puts its hit zones on 8 and the weapons aim at
        // NameToLayer("Enemy").
        Engine.LayerNames[0] = "Default";
        Engine.LayerNames[5] = "UI";
        Engine.LayerNames[8] = "Enemy";
        Engine.LayerNames[9] = "Weapon";
        Engine.LayerNames[10] = "Hidden";
        Engine.AddScene(0, "Menu", MenuScene.Build);
        Engine.AddScene(1, "City", CityScene.Build);
        Engine.AddScene(2, "Loading", LoadingScene.Build);
    }

    private static void Run(string[] words)
    {
        // show and wait return at once; every other known command acts and then runs one frame, so
        // its effects land before the next line.
        switch (words[0])
        {
            case "show": Show(); return;
            // Seconds become whole frames of Engine.Step, rounded, so wait 1.5 with a 0.05 step
            // runs 30 frames.
            case "wait": Frames((int)Math.Round(float.Parse(words[1]) / Engine.Step)); return;
            case "key": Engine.PressKey(words[1]); break;
            case "click": Use<Selectable>(words[1], Click); break;
            case "slide": Use<Slider>(words[1], s => s.value = float.Parse(words[2])); break;
            case "choose": Use<Dropdown>(words[1], d => d.value = int.Parse(words[2])); break;
            case "drag": Use<RectTransform>(words[1], r => Drag(r, float.Parse(words[2]), float.Parse(words[3]))); break;
            // release sends only pointer-up, at the centre, which ends a drag begun with drag.
            case "release": Use<RectTransform>(words[1], r => Pointer<IPointerUpHandler>(r, r.ScreenCentre, h => h.OnPointerUp)); break;
            default: Console.WriteLine("unknown command " + words[0]); return;
        }
        Engine.RunFrame();
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.RunFrame();
    }

    #region Touches

    /// <summary>
    /// Prints why nothing happened: no active object, no such component on it, or a locked
    /// Selectable.
    /// </summary>
    private static void Use<T>(string name, Action<T> use) where T : Component
    {
        GameObject target = Find(name);
        T part = target != null ? target.GetComponent<T>() : null;
        if (part == null) Console.WriteLine("no active " + name + (target != null ? " " + typeof(T).Name : ""));
        else if (part is Selectable s && !s.interactable) Console.WriteLine(name + " is locked");
        else use(part);
    }

    private static void Click(Selectable part)
    {
        // Buttons fire onClick directly; a toggle flips, except an on toggle in a group that
        // forbids switching off, which stays on.
        if (part is Button button) button.onClick.Invoke();
        else if (part is Toggle toggle && !(toggle.isOn && toggle.group != null && !toggle.group.allowSwitchOff)) toggle.isOn = !toggle.isOn;
    }

    private static void Drag(RectTransform rect, float dx, float dy)
    {
        // Offsets are in screen units from the rect's centre; down and drag both land at that
        // point, and no up follows.
        Vector2 at = rect.ScreenCentre + new Vector2(dx, dy);
        Pointer<IPointerDownHandler>(rect, at, h => h.OnPointerDown);
        Pointer<IDragHandler>(rect, at, h => h.OnDrag);
    }

    private static void Pointer<T>(Component target, Vector2 at, Func<T, Action<PointerEventData>> handler)
    {
        // Each matching handler on the object gets its own fresh event.
        foreach (T h in target.GetComponents<T>()) handler(h)(new PointerEventData { position = at });
    }

    /// <summary>
    /// An active object by name ("(Clone)" left off); "Name#2" picks the second of that name,
    /// "Parent/Name" one under that parent.
    /// </summary>
    private static GameObject Find(string path)
    {
        // The first step searches every active object; later steps search only below the previous
        // match, with Skip(1) dropping the match itself, so GamePanel/Joystick finds the joystick
        // under GamePanel.
        IEnumerable<Transform> scope = Roots().SelectMany(Tree);
        GameObject found = null;
        foreach (string step in path.Split('/'))
        {
            string[] parts = step.Split('#');
            // #2 becomes index 1, which skips the first match in tree order.
            int index = parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0;
            Transform match = scope.Where(t => t.gameObject.name.Replace("(Clone)", "") == parts[0]).Skip(index).FirstOrDefault();
            if (match == null) return null;
            found = match.gameObject;
            scope = Tree(match).Skip(1);
        }
        return found;
    }

    private static IEnumerable<Transform> Roots()
    {
        return Object.FindObjectsOfType<Transform>().Where(t => t.parent == null);
    }

    private static IEnumerable<Transform> Tree(Transform t)
    {
        // An inactive object hides its whole subtree, so closed panels can't be found or clicked.
        if (!t.gameObject.activeInHierarchy) return Enumerable.Empty<Transform>();
        return new[] { t }.Concat(Enumerable.Range(0, t.childCount).SelectMany(i => Tree(t.GetChild(i))));
    }

    #endregion

    #region Screen

    /// <summary>The screen as text: scene, time, cameras, the sniper, then the active UI tree.</summary>
    private static void Show()
    {
        Console.WriteLine("scene " + Engine.SceneName + ", time scale " + F(Time.timeScale));
        foreach (Camera c in Object.FindObjectsOfType<Camera>().Where(c => c.enabled))
        {
            // DeltaAngle maps an euler angle of 350 to -10, so pitch prints as a signed value.
            float pitch = Mathf.DeltaAngle(0f, c.transform.eulerAngles.x);
            // Size prints only when it isn't 5 and pitch only when it isn't zero; a mask other
            // than -1 (all layers) lists its layer names, so a weapon camera shows sees Weapon.
            Console.WriteLine("camera " + c.name + " fov " + F(c.fieldOfView) + (c.orthographicSize != 5f ? " size " + F(c.orthographicSize) : "") + (pitch != 0f ? " pitch " + F(pitch) : "") + (c.cullingMask == -1 ? "" : " sees " + string.Join(",", Enumerable.Range(0, 32).Where(l => (c.cullingMask & (1 << l)) != 0).Select(l => Engine.LayerNames[l]))));
        }
        var sniper = Object.FindObjectOfType<PlayerManager>();
        if (sniper != null)
            Console.WriteLine("sniper yaw " + F(sniper.transform.eulerAngles.y) + " pitch " + F(Mathf.DeltaAngle(0f, sniper.transform.eulerAngles.x)) + " health " + F(sniper.Health));
        // Only RectTransform roots, the canvases, print as UI.
        foreach (Transform root in Roots().Where(t => t is RectTransform))
            Print(root, 0);
    }

    private static void Print(Transform t, int depth)
    {
        GameObject go = t.gameObject;
        string line = new string(' ', depth * 2) + go.name.Replace("(Clone)", "");
        // Newlines in text become \n, so each object stays on one line.
        if (go.GetComponent<Text>() is Text text) line += " \"" + text.text.Replace("\n", "\\n") + "\"";
        if (go.GetComponent<Button>() is Button button) line += button.interactable ? " [button]" : " [button, locked]";
        if (go.GetComponent<Toggle>() is Toggle toggle) line += " [toggle " + (toggle.isOn ? "on" : "off") + (toggle.interactable ? "" : ", locked") + "]";
        if (go.GetComponent<Slider>() is Slider slider) line += " [slider " + F(slider.value) + " of " + F(slider.minValue) + "-" + F(slider.maxValue) + "]";
        if (go.GetComponent<Dropdown>() is Dropdown dropdown) line += " [dropdown " + dropdown.value + " " + dropdown.options[dropdown.value].text + "]";
        if (go.GetComponent<Image>() is Image image)
            line += (image.sprite != null ? " sprite " + image.sprite.name : "") + (image.color != Color.white ? " " + ColorName(image.color) : "") + (image.Alpha < 1f ? " alpha " + F(image.Alpha) : "");
        // Position prints only for rects marked Placed.
        if (t is RectTransform rect && rect.Placed) line += " at (" + F(rect.anchoredPosition.x) + ", " + F(rect.anchoredPosition.y) + ")";
        Console.WriteLine(line);
        // Inactive children are left out together with their subtrees.
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) Print(t.GetChild(i), depth + 1);
    }

    private static string ColorName(Color c)
    {
        if (c == Color.red) return "red";
        if (c == Color.blue) return "blue";
        if (c == Color.gray) return "gray";
        // Other colours print as Color.ToString.
        return c.ToString();
    }

    /// <summary>
    /// 0.## keeps up to two decimals: 100 prints 100, 56.25 prints 56.25 and 0.126 prints 0.13.
    /// </summary>
    private static string F(float value) { return value.ToString("0.##", CultureInfo.InvariantCulture); }

    #endregion
}
