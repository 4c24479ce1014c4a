using UnityEngine;
using UnityEngine.UI;

/// <summary>The TestAds scene, built in code as the scene file would hold it.</summary>
public static class TestAdsScene
{
    public static void Build()
    {
        Kit.Add<Camera>(Kit.Obj("Main Camera")).tag = "MainCamera";
        GameObject canvas = Kit.Obj("Canvas");
        Text charText = Kit.Text("CharText", canvas);
        GameObject loading = Kit.Obj("LoadingPanel", canvas);
        loading.AddComponent<Image>();
        Kit.Text("LoadingText", loading, "Loading...");
        TestAds testAds = Kit.Add<TestAds>(Kit.Obj("TestAds"), "loadingPanel", loading, "charText", charText, "bookId", "TestBook");
        SceneSwaper swaper = Kit.Add<SceneSwaper>(Kit.Obj("SceneSwaper"));
        Kit.Button("RestartButton", canvas, testAds.Restart);
        Kit.Button("RewardButton", canvas, testAds.Reward);
        Kit.Button("NextSceneButton", canvas, swaper.NextScene);
    }
}
