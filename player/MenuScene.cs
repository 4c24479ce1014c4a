using UnityEngine;

/// <summary>The Menu scene, built in code as the scene file would hold it.</summary>
public static class MenuScene
{
    public static void Build()
    {
        Kit.Obj("Main Camera").tag = "MainCamera";
    }
}
