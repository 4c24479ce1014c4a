using UnityEngine;

/// <summary>The TestAds scene, built in code as the scene file would hold it.</summary>
public static class TestAdsScene
{
    public static void Build()
    {
        Kit.Obj("Main Camera").tag = "MainCamera";
    }
}
