/*
 * Keeps the catalogue of collectible items as a scene singleton and tracks how many of each the
 * player owns. Awake numbers each entry by its array index, loads saved counts from PlayerPrefs
 * under "itemCount" plus that index, and sorts copies into one list per rarity tier. AddItem and
 * SellItem change the count in the array and save it at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemList : MonoBehaviour
{
    public static ItemList instance;

    public enum Type
    {
        common,
        uncommon,
        rare,
        legendary
    }

    [Serializable]
    public struct Item
    {
        public string name;
        public int id;
        public Type myType;
        public GameObject model;
        public bool isSpecialItem;
        public int special_cost;
        public float special_chance;
        public int count;
    }

    public Item[] items;

    /// <summary>
    /// These lists hold struct copies taken in Awake, so their count fields do not follow later
    /// AddItem or SellItem changes; use each entry's id to reach items.
    /// </summary>
    public List<Item> commonItems = new List<Item>();
    public List<Item> uncommonItems = new List<Item>();
    public List<Item> rareItems = new List<Item>();
    public List<Item> legendaryItems = new List<Item>();

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        LoadPrefs();

        for (int i = 0; i < items.Length; i++)
        {
            // The id is assigned before the copy is added, so each tier-list entry carries its
            // index in items, which Machine.GenerateToy relies on.
            items[i].id = i;
            switch (items[i].myType)
            {
                case Type.common:
                    commonItems.Add(items[i]);
                break;
                case Type.uncommon:
                    uncommonItems.Add(items[i]);
                break;
                case Type.rare:
                    rareItems.Add(items[i]);
                break;
                case Type.legendary:
                    legendaryItems.Add(items[i]);
                break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    void LoadPrefs()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].count = PlayerPrefs.GetInt("itemCount" + i, 0);
        }
    }

    public void AddItem(int id)
    {
        if(items[id].myType == Type.legendary)
        {
            Managers.AudioManager.PlaySound("rarelegendItem");
        }
        items[id].count++;
        PlayerPrefs.SetInt("itemCount" + id, items[id].count);
    }

    public void SellItem(int id)
    {
        // Selling at a count of zero does nothing: no sound and no money.
        if(items[id].count > 0)
        {
            GBNHZshow.Instance.Show("sellItem");
            Managers.AudioManager.PlaySound("sellItem");

            items[id].count--;

            // The payout depends only on the tier; the enum value indexes ItemTypeParametres, so
            // the order of Type must match the order of typeParametres.
            FoodMachineSimulator.GameManager.instance.AddMoney(ItemTypeParametres.instance.GetCost((int)items[id].myType));
            PlayerPrefs.SetInt("itemCount" + id, items[id].count);
        }
    }

    public string GetQualityText(int id)
    {
        switch (items[id].myType)
        {
            case Type.common:
                return "Common";
            case Type.uncommon:
                return "Uncommon";
            case Type.rare:
                return "Rare";
            case Type.legendary:
                return "Legendary";
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}
