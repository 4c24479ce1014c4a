using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one global world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene as the player does, with fresh PlayerPrefs, and runs its commands.</summary>
public static class Play
{
    public static void Start(string scene, params (string key, int value)[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (var pref in prefs) PlayerPrefs.SetInt(pref.key, pref.value);
        Host.Start(scene);
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
    }

    /// <summary>Values that Random.Range returns next.</summary>
    public static void Rolls(params float[] rolls)
    {
        foreach (float r in rolls) Engine.Rolls.Enqueue(r);
    }

    public static string Text(string name) { return Host.Find(name).GetComponent<Text>().text; }

    public static bool Shown(string name) { return Host.Find(name) is GameObject go && go.activeInHierarchy; }

    public static bool Pressable(string name) { return Host.Find(name).GetComponent<Button>().interactable; }

    public static bool Printed(string line) { return Engine.Log.Contains(line); }
}
