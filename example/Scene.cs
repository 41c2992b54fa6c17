/*
 * Creates every root with root(), adds components and wires their public fields, then activates
 * the roots in creation order and takes a zero-length step. Children made with child() stay active
 * themselves and follow their root. The two prefabs come from EngineLoop.NewPrefab and are
 * registered in prefabs for Program's spawn command and for MenuMain. build runs at startup and
 * again on each load command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code from the real classes, joined through their public fields as
/// the scene file would join them. Each root is built inactive and then activated, so that every
/// Awake sees a joined scene; one frame then runs the Starts.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Filled by indexer assignment, so a second build overwrites the entries instead of throwing
    /// on a duplicate key.
    /// </summary>
    public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    /// <summary>
    /// Roots created by the current build, awaiting activation.
    /// </summary>
    static List<GameObject> roots = new List<GameObject>();

    public static void build()
    {
        TextDataSO textData = loadTextData();

        GameObject managers = root("Managers");
        managers.AddComponent<DoNotDestroyOnLoad>();
        child(managers, "GameSettings").AddComponent<GameSettings>();
        PlayFabManager stock = child(managers, "PlayFabManager").AddComponent<PlayFabManager>();
        stock.addCoinsRewardCount = 50;
        stock.intervalInterstitital = 60;
        stock.fbShareLink = "https://games.example/3descape";
        child(managers, "InAppPurchaseManager").AddComponent<InAppPurchaseManager>().textData = textData;
        AdsManager ads = child(managers, "AdsManager").AddComponent<AdsManager>();
        child(managers, "FBManager").AddComponent<FBManager>();
        child(managers, "SocialManager").AddComponent<SocialManager>();

        ads.textData = textData;
        ads.GdprPanelGo = child(managers, "GdprPanel");
        ads.GdprPanelAskGo = child(ads.GdprPanelGo, "GdprPanelAsk");
        ads.GdprPanelYesGo = child(ads.GdprPanelGo, "GdprPanelYes");
        ads.infoPanelGO = child(managers, "InfoPanel");
        ads.infoPanelGO.AddComponent<MenuInfoScript>().gdprBtn = child(ads.infoPanelGO, "GdprBtn");

        GameObject music = root("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<DoNotDestroyOnLoad2>();

        MenuMain menu = root("MenuMain").AddComponent<MenuMain>();
        menu.currLang = 0;
        menu.getLivesMenu = child(menu.gameObject, "GetLivesMenu");
        // New objects start active, so these two menus are switched off explicitly while
        // MenuMain's other children stay on.
        menu.getLivesMenu.SetActive(false);
        menu.getHintsMenu = child(menu.gameObject, "GetHintsMenu");
        menu.getHintsMenu.SetActive(false);
        menu.panelLoading = child(menu.gameObject, "PanelLoading").AddComponent<panelLoadingScript>();
        menu.panelLoading.loadAnimGO = child(menu.panelLoading.gameObject, "LoadAnim");
        menu.panelLoading.loadAnimGO.AddComponent<LoadingAnimScript>();
        menu.panelArrowsAdded = child(menu.gameObject, "PanelArrowsAdded").AddComponent<PanelArrowsAddedScript>();
        menu.panelArrowsAdded.gameObject.AddComponent<Animator>();
        menu.panelArrowsAdded.addCountText = child(menu.panelArrowsAdded.gameObject, "AddCountText").AddComponent<Text>();
        GameObject youDead = child(menu.gameObject, "MenuYouDead");
        MenuYouDeadScript youDeadScript = youDead.AddComponent<MenuYouDeadScript>();
        youDead.AddComponent<Animator>();
        youDeadScript.livesCountText = child(youDead, "LivesCount").AddComponent<Text>();
        youDeadScript.timeToAddLives = child(youDead, "TimeToAddLives").AddComponent<Text>();
        youDeadScript.ImageLivesPlusGO = child(youDead, "ImageLivesPlus");
        youDeadScript.infinityLivesIMageGO = child(youDead, "InfinityLivesImage");
        youDeadScript.btnGetLivesGO = child(youDead, "BtnGetLives");
        GameObject damage = child(menu.gameObject, "PanelDamage");
        damage.AddComponent<PanelDamageScript>();
        damage.AddComponent<Animator>();

        GameObject camera = root("Camera");
        camera.AddComponent<Camera>().orthographicSize = 5;
        camera.AddComponent<CameraResize>();
        GameObject imageTimer = root("ImageTimer");
        imageTimer.AddComponent<Image>();
        imageTimer.AddComponent<ChangeImageByTimer>().imageAr = new[] { new Sprite { name = "blank0" }, new Sprite { name = "blank1" } };
        InventoryS1 inventory = root("Inventory").AddComponent<InventoryS1>();
        inventory.Sound_Manager_S1 = music;
        inventory.MainCamera = camera;
        GameObject enemie = root("Enemie");
        enemie.tag = "hitEnemieTag";
        enemie.AddComponent<ArrowHitEnemie>();
        // Wall has no components; it exists to be named, for example as the second object of a hit
        // command.
        root("Wall");
        root("RealTimeWait").AddComponent<RealTimeWait>();

        // Made through NewPrefab rather than root, so it is not in roots and is never activated
        // here; copies come from Instantiate.
        GameObject msgMenu = EngineLoop.NewPrefab("MsgMenu");
        msgMenu.AddComponent<MsgMenu>().textMsg = child(msgMenu, "TextMsg").AddComponent<Text>();
        msgMenu.AddComponent<Animator>();
        // One object serves both as MenuMain's template and as the spawn key MsgMenu.
        menu.msgMenuPrefab = prefabs["MsgMenu"] = msgMenu;

        GameObject arrow = prefabs["Arrow"] = EngineLoop.NewPrefab("Arrow");
        ArrowScript arrowScript = arrow.AddComponent<ArrowScript>();
        arrowScript.rb = arrow.AddComponent<Rigidbody>();
        arrowScript.audioSource = arrow.AddComponent<AudioSource>();
        arrowScript.wallClip = new AudioClip { name = "wallClip" };
        arrowScript.enemieClip = new AudioClip { name = "enemieClip" };

        foreach (GameObject go in roots)
        {
            go.SetActive(true);
        }
        // Cleared so that the next build, run by the load command, activates only its own roots.
        roots.Clear();
        EngineLoop.Step(0);
    }

    static GameObject root(string name)
    {
        GameObject go = new GameObject(name);
        // Kept inactive until build's final loop, so its components are wired before the object
        // comes alive.
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    static GameObject child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        // Children are not listed in roots; they become active with their parent.
        go.transform.parent = parent.transform;
        return go;
    }

    static TextDataSO loadTextData()
    {
        TextDataSO textData = ScriptableObject.CreateInstance<TextDataSO>();
        textData.name = "TextData";
        // A missing TextData.json throws out of build: this is fatal at startup, where no try
        // surrounds the call, but gives only an error line after a load command.
        string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "TextData.json"));
        // The JSON root needs a textItems array of objects, each holding a textItems string array;
        // IncludeFields is required because TextItem uses public fields.
        textData.textItems = JsonDocument.Parse(json).RootElement.GetProperty("textItems")
            .Deserialize<TextDataSO.TextItem[]>(new JsonSerializerOptions { IncludeFields = true });
        return textData;
    }
}
