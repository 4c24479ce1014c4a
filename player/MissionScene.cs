using FoodMachineSimulator;
using Managers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>The Mission scene, built in code as the scene file would hold it.</summary>
public static class MissionScene
{
    private static readonly string[] Foods = { "Soda", "Fries", "Hotdog", "Burger", "Pizza", "Cake" };
    private static readonly int[] Prices = { 1, 1, 2, 3, 3, 4 };
    private static readonly string[] Tutors =
    {
        "Press the token button to load a token",
        "An order falls: buy it from the slot under the arrow while it is in the green zone",
        "The machine broke: kick it with the repair button",
        "The gold zone pays double",
        "A missed order costs a life",
    };

    public static void Build()
    {
        Kit.Add<Camera>(Kit.Obj("Main Camera", null, 0, 0, -10)).tag = "MainCamera";
        Kit.Add<GameManager>(Kit.Obj("GameManager"), "adsVerisonStartMoney", 100, "moneyTexts", new[] { Kit.Text("Money", null, "0") });
        Kit.Add<PlayerHP>(Kit.Obj("PlayerHP"));
        Kit.Add<LoadingManager>(Kit.Obj("LoadingManager"));
        Kit.Add<MusicToggle>(Kit.Obj("Music"), "musicName", "MissionMusic");

        // The machine: six slots, each selling one item whose model falls as the order.
        GameObject machineGo = Kit.Obj("FoodMachine");
        FoodMachine machine = machineGo.AddComponent<FoodMachine>();
        MissionController missions = Kit.Obj("MissionController").AddComponent<MissionController>();
        var items = new FoodMachine.MachineItem[Foods.Length];
        var slots = new MachineSlot[Foods.Length];
        for (int i = 0; i < Foods.Length; i++)
        {
            GameObject model = Kit.Obj(Foods[i]);
            Kit.Add<Food>(model);
            Kit.Box(model, 0.1f, 0.1f, 0.1f);
            items[i] = new FoodMachine.MachineItem { price = Prices[i], model = Kit.Prefab(model) };
            int slot = i;
            GameObject slotGo = Kit.Button("Slot" + i, machineGo, () => slots[slot].BuyItem()).gameObject;
            slotGo.transform.localPosition = new Vector3(i % 3 - 1, -0.5f - 0.5f * (i / 3), 0);
            slotGo.AddComponent<Text>().text = Foods[i];
            slots[i] = Kit.Add<MachineSlot>(slotGo, "priceText", Kit.Text("SlotPrice" + i, slotGo));
        }
        Button repair = Kit.Button("RepairButton", machineGo, () => machine.Repair());
        Kit.Add<ButtonCooldown>(repair.gameObject, "button", repair, "image", repair.GetComponent<Image>(), "cooldown", 1f);
        repair.gameObject.SetActive(false);
        Kit.Set(machine, "items", items, "machineSlots", slots, "missionController", missions,
            "tokensLoadedText", Kit.Text("TokensLoaded", machineGo, "0"), "repairButton", repair.gameObject,
            "legAnimator", Kit.Obj("Leg", machineGo).AddComponent<Animator>(),
            "brokenParticle", Kit.Obj("BrokenSmoke", machineGo).AddComponent<ParticleSystem>(),
            "machineRenderer", machineGo.AddComponent<MeshRenderer>(),
            "skinsMaterials", new[] { Skin(1, 0.2f, 0.2f), Skin(0.2f, 0.4f, 1), Skin(1, 0.8f, 0.1f) });

        GameObject token = Kit.Obj("FlyingToken");
        token.AddComponent<Animator>();
        TokenButton tokens = null;
        tokens = Kit.Add<TokenButton>(Kit.Button("TokenButton", null, () => tokens.AddToken()).gameObject, "machine", machine, "token", Kit.Prefab(token));

        BonusAbilities bonus = null;
        var cooldowns = new float[11];
        for (int i = 0; i < cooldowns.Length; i++) cooldowns[i] = 30 - 2 * i;
        bonus = Kit.Add<BonusAbilities>(Kit.Obj("BonusAbilities"), "LevelsCooldowns", cooldowns,
            "moremoneyButton", Cooldown("MoreMoneyButton", () => bonus.UseMoreMoney()),
            "oneTokenButton", Cooldown("OneTokenButton", () => bonus.UseOneToken()),
            "slowmoButton", Cooldown("SlowMoButton", () => bonus.UseSlowMo()));

        // The conveyor: orders appear above the zones and fall through them; missions grow longer and narrower.
        GameObject conveyor = Kit.Obj("Conveyor", null, 2, 0, 0);
        GameObject gold = Kit.Obj("GoldZone", conveyor, 0, 1), green = Kit.Obj("GreenZone", conveyor, 0, 1);
        Kit.Box(gold, 0.26f, 0.2f, 0.01f);
        Kit.Box(green, 0.26f, 0.4f, 0.01f);
        var list = new MissionController.Mission[20];
        for (int m = 0; m < list.Length; m++)
        {
            var orders = new int[3 + m / 2];
            for (int k = 0; k < orders.Length; k++) orders[k] = (m + 5 * k) % Foods.Length;
            list[m] = new MissionController.Mission { orders = orders, zoneHeight = 1, goldHeight = 0.2f - 0.007f * m, greenHeight = 0.4f - 0.01f * m };
        }
        Kit.Set(missions, "missions", list, "foodMachine", machine, "orderSpawnPoint", Kit.Obj("OrderSpawn", conveyor, 0, 1.3f, -0.1f).transform,
            "conveyorZones", Kit.Add<ConveyorZones>(conveyor, "goldZone", gold.transform, "greenZone", green.transform));

        // Panels switched by UI_GameController.
        UI_GameController ui = null;
        GameObject gamePanel = Kit.Obj("GamePanel"), pausePanel = Kit.Obj("PausePanel"), winPanel = Kit.Obj("WinPanel"), loosePanel = Kit.Obj("LoosePanel");
        Kit.Button("PauseButton", gamePanel, () => ui.Pause());
        Kit.Button("ContinueButton", pausePanel, () => ui.ContinueGame());
        Kit.Button("MenuButton", pausePanel, () => LoadingManager.Instance.LoadSceneAsync(0));
        Kit.Button("NextLevelButton", winPanel, () => ui.PlayNextLevel());
        Kit.Button("RestartButton", loosePanel, () => ui.RestartGame());
        var stars = new GameObject[3];
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i] = Kit.Obj("WinStar" + i, winPanel);
            stars[i].AddComponent<Text>().text = "*";
            stars[i].SetActive(false);
        }
        ui = Kit.Add<UI_GameController>(Kit.Obj("UI"), "winEarnedMoneyText", Kit.Text("WinMoney", winPanel), "looseEarnedMoneyText", Kit.Text("LooseMoney", loosePanel),
            "winActiveStars", stars, "panels", new[] { Panel(UI_GameController.GameState.Game, gamePanel), Panel(UI_GameController.GameState.Pause, pausePanel),
            Panel(UI_GameController.GameState.Win, winPanel), Panel(UI_GameController.GameState.Loose, loosePanel) });

        // The mission tutorial: each step is a button that closes it; the arrow points at the first order's slot.
        GameObject tutorialGo = Kit.Obj("Tutorial");
        Tutorial tutorial = tutorialGo.AddComponent<Tutorial>();
        var tutors = new GameObject[Tutors.Length];
        for (int i = 0; i < tutors.Length; i++)
        {
            tutors[i] = Kit.Button("Tutor" + i, tutorialGo, () => tutorial.CloseTutorial()).gameObject;
            tutors[i].AddComponent<Text>().text = Tutors[i];
            tutors[i].SetActive(false);
        }
        GameObject arrow = Kit.Obj("TutorArrow", tutors[1]);
        arrow.AddComponent<Image>();
        Kit.Set(tutorial, "tutors", tutors, "arrowForRememberedItem", arrow.transform, "machine", machine);
    }

    private static Material Skin(float r, float g, float b)
    {
        return new Material { color = new Color(r, g, b) };
    }

    private static ButtonCooldown Cooldown(string name, UnityAction click)
    {
        Button button = Kit.Button(name, null, click);
        return Kit.Add<ButtonCooldown>(button.gameObject, "button", button, "image", button.GetComponent<Image>());
    }

    private static UI_GameController.Panel Panel(UI_GameController.GameState state, GameObject panel)
    {
        return new UI_GameController.Panel { state = state, gameObjects = new[] { panel } };
    }
}
