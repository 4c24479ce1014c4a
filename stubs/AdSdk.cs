// Stand-in for the ad SDK (GBNHZshow, GBNHZinit): there is no ad network here. Show prints the
// placement where an ad would show; the load ends at the end of the first frame with false.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GBNHZshow
{
    public static GBNHZshow Instance { get; } = new GBNHZshow();

    public void Show(string placement) { Engine.Print("ad", placement); }
}

public static class GBNHZinit
{
    private static readonly List<Action<bool>> listeners = new List<Action<bool>>();

    static GBNHZinit()
    {
        Engine.EndOfFrame += () =>
        {
            if (Engine.FramesDone != 1) return;
            foreach (Action<bool> listener in listeners.ToArray()) Engine.Safe(() => listener(false));
        };
    }

    /// <summary>A listener added after the load has ended is called at once.</summary>
    public static void AddOnLoadListener(Action<bool> listener)
    {
        listeners.Add(listener);
        if (Engine.FramesDone >= 1) listener(false);
    }

    public static void RemoveOnLoadListener(Action<bool> listener) { listeners.Remove(listener); }
}
