// Stand-in for the analytics SDK (LANRIDORFlurry): each event is printed with its value.
using UnityEngine;

public class LANRIDORFlurry
{
    public static LANRIDORFlurry Instance { get; } = new LANRIDORFlurry();

    public void pSetEventStr(string eventName) { Engine.Print("event", eventName); }
    public void pSetEventKeyVal(string key, string value) { Engine.Print("event", key + " = " + value); }
}
