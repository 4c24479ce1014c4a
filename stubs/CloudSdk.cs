// Stand-in for the cloud sheet SDK (LANRIDORCloud): no cloud can be reached here. Books are kept as
// local files, Resources/Cloud/BOOK/SHEET.csv in the output; the load ends at the end of the first
// frame, calling each listener with (book id, false) for each such book.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class LANRIDORCloud
{
    private static readonly List<Action<string, bool>> listeners = new List<Action<string, bool>>();

    private static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources", "Cloud"); } }

    static LANRIDORCloud()
    {
        Engine.EndOfFrame += () =>
        {
            if (Engine.FramesDone != 1) return;
            foreach (Action<string, bool> listener in listeners.ToArray()) Report(listener);
        };
    }

    private static void Report(Action<string, bool> listener)
    {
        if (!Directory.Exists(Folder)) return;
        foreach (string book in Directory.GetDirectories(Folder))
        {
            Engine.Safe(() => listener(Path.GetFileName(book), false));
        }
    }

    /// <summary>A listener added after the load has ended is called at once.</summary>
    public static void AddOnLoadListener(Action<string, bool> listener)
    {
        listeners.Add(listener);
        if (Engine.FramesDone >= 1) Report(listener);
    }

    public static void RemoveOnLoadListener(Action<string, bool> listener) { listeners.Remove(listener); }

    /// <summary>The sheet's rows as T, one field a column named in the header; null where there is no such sheet.</summary>
    public static T[] ReadSheet<T>(string book, string sheet) where T : new()
    {
        string file = Path.Combine(Folder, book, sheet + ".csv");
        if (!File.Exists(file)) return null;
        string[] lines = File.ReadAllLines(file);
        string[] header = lines[0].Split(',');
        var rows = new List<T>();
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0) continue;
            string[] cells = lines[i].Split(',');
            object row = new T();
            for (int c = 0; c < header.Length && c < cells.Length; c++)
            {
                FieldInfo field = typeof(T).GetField(header[c].Trim(), BindingFlags.Public | BindingFlags.Instance);
                if (field != null) field.SetValue(row, Convert.ChangeType(cells[c].Trim(), field.FieldType, CultureInfo.InvariantCulture));
            }
            rows.Add((T)row);
        }
        return rows.ToArray();
    }
}
