/*
 * Sells tokens for money. Enabling the shop calls GBNHZshow with "shop", reloads counts from the
 * same PlayerPrefs keys Token uses and refreshes the price and count labels. BuyToken checks and
 * spends money through GameManager, adds one token of index i, saves it and logs the purchase,
 * then has Token.instance reload so both views agree. GetCost lets PlayerController price a common
 * token.
 */
using UnityEngine;
using UnityEngine.UI;

public class TokenShop : MonoBehaviour {

    [SerializeField] private int[] counts;
    [SerializeField] private Text[] countsTexts;

    [SerializeField] private int[] costs;
    [SerializeField] private Text[] costsTexts;

    /// <summary>
    /// These decide the shop's counts on a fresh install, while Token uses 5, 0 and 0. The two
    /// agree only if these values match.
    /// </summary>
    [SerializeField] private int startLegendTokens;
    [SerializeField] private int startRareTokens;
    [SerializeField] private int startCommonTokens = 5;

    void OnEnable()
    {
        GBNHZshow.Instance.Show("shop"); //показываем рекламу при открытии магазина жетонов
        LoadPrefs();
        UpdateUI();
    }

    private void LoadPrefs()
    {
        counts[0] = PlayerPrefs.GetInt("commonTokens",startCommonTokens);
        counts[1] = PlayerPrefs.GetInt("rareTokens",startRareTokens);
        counts[2] = PlayerPrefs.GetInt("legendaryTokens",startLegendTokens);
    }

    private void UpdateUI()
    {
        for(int i = 0; i < costsTexts.Length; i++)
        {
            costsTexts[i].text = costs[i] + " G";
        }

        for (int i = 0; i < countsTexts.Length; i++)
        {
            countsTexts[i].text = "x" + counts[i];
        }
    }

    public int GetCost(int i)
    {
        return costs[i];
    }

    /// <summary>
    /// i must be 0, 1 or 2, because it indexes costs and counts before the switch runs.
    /// </summary>
    public void BuyToken(int i = -10) // возможность отправить ид на какой токен купили
    {
        if(FoodMachineSimulator.GameManager.instance.CheckMoney(costs[i])) //проверка количества денег
        {
            FoodMachineSimulator.GameManager.instance.SpentMoney(costs[i]);
            // Increments the shop's copy, then saves it to the key Token reads. For example, 3
            // common tokens become 4 and commonTokens is saved as 4.
            counts[i]++;
            switch (i)
            {
                case 0:
                    PlayerPrefs.SetInt("commonTokens", counts[0]); //сохраняем полученное обычных жетончиков
                    LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item", "Common Token");
                    break;
                case 1:
                    PlayerPrefs.SetInt("rareTokens", counts[1]);//сохраняем полученное редких жетончиков
                    LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item", "Rare Token");
                    break;
                case 2:
                    PlayerPrefs.SetInt("legendaryTokens", counts[2]);//сохраняем полученное легендарных жетончиков
                    LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item", "Legendary Token");
                    break;
                case -10:
                    Debug.Log("Выход за свич");
                    break;
            }

            GBNHZshow.Instance.Show("buyToken");//вызываем баннер при покупке жетончика

            UpdateUI();//обновляем отображаемое количество жетончиков

        }

        // Runs even when the purchase failed. Reloading from PlayerPrefs makes Token's counts and
        // labels match what was just saved.
        if (Token.instance != null)
        {
            Token.instance.LoadPrefs();
            Token.instance.UpdateUI();
        }
    }
}
