using UnityEngine;

/// <summary>The Mission scene, built in code as the scene file would hold it.</summary>
public static class MissionScene
{
    public static void Build()
    {
        Kit.Obj("Main Camera").tag = "MainCamera";
    }
}
