using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The host's part: the build list, and the player's commands (tap, click, drag, axis, wait,
/// screen), driven by Program and by the tests.
/// </summary>
public static class Host
{
    private static bool registered;

    /// <summary>Starts a new run with SCENE loaded.</summary>
    public static void Start(string scene)
    {
        if (!registered)
        {
            Engine.RegisterScene("Menu", MenuScene.Build);
            Engine.RegisterScene("Mission", MissionScene.Build);
            Engine.RegisterScene("Game", GameScene.Build);
            Engine.RegisterScene("TestAds", TestAdsScene.Build);
            registered = true;
        }
        Engine.Reset();
        foreach (string axis in new[] { "Horizontal", "Vertical" }) CrossPlatformInputManager.SetAxis(axis, 0);
        Engine.LoadScene(scene);
    }

    /// <summary>Runs one command line; # starts a comment.</summary>
    public static void Run(string line)
    {
        int hash = line.IndexOf('#');
        if (hash >= 0) line = line.Substring(0, hash);
        line = line.Trim();
        if (line.Length == 0) return;
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "tap": Tap(rest); break;
            case "click": Click(rest); break;
            case "drag": Drag(NameOf(rest), Number(rest)); break;
            case "axis": CrossPlatformInputManager.SetAxis(NameOf(rest), Number(rest)); break;
            case "wait": Engine.Run(Number(rest)); break;
            case "screen": Screen(); break;
            default: Engine.Say("unknown command: " + command + " (tap, click, drag, axis, wait, screen)"); break;
        }
    }

    private static string NameOf(string rest)
    {
        int last = rest.LastIndexOf(' ');
        return last < 0 ? rest : rest.Substring(0, last);
    }

    private static float Number(string rest)
    {
        int last = rest.LastIndexOf(' ');
        return float.Parse(last < 0 ? rest : rest.Substring(last + 1), CultureInfo.InvariantCulture);
    }

    /// <summary>The first object of that name in the scene, an active one before a hidden one.</summary>
    public static GameObject Find(string name)
    {
        GameObject hidden = null;
        foreach (GameObject go in Engine.SceneObjects())
        {
            if (go.name != name) continue;
            if (go.activeInHierarchy) return go;
            hidden = hidden ?? go;
        }
        return hidden;
    }

    /// <summary>A finger touches the object this frame, at the main camera's screen point of its position.</summary>
    public static void Tap(string name)
    {
        GameObject go = Find(name);
        if (go == null || !go.activeInHierarchy || Camera.main == null)
        {
            Engine.Say(name + " is not shown");
            return;
        }
        if (!Tappable(go)) Engine.Say(name + " cannot be tapped now");
        Input.Tap(Camera.main.WorldToScreenPoint(go.transform.position));
        Engine.Step();
    }

    public static void Click(string name)
    {
        GameObject go = Find(name);
        Button button = go == null ? null : go.GetComponent<Button>();
        if (button == null) Engine.Say("no button " + name);
        else if (!go.activeInHierarchy) Engine.Say(name + " is hidden");
        else if (!button.interactable) Engine.Say(name + " cannot be pressed");
        else
        {
            Engine.Step(button.onClick.Invoke);
            return;
        }
        Engine.Step();
    }

    /// <summary>Presses the pointer on NAME's CollectionPreviewRotating, moves the mouse DX over 10 frames, releases.</summary>
    public static void Drag(string name, float dx)
    {
        GameObject go = Find(name);
        CollectionPreviewRotating area = go == null || !go.activeInHierarchy ? null : go.GetComponent<CollectionPreviewRotating>();
        if (area == null)
        {
            Engine.Say(name + " cannot be dragged");
            return;
        }
        Engine.Safe(area.PointerDown);
        for (int i = 0; i < 10; i++)
        {
            Input.mousePosition = Input.mousePosition + new Vector3(dx / 10, 0, 0);
            Engine.Step();
        }
        Engine.Safe(area.PointerUp);
    }

    /// <summary>Whether a tap on the object reaches it through PlayerController's raycast.</summary>
    public static bool Tappable(GameObject go)
    {
        var player = UnityEngine.Object.FindObjectOfType<PlayerController>();
        Camera cam = Camera.main;
        if (player == null || cam == null || go.GetComponent<ITouchable>() == null) return false;
        var masks = (LayerMask[])Field(player, "TouchableMasks");
        LayerMask mask = masks[(int)Field(player, "currentLayer")];
        Ray ray = cam.ScreenPointToRay(cam.WorldToScreenPoint(go.transform.position));
        return Physics.Raycast(ray, out RaycastHit hit, 100, mask) && hit.collider.gameObject == go;
    }

    private static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    /// <summary>What is shown: active texts, buttons, and 3D objects with a collider.</summary>
    public static string Screen()
    {
        var s = new StringBuilder();
        s.AppendFormat(CultureInfo.InvariantCulture, "-- screen: {0}, time {1:0.00}\n",
            UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, Time.time);
        foreach (GameObject go in Engine.SceneObjects())
        {
            if (!go.activeInHierarchy) continue;
            Text text = go.GetComponent<Text>();
            Button button = go.GetComponent<Button>();
            Collider box = go.GetComponent<Collider>();
            if (button != null || text != null)
            {
                s.Append(button != null ? "button " : "text ").Append(go.name);
                if (text != null) s.Append(": ").Append(text.text.Replace("\n", " | "));
                s.Append(button == null || button.interactable ? "\n" : " (cannot be pressed)\n");
            }
            if (box != null)
            {
                s.Append("object ").Append(go.name).Append(" at ").Append(go.transform.position);
                Vector3 scale = go.transform.localScale;
                if (scale.x != 1 || scale.y != 1 || scale.z != 1) s.Append(" scale ").Append(scale);
                s.Append(Tappable(go) ? " (tap)\n" : "\n");
            }
        }
        string screen = s.ToString().TrimEnd('\n');
        Engine.Say(screen);
        return screen;
    }
}
