using UnityEngine;
using UnityEngine.UI;
using FoodMachineSimulator;
using State = UI_Controller.GameState;

/// <summary>
/// The Game scene, built in code as the scene file would hold it. The camera looks along +z, so each
/// tappable object (layer 8) sits at its own (x, y). The claw machine's limits (ToyHookMachine) are
/// x -2.85..-1.85, z 2.5..3.37: the claw starts at (-2.1, 2.5, 3.1) over waypoint 0, the drop zone is
/// at (-2.6, 2.5, 2.7), the balls rest on the floor with their centres at y 1.2.
/// </summary>
public static class GameScene
{
    private const int Touchable = 8;

    private static readonly string[] Names = { "Blobby", "Pebble", "Sprout", "Nibbles", "Fizz", "Marble", "Tumble", "Ember", "Frostbite", "Goldfang" };
    private static readonly ItemList.Type[] Types = { ItemList.Type.common, ItemList.Type.common, ItemList.Type.common, ItemList.Type.common,
        ItemList.Type.uncommon, ItemList.Type.uncommon, ItemList.Type.uncommon, ItemList.Type.rare, ItemList.Type.rare, ItemList.Type.legendary };

    public static void Build()
    {
        // UI: each panel's texts and buttons; UI_Controller shows the panels per state.
        GameObject game = Kit.Obj("GamePanel"), shop = Panel("TokenShopPanel"), noMoney = Panel("NoMoneyPanel");
        GameObject preview = Panel("ItemPreviewPanel"), collectionPanel = Panel("CollectionPanel"), hookPanel = Panel("HookPanel");
        Text money = Kit.Text("Money", game, "0"), common = Kit.Text("CommonCount", game), rare = Kit.Text("RareCount", game), legend = Kit.Text("LegendCount", game);
        Kit.Text("ShopTitle", shop, "Token shop");
        Text shopMoney = Kit.Text("ShopMoney", shop, "0");
        Kit.Text("NoMoneyText", noMoney, "No tokens and no coins for one");
        Text monsterName = Kit.Text("MonsterName", preview), monsterQuality = Kit.Text("MonsterQuality", preview);
        Text timeText = Kit.Text("TimeText", hookPanel, "15");

        var gameManager = Kit.Add<GameManager>(Kit.Obj("GameManager"), "adsVerisonStartMoney", 100, "moneyTexts", new[] { money, shopMoney });
        var token = Kit.Add<Token>(Kit.Obj("Token"), "commonCountText", common, "rareCountText", rare, "legendaryCountText", legend);
        var tokenShop = Kit.Add<TokenShop>(shop, "counts", new int[3], "costs", new[] { 25, 75, 200 },
            "countsTexts", new[] { Kit.Text("TokenCount0", shop), Kit.Text("TokenCount1", shop), Kit.Text("TokenCount2", shop) },
            "costsTexts", new[] { Kit.Text("TokenCost0", shop), Kit.Text("TokenCost1", shop), Kit.Text("TokenCost2", shop) });
        for (int i = 0; i < 3; i++)
        {
            int type = i;
            Kit.Button("BuyToken" + i, shop, () => tokenShop.BuyToken(type));
        }

        // Items: one model template per item, one stand per item for the collection's preview.
        var items = new ItemList.Item[Names.Length];
        for (int i = 0; i < items.Length; i++)
        {
            GameObject model = Kit.Prefab(Kit.Obj(Names[i] + "Model"));
            Kit.Add<ModelRotating>(model, "TurnVector", new Vector3(0, 1, 0), "turnSpeed", 30f);
            items[i] = new ItemList.Item { name = Names[i], myType = Types[i], model = model };
            Kit.Add<ModelRotating>(Kit.Obj("stand (" + (i + 1) + ")", null, 4000 + 10 * i, 0, 5), "TurnVector", new Vector3(0, 0, 1));
        }
        Kit.Add<ItemList>(Kit.Obj("ItemList"), "items", items);
        // chances and holdChances per token type (common, rare, legend); each token type's chances add up to 100.
        var parametres = Kit.Add<ItemTypeParametres>(Kit.Obj("ItemTypeParametres"), "typeParametres", new[]
        {
            Params("Common", 5, new float[] { 60, 0, 0 }, new float[] { 80, 90, 100 }),
            Params("Uncommon", 15, new float[] { 30, 50, 0 }, new float[] { 60, 75, 90 }),
            Params("Rare", 40, new float[] { 9, 40, 60 }, new float[] { 40, 60, 80 }),
            Params("Legendary", 100, new float[] { 1, 10, 40 }, new float[] { 20, 40, 60 }),
        });

        // The collection: a page of four slots with arrows, and the preview of one item.
        var collection = Kit.Add<Collection>(collectionPanel);
        GameObject page = Kit.Obj("CollectionPage", collectionPanel), view = Panel("PreviewPanel", collectionPanel);
        var slots = new ItemSlot[4];
        var cams = new CollectionCam[4];
        for (int i = 0; i < 4; i++)
        {
            int n = i;
            Button button = Kit.Button("Slot" + i, page, () => slots[n].PreviewItem());
            slots[i] = Kit.Add<ItemSlot>(button.gameObject, "collection", collection, "slotButton", button,
                "monsterName", Kit.Text("SlotName" + i, button.gameObject), "countText", Kit.Text("SlotCount" + i, button.gameObject),
                "qualityText", Kit.Text("SlotQuality" + i, button.gameObject), "rawImage", Kit.Obj("SlotImage" + i, button.gameObject).AddComponent<RawImage>());
            cams[i] = Kit.Obj("SlotCam" + i, null, 4000, 1, 3).AddComponent<CollectionCam>();
        }
        Button next = Kit.Button("NextArrow", page, () => collection.NextButton()), prev = Kit.Button("PrevArrow", page, () => collection.PreviousButton());
        GameObject previewCam = Kit.Obj("PreviewCam", null, 4000, 1, 3);
        previewCam.AddComponent<Camera>();
        var rotateArea = Kit.Add<CollectionPreviewRotating>(Kit.Obj("RotateArea", view));
        var previewPanel = Kit.Add<PreviewPanel>(view, "collection", collection, "monsterName", Kit.Text("PreviewName", view),
            "countText", Kit.Text("PreviewCount", view), "costText", Kit.Text("PreviewCost", view), "collectionPreviewRotating", rotateArea);
        Kit.Button("SellButton", view, () => previewPanel.SellItem());
        Kit.Button("ClosePreviewButton", view, () => previewPanel.ClosePreviewPanel());
        Kit.Set(collection, "CollectionCams", cams, "CamsTextures", new[] { new RenderTexture(), new RenderTexture(), new RenderTexture(), new RenderTexture() },
            "slots", slots, "nextArrow", next.GetComponent<Image>(), "prevArrow", prev.GetComponent<Image>(), "collectionPanel", page,
            "previewPanel", view, "previewCam", Kit.Add<CollectionCam>(previewCam).GetComponent<Camera>());

        var ui = Kit.Add<UI_Controller>(Kit.Obj("UI_Controller"), "monsterName", monsterName, "monsterQuality", monsterQuality);
        Kit.Set(ui, "inGamePanel", game, "previewItemPanel", preview, "noMoneyPanel", noMoney, "panels", new[]
        {
            Show(State.Game, game), Show(State.Shop, shop), Show(State.NoMoney, noMoney), Show(State.ItemPreviewMode, preview),
            Show(State.Collection, collectionPanel), Show(State.HookMode, hookPanel),
        });
        Kit.Button("ShopButton", game, () => ui.OpenShop());
        Kit.Button("CollectionButton", game, () => ui.OpenCollection());
        Kit.Button("ResetButton", game, () => ui.ResetGame());
        Kit.Button("NoMoneyShopButton", noMoney, () => ui.OpenShop());

        var tutorial = Kit.Add<Tutorial>(Kit.Obj("Tutorial"));
        string[] hints = { "Tap a token to load a machine", "Steer the claw with the joystick, tap the button to drop it", "Tap the button",
            "Steer the capsule over the drop zone", "Tap the button to let it go" };
        var tutors = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            tutors[i] = Kit.Button("Tutor" + i, tutorial.gameObject, () => tutorial.CloseTutorial()).gameObject;
            Kit.Text("TutorText" + i, tutors[i], hints[i]);
            tutors[i].SetActive(false);
        }
        Kit.Set(tutorial, "tutors", tutors);

        // Capsule templates, one per rarity in Type order, and the claw machine's balls.
        GameObject[] capsules = { Capsule("Capsule", 0.3f), Capsule("Capsule", 0.3f), Capsule("Capsule", 0.3f), Capsule("Capsule", 0.3f) };
        var balls = new BallGenerator.BallInfo[4];
        for (int i = 0; i < 4; i++) balls[i] = new BallGenerator.BallInfo { prefab = Capsule("Ball", 0.6f), count = 1 };
        object[] shared = { "itemParametres", parametres, "commonCapsule", capsules[0], "uncommonCapsule", capsules[1], "rareCapsule", capsules[2], "legendCapsule", capsules[3] };

        // The capsule machine.
        GameObject capsuleMachine = Kit.Obj("CapsuleMachine");
        Animator lever = Touch("MachineLever", capsuleMachine, 1.6f, 1.2f, 0.7f).AddComponent<Animator>();
        GameObject tray = Touch("Tray", capsuleMachine, 0.6f, 1f, 0.7f);
        GameObject machineText = Kit.Text("MachineText", capsuleMachine, "Insert token").gameObject;
        var machine = Kit.Add<Machine>(capsuleMachine, "joystick", lever, "deleiveryZoneSpawnPoint", Kit.Obj("TraySpawn", tray, 0, 0, 0.2f).transform,
            "machineText", Kit.Add<MachineText>(machineText, "textOnScreen", machineText.GetComponent<Text>()), "activeBalls", new[]
            {
                Kit.Obj("MachineBall", capsuleMachine, 0.7f, 1.6f, 1.2f).AddComponent<Rigidbody>(), Kit.Obj("MachineBall", capsuleMachine, 1f, 1.6f, 1.2f).AddComponent<Rigidbody>(),
                Kit.Obj("MachineBall", capsuleMachine, 1.3f, 1.6f, 1.2f).AddComponent<Rigidbody>(),
            });
        Kit.Set(Kit.Set(machine, shared), Lights("", capsuleMachine));
        Kit.Add<MachineTouchable>(lever.gameObject, "machine", machine);
        Kit.Add<DelieveryZoneTouchable>(tray, "machine", machine);
        Tokens("", capsuleMachine, token, machine, 0.5f, 0.7f);

        // The claw machine: the grabber hangs from the base through its joint; the drop zone is at the claw's top height.
        GameObject hook = Kit.Obj("HookMachine");
        GameObject hookBase = Kit.Obj("HookBase", hook, -2.1f, 3f, 3.1f), grabber = Kit.Obj("Grabber", hook, -2.1f, 2.5f, 3.1f);
        Kit.Add<Rigidbody>(hookBase, "isKinematic", true);
        Kit.Box(grabber, 0.2f, 0.2f, 0.2f, true);
        Kit.Add<FixedJoint>(grabber, "connectedBody", hookBase.GetComponent<Rigidbody>());
        Kit.Add<GrabberRope>(grabber, "ropeLineRenderer", grabber.AddComponent<LineRenderer>(), "ropeAnchorTransform", hookBase.transform);
        var waypoints = new[] { Kit.Obj("Waypoint0", hook, -2.1f, 1.2f, 3.1f).transform, Kit.Obj("Waypoint1", hook, -2.1f, 1.2f, 2.5f).transform,
            Kit.Obj("Waypoint2", hook, -2.75f, 1.2f, 2.45f).transform, Kit.Obj("Waypoint3", hook, -1.6f, 1.2f, 3.7f).transform };
        Kit.Box(Kit.Obj("MachineFloor", hook, -2.35f, 0.8f, 2.95f), 2f, 0.2f, 1.8f).tag = "Machine";
        Kit.Box(Kit.Obj("ClawDropZone", hook, -2.6f, 2.5f, 2.7f), 0.3f, 0.3f, 0.3f, true).tag = "DelieveryZone";
        var generator = Kit.Add<BallGenerator>(Kit.Obj("BallGenerator", hook, -2.35f, 1.2f, 2.9f), "balls", balls, "waypoints", waypoints,
            "spawnBlocker", Kit.Obj("SpawnBlocker", hook, -2.35f, 1.6f, 2.9f));
        var claw = Kit.Add<ToyHookMachine>(hook, "hookBase", hookBase.transform, "timeText", timeText, "deleiveryZoneSpawnPoint", Kit.Obj("ClawChute", hook, -2.6f, 0.5f, 2.2f).transform);
        Kit.Set(Kit.Set(claw, shared), Lights("Hook", hook));
        Kit.Set(claw, "grabber", Kit.Add<Grabber>(grabber, "distanceToCatch", 0.15f, "machine", claw, "rb", grabber.AddComponent<Rigidbody>(), "animator", grabber.AddComponent<Animator>(),
            "ballParenTransform", Kit.Obj("BallParent", grabber, 0, -0.4f, 0).transform, "itemPrametres", parametres, "ballGenerator", generator));
        Kit.Add<HookMachineTouchable>(Touch("HookButton", hook, -1.4f, 0.6f, 2f), "hookMachine", claw);
        Tokens("Hook", hook, token, claw, -2.8f, 2f);

        Kit.Add<MusicToggle>(Kit.Obj("Music"), "musicName", "GameMusic");
        Kit.Add<Managers.LoadingManager>(Kit.Obj("LoadingManager"));

        // The camera last: PlayerController's Awake reads the tokens, the money and the panels.
        GameObject cam = Kit.Obj("Main Camera", null, 0, 1.5f, -4);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        GameObject background = Kit.Obj("PreviewModeBackground", cam, 0, 0, 3);
        background.AddComponent<MeshRenderer>();
        GameObject point = Kit.Obj("ItemPresentationPoint", cam, 0, 0, 2);
        point.AddComponent<ItemPresentationPoint>();
        var player = Kit.Add<PlayerController>(cam, "TouchableMasks", new LayerMask[] { 1 << Touchable, 1 << 10 }, "UI_Controller", ui,
            "PreviewModeBackground", background, "tokens", token, "tokenShop", tokenShop, "itemPresentationPoint", point.transform,
            "tokenViewPosition", Kit.Obj("TokenView", null, 0, 1.5f, -4).transform, "hookViewPosition", Kit.Obj("HookView", null, -2.35f, 2.2f, -0.5f).transform);

        Kit.Button("ShopBackButton", shop, () => player.CheckGameMode());
        Kit.Button("CollectionBackButton", page, () => player.CheckGameMode());
        Kit.Button("ContinueButton", preview, () => { player.DeactivateOpeningMode(); player.CheckGameMode(); });
        PreviewToCollectionButton toCollection = null;
        GameObject viewButton = Kit.Button("ViewInCollectionButton", preview, () => { player.DeactivateOpeningMode(); ui.OpenCollection(); toCollection.OpenAtCollection(); }).gameObject;
        toCollection = Kit.Add<PreviewToCollectionButton>(viewButton, "collection", collection);
        Kit.Set(ui, "previewCollectionButton", toCollection);
    }

    private static GameObject Panel(string name, GameObject parent = null)
    {
        GameObject go = Kit.Obj(name, parent);
        go.SetActive(false);
        return go;
    }

    private static UI_Controller.Panel Show(State state, GameObject go)
    {
        return new UI_Controller.Panel { state = state, gameObjects = new[] { go } };
    }

    private static ItemTypeParametres.Params Params(string name, int cost, float[] chances, float[] holdChances)
    {
        return new ItemTypeParametres.Params { Name = name, sellCost = cost, chances = chances, holdChances = holdChances };
    }

    /// <summary>An object a tap reaches: on the touchables' layer, with a box.</summary>
    private static GameObject Touch(string name, GameObject parent, float x, float y, float z)
    {
        GameObject go = Kit.Obj(name, parent, x, y, z);
        go.layer = Touchable;
        Kit.Box(go, 0.3f, 0.3f, 0.3f);
        return go;
    }

    /// <summary>The common, rare and legend tokens of a machine, side by side from x.</summary>
    private static void Tokens(string prefix, GameObject parent, Token token, Machine machine, float x, float z)
    {
        string[] names = { "CommonToken", "RareToken", "LegendToken" };
        for (int i = 0; i < 3; i++)
        {
            GameObject go = Touch(prefix + names[i], parent, x + 0.45f * i, 0.3f, z);
            Kit.Add<TokenTouchable>(go, "myType", (Token.Type)i, "tokenInfo", token, "machine", machine, "tokenAnimator", go.AddComponent<Animator>());
        }
    }

    private static object[] Lights(string prefix, GameObject parent)
    {
        return new object[] { "redButtonParticle", Kit.Obj(prefix + "RedLight", parent), "greenButtonParticle", Kit.Obj(prefix + "GreenLight", parent),
            "joystickRareParticle", Kit.Obj(prefix + "RareLight", parent), "joystickLegendParticle", Kit.Obj(prefix + "LegendLight", parent) };
    }

    /// <summary>A capsule template (a ball of the claw machine when named Ball): body, box, animator, shell, model spawn point.</summary>
    private static GameObject Capsule(string name, float size)
    {
        GameObject go = Kit.Obj(name);
        go.tag = name;
        Kit.Box(go, size, size, size);
        Kit.Obj("Shell", go).AddComponent<SkinnedMeshRenderer>();
        Kit.Add<Capsule>(go, "modelSpawnPosition", Kit.Obj("ModelSpawn", go).transform, "animator", go.AddComponent<Animator>(),
            "rb", go.AddComponent<Rigidbody>(), "openParticles", new ParticleSystem[0], "previewParticles", new ParticleSystem[0]);
        return Kit.Prefab(go);
    }
}
