/*
 * Controls the level scene's UI. Panel visibility follows the same per-state matching, and Pause,
 * Win and Loose freeze time, while ContinueGame and Awake restore it. Win and Loose log the
 * selected mission to analytics, show a placement and display the earned money. Win also marks the
 * mission done, keeps the best star count taken from the player's remaining hp, and lights that
 * many star objects. PlayNextLevel advances the saved mission index up to 19 and loads scene 1,
 * which RestartGame also does without advancing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameController : MonoBehaviour {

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
        Pause,
        Win,
        Loose,
        Shop,
        Missions
    }

    public Panel[] panels;

    public static UI_GameController instance;

    [SerializeField] private Text winEarnedMoneyText;
    [SerializeField] private Text looseEarnedMoneyText;

    [SerializeField] private GameObject[] winActiveStars;

    private void Awake()
    {
        instance = this;
        SetGameState(GameState.Game);
        // Time scale is a global engine setting that Pause, Win and Loose leave at 0. Resetting it
        // here keeps a reloaded level from staying frozen.
        Time.timeScale = 1;
    }

    public void OpenShop()
    {
        SetGameState(GameState.Shop);
    }

    public void OpenMissions()
    {
        SetGameState(GameState.Missions);
    }

    public void Pause()
    {
        GBNHZshow.Instance.Show("pause");
        SetGameState(GameState.Pause);
        Time.timeScale = 0;
    }

    public void ContinueGame()
    {
        SetGameState(GameState.Game);
        Time.timeScale = 1;
    }

    public void Loose()
    {
        int selMission = PlayerPrefs.GetInt("selectedMission", 0);
        LANRIDORFlurry.Instance.pSetEventKeyVal("Lose Level", selMission.ToString());

        GBNHZshow.Instance.Show("losewin");
        SetGameState(GameState.Loose);
        Time.timeScale = 0;

        looseEarnedMoneyText.text = FoodMachineSimulator.GameManager.instance.earnedMoney.ToString();
    }

    public void PlayNextLevel()
    {
        int selMission = PlayerPrefs.GetInt("selectedMission", 0);
        // Mission 18 becomes 19 and is saved, but at 19 the index stays unchanged, so the same
        // level loads again.
        if (selMission < 19)
        {
            selMission += 1;
            PlayerPrefs.SetInt("selectedMission", selMission);
        }
        Managers.LoadingManager.Instance.LoadSceneAsync(1);
    }

    public void Win()
    {
        GBNHZshow.Instance.Show("losewin");
        //получение индекса уровня и запись его в PlayerPrefs
        int selMission = PlayerPrefs.GetInt("selectedMission", 0);
        LANRIDORFlurry.Instance.pSetEventKeyVal("Win Level", selMission.ToString());
        // A key such as "mission3" set to 1 marks that mission as completed.
        PlayerPrefs.SetInt("mission" + selMission, 1);

        int savedStars = PlayerPrefs.GetInt("missionStars" + selMission, 0);
        // The saved value is overwritten only by a higher hp. With 2 stars saved, an hp of 3
        // stores 3, while an hp of 1 keeps 2.
        if (PlayerHP.instance.hp > savedStars)
        {
            //сохраняем кол-во звёзд
            PlayerPrefs.SetInt("missionStars" + selMission, PlayerHP.instance.hp);
        }

        SetGameState(GameState.Win);
        Time.timeScale = 0;

        winEarnedMoneyText.text = FoodMachineSimulator.GameManager.instance.earnedMoney.ToString();

        // Stars are only switched on here, never off: indices below hp light up, so an hp of 2
        // lights stars 0 and 1.
        for (int i = 0; i < winActiveStars.Length; i++)
        {
            if (i < PlayerHP.instance.hp)
            {
                winActiveStars[i].SetActive(true);
            }
        }
    }

    public void RestartGame()
    {
        Managers.LoadingManager.Instance.LoadSceneAsync(1);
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
