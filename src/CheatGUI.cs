/*
 * Destroys its own GameObject on Awake; its handlers add 10000 money, or delete all PlayerPrefs
 * and reload the scene.
 */
using FoodMachineSimulator;
using Managers;
using UnityEngine;

public class CheatGUI : MonoBehaviour
{
    
    private void Awake()
    {
        Destroy(gameObject);
    }
    public void AddMoney()
    {
        GameManager.instance.AddMoney(10000);
    }

    public void ClearPrefs()
    {
        PlayerPrefs.DeleteAll();
        LoadingManager.Instance.ReloadScene();
    }
}
