/*
 * Drives the main menu's panels. Awake shows a loading panel, and LoadingCallback hides it once
 * GBNHZinit reports its load. The public handlers swap the main, shop and mission panels and log
 * events through LANRIDORFlurry. OnDestroy removes the listener added in Awake, so the callback
 * cannot reach a destroyed menu.
 */
using FoodMachineSimulator;
using Managers;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    [SerializeField] private GameObject loadingPanel;
    [SerializeField] private GameObject shopPanel;
    [SerializeField] private GameObject mainPanel;
    [SerializeField] private GameObject missionPanel;

    private void Awake()
    {
        loadingPanel.SetActive(true);

        GBNHZinit.AddOnLoadListener(LoadingCallback);
    }

    private void LoadingCallback(bool ok)
    {
        // The ok flag is ignored, so a failed load still hides the panel and reveals the menu.
        loadingPanel.SetActive(false);
    }

    // public
    public void OpenShop()
    {
        LANRIDORFlurry.Instance.pSetEventStr("Shop");

        mainPanel.SetActive(false);

        missionPanel.SetActive(false);
        shopPanel.SetActive(true);
    }

    public void CloseShop()
    {
        LANRIDORFlurry.Instance.pSetEventStr("Close Shop");

        mainPanel.SetActive(true);

        shopPanel.SetActive(false);
    }

    public void OpenMissionPanel()
    {
        shopPanel.SetActive(false);
        missionPanel.SetActive(true);
    }

    public void PlayGame()
    {
        // анал событие на начало игры
        LANRIDORFlurry.Instance.pSetEventStr("Tap Play Game MM");
        SceneManager.LoadScene(1);
    }

    private void OnDestroy() 
    {
        GBNHZinit.RemoveOnLoadListener(LoadingCallback);
    }
}
