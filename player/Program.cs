using System;
using UnityEngine;

/// <summary>
/// dotnet run --project player -- [SCENE]: loads SCENE (default Menu), then reads commands from
/// standard input, one a line, until its end.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "Menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0 && !line.TrimStart().StartsWith("#")) Engine.Say("> " + line.Trim());
            Host.Run(line);
        }
    }
}
