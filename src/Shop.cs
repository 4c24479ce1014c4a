/*
 * Runs the machine shop. A carousel shows one item (currentItem) while another is in use
 * (selectedItem), alongside bonus upgrades with per-level prices. Purchases, the selection and
 * bonus levels are saved to PlayerPrefs and read back in Awake. Each change ends in UpdateUI,
 * which shows only the viewed model and chooses which buy, select and ad buttons appear. Money
 * checks and spending go through FoodMachineSimulator.GameManager.instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour {

    [System.Serializable]
    public struct Item
    {
        public bool isBought;
        public int price;
        public GameObject model;
    }

    [System.Serializable]
    public struct Bonus
    {
        public int lvl;
        /// <summary>
        /// Indexed by the current level, so it needs an entry for every level below maxBonusLvl.
        /// </summary>
        public int[] prices;
    }

    [SerializeField] private Item[] items;
    [SerializeField] private int currentItem;
    [SerializeField] private int selectedItem;
    [SerializeField] private GameObject buyItemButton;
    [SerializeField] private GameObject selectItemButton;
    [SerializeField] private GameObject watchAdButton;
    [SerializeField] private Text itemPriceText;

    [SerializeField] private Bonus[] bonuses;
    [SerializeField] private BonusSlot[] bonusSlots;
    /// <summary>
    /// Levels at or above this show as maxed; below it, prices[lvl] is the next upgrade cost.
    /// </summary>
    private int maxBonusLvl = 10;


    void Awake()
    {
        LoadPrefs();
    }

    private void LoadPrefs()
    {
        for (int i = 0; i < items.Length; i++)
        {
            // Item 0 defaults to bought and the others to unbought, so a fresh install owns only
            // the first item.
            if (i > 0)
                items[i].isBought = PlayerPrefs.GetInt("itemBuyed" + i, 0) > 0;
            else
                items[i].isBought = PlayerPrefs.GetInt("itemBuyed" + i, 1) > 0;
        }
        for (int i = 0; i < bonuses.Length; i++)
        {
            bonuses[i].lvl = PlayerPrefs.GetInt("bonusLvl" + i, 0);
        }

        selectedItem = PlayerPrefs.GetInt("selectedItem", 0);

        UpdateUI();
    }

    public void NextItem()
    {
        // Wraps from the last item to 0; PreviousItem wraps from 0 to the last.
        if (currentItem < items.Length - 1)
            currentItem++;
        else
            currentItem = 0;

        UpdateUI();
    }

    public void PreviousItem()
    {
        if (currentItem > 0)
            currentItem--;
        else
            currentItem = items.Length - 1;

        UpdateUI();
    }

    public void BuyItem()
    {
        if (!items[currentItem].isBought && FoodMachineSimulator.GameManager.instance.CheckMoney(items[currentItem].price))
        {
            FoodMachineSimulator.GameManager.instance.SpentMoney(items[currentItem].price);
            items[currentItem].isBought = true;
            PlayerPrefs.SetInt("itemBuyed" + currentItem, 1);
            // SelectItem acts on currentItem, so a purchase also selects the bought item and saves
            // it as selectedItem.
            SelectItem();
            UpdateUI();
            // Item 1 skips the GBNHZshow "machinebuy" call.
            if(currentItem != 1)
                GBNHZshow.Instance.Show("machinebuy");
        }
    }

    public void UpgradeAbility(int id)
    {
        // The price is read at the current level. For example, at lvl 2 it costs prices[2]; on
        // success lvl becomes 3 and is saved under "bonusLvl" + id.
        if(FoodMachineSimulator.GameManager.instance.CheckMoney(bonuses[id].prices[bonuses[id].lvl]))
        {
            FoodMachineSimulator.GameManager.instance.SpentMoney(bonuses[id].prices[bonuses[id].lvl]);
            bonuses[id].lvl++;
            PlayerPrefs.SetInt("bonusLvl" + id, bonuses[id].lvl);
            UpdateUI();
            GBNHZshow.Instance.Show("upgrade");
        }
    }

    public void SelectItem()
    {
        if(items[currentItem].isBought)
        {
            selectedItem = currentItem;
            PlayerPrefs.SetInt("selectedItem", selectedItem);
            UpdateUI();
        }
    }

    public void UpdateUI()
    {
        for(int i = 0; i < items.Length; i++)
        {
            items[i].model.SetActive(currentItem == i);
        }

        itemPriceText.text = items[currentItem].price.ToString();

        bool isItemBought = items[currentItem].isBought;
        bool isItemSelected = selectedItem == currentItem;

        buyItemButton.SetActive(!isItemBought);

        // Select shows only for a bought item that is not the selected one.
        selectItemButton.SetActive(isItemBought && !isItemSelected);

        // The watch-ad button appears only for item 1, and only while it is unbought.
        if (currentItem == 1)
            watchAdButton.SetActive(!isItemBought);
        else
            watchAdButton.SetActive(false);

        // Slots index into bonuses, so bonuses needs at least as many entries as bonusSlots.
        for(int i = 0; i < bonusSlots.Length; i++)
        {
            if(bonuses[i].lvl < maxBonusLvl )
            {
                bonusSlots[i].SetLevel(bonuses[i].lvl, bonuses[i].prices[bonuses[i].lvl]);
            }
            else
            {
                bonusSlots[i].LastLevelReached();
            }
        }
    }
}
