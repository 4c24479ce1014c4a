/*
 * Singleton for the player's money, saved under the PlayerPrefs key "money" and mirrored into
 * every assigned text. On first run the balance starts at adsVerisonStartMoney. AddMoney also adds
 * to earnedMoney, a running total that SpentMoney leaves unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FoodMachineSimulator
{
    public class GameManager : MonoBehaviour
    {
        public static GameManager instance;
        [SerializeField] private int adsVerisonStartMoney;
        [SerializeField] private int amazonVersionStartMoney = 10000;
        [SerializeField] private int money;
        [SerializeField] private Text[] moneyTexts;
        public int earnedMoney;

        private void Awake()
        {
            instance = this;
            // A saved balance overrides whatever the serialized money field holds.
            money = PlayerPrefs.GetInt("money", adsVerisonStartMoney);
            RefreshMoneyTexts();
        }

        public void AddMoney(int amount)
        {
            money += amount;
            earnedMoney += amount;
            PlayerPrefs.SetInt("money", money);
            RefreshMoneyTexts();
        }

        public bool CheckMoney(int amount)
        {
            if(money >= amount)
            {
                return true;
            }
            return false;
        }

        public void SpentMoney(int amount)
        {
            // No check here; CheckMoney is the separate test.
            money -= amount;
            PlayerPrefs.SetInt("money", money);
            RefreshMoneyTexts();
        }

        private void RefreshMoneyTexts()
        {
            for(int i = 0; i < moneyTexts.Length; i++)
            {
                // Null entries are skipped, so array slots may be left empty.
                if (moneyTexts[i] != null)
                {
                    moneyTexts[i].text = money.ToString();
                }
            }
        }
    }
}
