using FoodMachineSimulator;
using UnityEngine;

/// <summary>
/// Runs one mission: orders fall one at a time past the zones and are served by buying the same
/// item from the food machine. A missed order costs a life.
/// </summary>
public class MissionController : MonoBehaviour
{
    [System.Serializable]
    public struct Mission
    {
        public int[] orders;
        public float zoneHeight;
        public float goldHeight;
        public float greenHeight;
    }

    public static MissionController instance;
    public int curMission;

    [SerializeField] private Mission[] missions;
    [SerializeField] private FoodMachine foodMachine;
    [SerializeField] private ConveyorZones conveyorZones;
    [SerializeField] private Transform orderSpawnPoint;
    [SerializeField] private int goldPay = 20;
    [SerializeField] private int greenPay = 10;

    private Food curOrder;
    private int curOrderIndex;

    private void Awake()
    {
        instance = this;
        // Written by MenuMissionController.PlayMission and UI_GameController.PlayNextLevel.
        curMission = PlayerPrefs.GetInt("selectedMission", 0);
    }

    private void Start()
    {
        Mission mission = missions[curMission];
        conveyorZones.Initialize(mission.zoneHeight, mission.goldHeight, mission.greenHeight);
        if (curMission == 0 && PlayerPrefs.GetInt("TutorialCompleted", 0) == 0)
        {
            Tutorial.instance.RememberItem(mission.orders[0]);
            Tutorial.instance.ShowTutorial(0);
        }
        SpawnOrder();
    }

    private void Update()
    {
        // An order below the green zone is missed.
        if (curOrder != null && curOrder.GetHeight() < conveyorZones.GetGreenZoneEndPosition())
        {
            curOrder.Die();
            curOrder = null;
            PlayerHP.instance.hp--;
            if (PlayerHP.instance.hp <= 0)
            {
                UI_GameController.instance.Loose();
            }
            else
            {
                NextOrder();
            }
        }
    }

    /// <summary>
    /// Serves the falling order when it is item id and inside the green zone; inside the gold zone
    /// it pays the gold price. Anything else serves nothing.
    /// </summary>
    public void ItemBuyed(int id)
    {
        if (curOrder == null || curOrder.id != id)
        {
            return;
        }
        float height = curOrder.GetHeight();
        if (height > conveyorZones.GetGreenZoneStartPosition() || height < conveyorZones.GetGreenZoneEndPosition())
        {
            return;
        }

        bool isGold = height <= conveyorZones.GetGoldZoneStartPosition() && height >= conveyorZones.GetGoldZoneEndPosition();
        int pay = isGold ? goldPay : greenPay;
        if (BonusAbilities.instance.isMoreMoneyBonus)
        {
            pay *= 2;
            BonusAbilities.instance.MoreMoneyBonusUsed();
        }
        GameManager.instance.AddMoney(pay);
        curOrder.Die();
        curOrder = null;
        NextOrder();
    }

    private void NextOrder()
    {
        curOrderIndex++;
        if (curOrderIndex < missions[curMission].orders.Length)
        {
            SpawnOrder();
        }
        else
        {
            UI_GameController.instance.Win();
        }
    }

    private void SpawnOrder()
    {
        int id = missions[curMission].orders[curOrderIndex];
        curOrder = Instantiate(foodMachine.items[id].model, orderSpawnPoint.position, Quaternion.identity).GetComponent<Food>();
        curOrder.SetId(id);
    }
}
