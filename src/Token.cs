/*
 * Holds the player's common, rare and legendary token counts, saves them in PlayerPrefs under
 * commonTokens, rareTokens and legendaryTokens, and mirrors them into optional labels. Type
 * numbers 0, 1 and 2 follow the Type enum order. Awake sets the static instance and loads the
 * counts. TokenShop writes the same keys and then calls LoadPrefs and UpdateUI on the instance,
 * which keeps both in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class Token : MonoBehaviour {
    
    public enum Type
    {
        common,
        rare,
        legend
    }

    public static Token instance;

    /// <summary>
    /// LoadPrefs overwrites the serialized counts in Awake, so inspector values have no effect at
    /// runtime.
    /// </summary>
    [SerializeField] private int commonCount;
    [SerializeField] private Text commonCountText;

    [SerializeField] private int rareCount;
    private int startRareTokens;
    [SerializeField] private Text rareCountText;

    [SerializeField] private int legendaryCount;
    private int startLegendTokens;
    [SerializeField] private Text legendaryCountText;

    private int startCommonTokens = 5;

    private void Awake()
    {
        instance = this;
        LoadPrefs();
        UpdateUI();
    }

    public void LoadPrefs()
    {
        commonCount = PlayerPrefs.GetInt("commonTokens", startCommonTokens);
        // A fresh install starts with 5 common tokens and 0 rare and legendary, since those two
        // start values keep the int default.
        rareCount = PlayerPrefs.GetInt("rareTokens", startRareTokens);
        legendaryCount = PlayerPrefs.GetInt("legendaryTokens", startLegendTokens);
    }

    public void SpentToken(int type, int amount = 1)
    {
        switch (type)
        {
            case 0:
                // The count is not clamped, so spending 2 from 1 saves -1; TokenTouchable checks
                // the count first.
                commonCount -= amount;
                PlayerPrefs.SetInt("commonTokens", commonCount);
                break;
            case 1:
                rareCount -= amount;
                PlayerPrefs.SetInt("rareTokens", rareCount);
                break;
            case 2:
                legendaryCount -= amount;
                PlayerPrefs.SetInt("legendaryTokens", legendaryCount);
                break;
            // Any other type changes nothing except a log line, and the labels are still
            // refreshed.
            default:
                Debug.Log("Выход за пределы свича,проверь!");
                break;
        }
        UpdateUI();
    }

    public int GetTotalCountOfTokens()
    {
        // PlayerController uses this sum to decide whether play may continue.
        return commonCount + rareCount + legendaryCount;
    }
    public void UpdateUI()
    {
        // Each label is optional, and a null one is skipped.
        if (commonCountText != null)
        {
            commonCountText.text = commonCount.ToString();
        }

        if (rareCountText != null)
        {
            rareCountText.text = rareCount.ToString();
        }

        if (legendaryCountText != null)
        {
            legendaryCountText.text = legendaryCount.ToString();
        }
    }

    public int GetTokenCount(int type)
    {
        switch (type)
        {
            case 0:
                return commonCount;
            case 1:
                return rareCount;
            case 2:
                return legendaryCount;
            default:
                // Unknown types count as zero tokens.
                return 0;
        }
    }
}
