using System.Linq;
using FoodMachineSimulator;
using Managers;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The Menu scene, built in code as the scene file would hold it.</summary>
public static class MenuScene
{
    private static readonly string[] Machines = { "Classic machine", "Retro machine", "Deluxe machine" };
    private static readonly int[] MachinePrices = { 0, 1000, 2500 };
    private static readonly int[] UpgradePrices = { 100, 150, 200, 300, 400, 500, 700, 900, 1200, 1500 };

    public static void Build()
    {
        Kit.Obj("Main Camera").tag = "MainCamera";
        GameObject loading = Kit.Text("LoadingPanel", null, "Loading...").gameObject;
        Text money = Kit.Text("Money", null);
        Kit.Add<GameManager>(Kit.Obj("GameManager"), "adsVerisonStartMoney", 100, "moneyTexts", new[] { money });
        Kit.Add<LoadingManager>(Kit.Obj("LoadingManager"), "loadingPanel", loading);
        var menu = Kit.Add<MenuController>(Kit.Obj("MenuController"), "loadingPanel", loading);

        GameObject main = Kit.Obj("MainPanel");
        Kit.Button("PlayButton", main, () => menu.PlayGame());
        Kit.Button("ShopButton", main, () => menu.OpenShop());
        Kit.Button("MissionsButton", main, () => menu.OpenMissionPanel());

        GameObject shopPanel = Kit.Obj("ShopPanel");
        Shop shop = shopPanel.AddComponent<Shop>();
        ShopTabs tabs = Kit.Obj("ShopTabs", shopPanel).AddComponent<ShopTabs>();
        Image[] tabButtons = { Kit.Button("Tab0", tabs.gameObject, () => tabs.OpenTab(0)).GetComponent<Image>(),
            Kit.Button("Tab1", tabs.gameObject, () => tabs.OpenTab(1)).GetComponent<Image>() };
        GameObject machinesTab = Kit.Obj("MachinesTab", shopPanel), bonusesTab = Kit.Obj("BonusesTab", shopPanel);
        Kit.Set(tabs, "buttons", tabButtons, "panels", new[] { machinesTab, bonusesTab },
            "activeTabSprite", new Sprite { name = "tabActive" }, "notActiveTabSprite", new Sprite { name = "tabNotActive" });
        var items = Machines.Select((name, i) => new Shop.Item { price = MachinePrices[i], model = Kit.Text("Machine" + i, machinesTab, name).gameObject }).ToArray();
        Kit.Button("PreviousButton", machinesTab, () => shop.PreviousItem());
        Kit.Button("NextButton", machinesTab, () => shop.NextItem());
        Button buy = Kit.Button("BuyButton", machinesTab, () => shop.BuyItem());
        Text price = Kit.Text("ItemPrice", buy.gameObject);
        Button select = Kit.Button("SelectButton", machinesTab, () => shop.SelectItem());
        Button watchAd = Kit.Button("WatchAdButton", machinesTab, null);
        var on = new Sprite { name = "segmentActive" };
        var off = new Sprite { name = "segmentNotActive" };
        var slots = new BonusSlot[3];
        for (int i = 0; i < 3; i++)
        {
            int id = i;
            GameObject bonus = Kit.Obj("Bonus" + i, bonusesTab);
            Text bonusPrice = Kit.Text("BonusPrice" + i, bonus);
            Kit.Button("UpgradeButton" + i, bonusPrice.gameObject, () => shop.UpgradeAbility(id));
            slots[i] = Kit.Add<BonusSlot>(bonus, "priceText", bonusPrice, "segmentActive", on, "segmentNotActive", off,
                "segments", Enumerable.Range(0, 10).Select(j => Kit.Obj("Segment" + j, bonus).AddComponent<Image>()).ToArray());
        }
        Kit.Set(shop, "items", items, "buyItemButton", buy.gameObject, "selectItemButton", select.gameObject, "watchAdButton", watchAd.gameObject,
            "itemPriceText", price, "bonusSlots", slots,
            "bonuses", Enumerable.Range(0, 3).Select(i => new Shop.Bonus { prices = UpgradePrices }).ToArray());
        Kit.Button("CloseShopButton", shopPanel, () => menu.CloseShop());
        shopPanel.SetActive(false);

        GameObject missionPanel = Kit.Obj("MissionPanel");
        var missions = missionPanel.AddComponent<MenuMissionController>();
        var missionSlots = new MissionSlot[20];
        for (int i = 0; i < 20; i++)
        {
            int id = i;
            Button button = Kit.Button("Mission" + i, missionPanel, () => missions.PlayMission(id));
            GameObject go = button.gameObject;
            missionSlots[i] = Kit.Add<MissionSlot>(go, "levelButton", button, "levelLock", Kit.Text("Lock" + i, go, "locked").gameObject,
                "starsOn", Enumerable.Range(0, 3).Select(j => Kit.Text("Mission" + i + "Star" + j, go, "★").gameObject).ToArray(),
                "starsOff", Enumerable.Range(0, 3).Select(j => Kit.Text("Mission" + i + "NoStar" + j, go, "☆").gameObject).ToArray());
        }
        Kit.Set(missions, "missionInfos", new MenuMissionController.MissionInfo[20], "slots", missionSlots);
        Kit.Button("CloseMissionsButton", missionPanel, () => missionPanel.SetActive(false));
        missionPanel.SetActive(false);
        Kit.Set(menu, "shopPanel", shopPanel, "mainPanel", main, "missionPanel", missionPanel);

        Kit.Add<MusicToggle>(Kit.Obj("Music"), "musicName", "MenuMusic");
        Kit.Add<CheatGUI>(Kit.Obj("CheatGUI"));
    }
}
