using UnityEngine;

/// <summary>The Game scene, built in code as the scene file would hold it.</summary>
public static class GameScene
{
    public static void Build()
    {
        Kit.Obj("Main Camera").tag = "MainCamera";
    }
}
