/*
 * Switches the main scene's UI between game states. SetGameState records the state and, for each
 * configured panel, turns each of its objects on exactly when the panel's state equals the new
 * one, skipping null entries. Awake sets the static instance so other code can reach the
 * controller. Awake also shows the "reset" placement once after ResetGame, which wipes all saved
 * prefs, zeroes the per-item counts, sets the reset flag and reloads the "Game" scene. The monster
 * name and quality labels are filled from ItemList and hidden again on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Controller : MonoBehaviour
{
    [System.Serializable]
   public class Panel
    {
        public GameState state;
        public GameObject[] gameObjects;
        public Vector2 initialSize;
    }

    public GameState state;

    public enum GameState
    {
        Game,
        ItemPreviewMode,
        NoMoney,
        Shop,
        Collection,
        CollectionPreviewItem,
        Tutorial,
        FlyToCam,
        HookMode
    }

    public Panel[] panels;

    public static UI_Controller instance;

    public GameObject coinPanel;
    public GameObject coinModels;
    public GameObject previewItemPanel;
    public GameObject inGamePanel;

    public GameObject noMoneyPanel;

    [SerializeField] private Text monsterName;
    [SerializeField] private Text monsterQuality;

    [SerializeField] private PreviewToCollectionButton previewCollectionButton;

    private void Awake()
    {
        // The flag is cleared right after the placement is shown, so it appears once per reset.
        if (PlayerPrefs.GetInt("reset", 0) == 1)
        {
            GBNHZshow.Instance.Show("reset");
            PlayerPrefs.SetInt("reset", 0);
        }

        instance = this;
        // Applying Game state here leaves only the Game panels visible at start.
        SetGameState(GameState.Game);
    }

    public void ShowMonsterNameAndQuality(int id)
    {
        monsterName.text = ItemList.instance.items[id].name;
        monsterName.gameObject.SetActive(true);
        monsterQuality.gameObject.SetActive(true);
        monsterQuality.text = ItemList.instance.GetQualityText(id);

        //закинуть id монстра, чтобы при нажатии на кнопку view добавлять в машину монстра с этим id (для просмотра), не монетки
        previewCollectionButton.id = id;
    }

    public void HideMonsterNameAndQuality()
    {
        monsterName.gameObject.SetActive(false);
        monsterQuality.gameObject.SetActive(false);
    }

    public void ResetGame()
    {
        PlayerPrefs.DeleteAll();

        //опустошение коллекции
        for(int i = 0; i < ItemList.instance.items.Length; i++)
        {
            // After DeleteAll, keys such as "itemCount0" and "itemCount1" are written explicitly
            // as 0, one for each entry in ItemList.
            PlayerPrefs.SetInt("itemCount" + i, 0);
        }

        PlayerPrefs.SetInt("reset", 1);

        Managers.LoadingManager.Instance.LoadSceneAsync("Game");
    }

    public void ActivateGameMode()
    {
        SetGameState(GameState.Game);
    }

    public void ActivateFlyToCamMode()
    {
        SetGameState(GameState.FlyToCam);
    }

    public void OpenShop()
    {
        SetGameState(GameState.Shop);
    }

    public void OpenCollection()
    {
        SetGameState(GameState.Collection);
    }
    
    public void OpenCollectionPreviewItem()
    {
        SetGameState(GameState.CollectionPreviewItem);
    }

    public void SetGameState(GameState _state)
    {
        state = _state;

        //посмотреть, какие панели должны быть активны при данном режиме
        foreach (Panel panel in panels)
        {
            foreach (GameObject go in panel.gameObjects)
            {
                if (go != null)
                {
                    //если режим совпал, то активируем панель
                    go.SetActive(panel.state == state);
                }
            }
        }
    }
}
