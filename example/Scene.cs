// The game's scene, built in code as the Unity editor would have laid it out: managers, screens,
// panels, buttons, the world and the prefabs, with the asset data from data/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's whole object tree in code and wires every manager field to the objects it
/// creates. Load brackets construction between StandIn.NewScene and StandIn.EndSceneLoad. Build
/// creates the manager objects at the root, then the Canvas, World and Prefabs roots, reads the
/// JSON asset data, and calls the Build helpers for screens, panels, world and pooled prefabs. Most
/// UI objects are named after the manager field or handler they fill, for example
/// "ShopManager.tankNameText" or "MenuManager.OnClickMenuPlay"; the player's click command matches
/// these names. Panels collects every panel for Player.Show. The fields pregameBack, pauseButton
/// and overHome are set by the screen builders and read later, so the order of the Build calls
/// matters.
/// </summary>
public sealed class Scene
{
    /// <summary>
    /// Same order as UI.UIScreens; Player.Show pairs the two arrays by index.
    /// </summary>
    public static readonly string[] ScreenNames = { "menu", "pregame", "ingame", "pause", "gameover" };
    /// <summary>
    /// Filled by Panel in creation order; Player.Show prints the name of each active entry.
    /// </summary>
    public readonly List<(string name, GameObject go)> Panels = new List<(string, GameObject)>();
    public UIManager UI;

    /// <summary>
    /// Set in Build before any Screen, Panel or Prefab call. Go puts objects with a null parent at
    /// the scene root, so using these helpers earlier would place objects at the root.
    /// </summary>
    Transform canvas;
    Transform world;
    Transform prefabs;

    public static Scene Load()
    {
        // NewScene is called before any object is created, and EndSceneLoad only after the whole
        // tree is built.
        StandIn.NewScene();
        var scene = new Scene();
        scene.Build();
        StandIn.EndSceneLoad();
        return scene;
    }

    // ---------------------------------------------------------------- data

    public static string DataDir
    {
        get
        {
            // Walks up from the application directory to the first ancestor holding
            // data/objectives.json; each access repeats the search, so every Data call walks
            // again.
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "data", "objectives.json")))
                    return Path.Combine(d.FullName, "data");
            // Reached when no ancestor has the file, including the drive root.
            throw new FileNotFoundException("data/objectives.json not found");
        }
    }

    /// <summary>
    /// IncludeFields lets the serializer fill public fields as well as properties. Missing files
    /// and malformed JSON throw out of Build.
    /// </summary>
    static T Data<T>(string file) =>
        JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(DataDir, file)), new JsonSerializerOptions { IncludeFields = true });

    // ---------------------------------------------------------------- helpers

    static GameObject Go(string name, Transform parent, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        // With worldPositionStays false, the position set next is local to the parent: Go("x", p,
        // true, 0, 4) sits 4 above p.
        if (parent != null)
            go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        // Active state is set last, so an object built inactive stays hidden, and so do its
        // children and any components added afterward.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Every component gets its own new object, named by the caller.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component =>
        Go(name, parent, active).AddComponent<T>();

    static Text Txt(string name, Transform parent) => Add<Text>(name, parent);

    static Image Img(string name, Transform parent) => Add<Image>(name, parent);

    static Sprite Spr(string name) => Sprite.Create(name);

    static Sprite[] Sprs(string name, int count) =>
        Enumerable.Range(0, count).Select(i => Spr(name + "[" + i + "]")).ToArray();

    static T[] Many<T>(string name, Transform parent, int count, bool active = true) where T : Component =>
        Enumerable.Range(0, count).Select(i => Add<T>(name + "[" + i + "]", parent, active)).ToArray();

    static Button Btn(Transform parent, UnityAction call, bool active = true) =>
        Btn(call.Method.DeclaringType.Name + "." + call.Method.Name, parent, call, active);

    static Button Btn(string name, Transform parent, UnityAction call, bool active = true)
    {
        var b = Add<Button>(name, parent, active);
        b.onClick.AddListener(call);
        return b;
    }

    static Text Label(Transform parent, StaticTextKey key)
    {
        // Named after its key, e.g. "StaticText(level)", and given a StaticText component that
        // carries the key.
        var t = Txt("StaticText(" + key + ")", parent);
        t.gameObject.AddComponent<StaticText>().staticTextKey = key;
        return t;
    }

    static void Labels(Transform parent, params StaticTextKey[] keys)
    {
        foreach (var k in keys)
            Label(parent, k);
    }

    static Animator Anim(GameObject go, params string[] layers)
    {
        var a = go.AddComponent<Animator>();
        // With no layers passed, the animator gets the single layer "Base Layer".
        a.layerNames = layers.Length > 0 ? layers : new[] { "Base Layer" };
        return a;
    }

    static BoxCollider Box(GameObject go, float w, float h, bool trigger, float cy = 0)
    {
        var c = go.AddComponent<BoxCollider>();
        // The depth of 1000 covers every z the scene uses (all positions here have z 0), so
        // overlap depends only on x and y.
        c.size = new Vector3(w, h, 1000);
        // cy moves the box up from the object's origin; parachute boxes use 4.
        c.center = new Vector3(0, cy, 0);
        c.isTrigger = trigger;
        return c;
    }

    GameObject Prefab(string name, string tag = null)
    {
        // Every prefab sits under the Prefabs root, which is marked as prefab at the end of Build.
        var go = Go(name, prefabs);
        if (tag != null)
            go.tag = tag;
        return go;
    }

    /// <summary>
    /// Screens made here start inactive; the menu screen is made with Go so it starts active.
    /// </summary>
    GameObject Screen(string name) => Go(name, canvas, false);

    GameObject Panel(string name, Transform parent, bool active = false)
    {
        var go = Go(name, parent, active);
        // Registered so Player.Show can report the panel by this name.
        Panels.Add((name, go));
        return go;
    }

    // ---------------------------------------------------------------- scene

    void Build()
    {
        // Manager objects first: their creation order is the order they wake in.
        var cam = Go("Main Camera", null);
        // The listener sits on the camera and is handed to SettingsManager below.
        var listener = cam.AddComponent<AudioListener>();
        Add<SaveManager>("SaveManager", null);
        var audio = Add<AudioManager>("AudioManager", null);
        var loc = Add<Localization>("Localization", null);
        var tips = Add<Tips>("Tips", null);
        var objectives = Add<Objectives>("Objectives", null);
        UI = Add<UIManager>("UIManager", null);
        var values = Add<SetPlayerValues>("SetPlayerValues", null);
        var background = Add<Background>("Background", null);
        var settings = Add<SettingsManager>("SettingsManager", null);
        var menu = Add<MenuManager>("MenuManager", null);
        var pregame = Add<PreGameManager>("PreGameManager", null);
        var shop = Add<ShopManager>("ShopManager", null);
        var tank = Add<TankManager>("TankManager", null);
        var popup = Add<PopupManager>("PopupManager", null);
        var iap = Add<IapManager>("IapManager", null);
        var purchaser = Add<Purchaser>("Purchaser", null);
        var ads = Add<AdManager>("AdManager", null);
        // Both ad components sit on the AdManager's own object.
        ads.unityAdsScript = ads.gameObject.AddComponent<UnityAds>();
        ads.googleAdScript = ads.gameObject.AddComponent<GoogleAd>();
        var leaderboard = Add<Leaderboard>("Leaderboard", null);
        var tutorial = Add<TutorialManager>("TutorialManager", null);
        var back = Add<BackManager>("BackManager", null);
        var pooler = Add<ObjectsPooler>("ObjectsPooler", null);
        // The round's managers sit on the in-game object that the screens switch on and off.
        var gm = Go("UIManager.inGameObjects[0]", null);
        // All eight round components share one object, which becomes UI.inGameObjects[0] below, so
        // switching that object on or off affects all of them together.
        var game = gm.AddComponent<GameController>();
        var pause = gm.AddComponent<PauseManager>();
        var spawn = gm.AddComponent<EnemySpawn>();
        var inObj = gm.AddComponent<InGameObjectives>();
        var inButtons = gm.AddComponent<InGameButtons>();
        var health = gm.AddComponent<BulletsHealth>();
        var over = gm.AddComponent<GameOver>();
        var inTut = gm.AddComponent<InGameTutorialManager>();

        // Made after all managers; Screen, Panel and Prefab need these roots.
        canvas = Go("Canvas", null).transform;
        world = Go("World", null).transform;
        prefabs = Go("Prefabs", null).transform;

        // ---- data
        objectives.gameObjectives = Data<GameObjectives[]>("objectives.json");
        // One PlayerTanks asset per entry in tanks.json, in file order; the tank buttons in
        // BuildShop use this order as their index.
        shop.playerTanks = Data<PlayerTankStats[]>("tanks.json").Select(t =>
        {
            var p = ScriptableObject.CreateInstance<PlayerTanks>();
            p.playerTankInfo = t;
            return p;
        }).ToArray();
        // Platform and shield lists are each held in a fresh ScriptableObject, as the shop expects
        // an asset.
        shop.platformLevel = ScriptableObject.CreateInstance<PlatformLevel>();
        shop.platformLevel.platformLevs = Data<PlatformLev[]>("platform.json");
        shop.playerShield = ScriptableObject.CreateInstance<PlayerShield>();
        shop.playerShield.shieldPowerUPs = Data<ShieldPowerUP[]>("shield.json");

        // ---- audio
        foreach (var f in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
            f.SetValue(audio, Add<AudioSource>("AudioManager." + f.Name, audio.transform));
        // The listener comes from the camera; the mixer is a new, empty instance.
        settings.audioListener = listener;
        settings.audioMixer = ScriptableObject.CreateInstance<AudioMixer>();

        // ---- top of the screen, shared by menu, pregame and game over
        var topBar = Go("UIManager.menuObjects[0]", canvas);
        // The top bar is the menu object shared by the menu, pregame and game-over screens.
        Labels(topBar.transform, StaticTextKey.level, StaticTextKey.coins);
        values.playerLevelText = Txt("SetPlayerValues.playerLevelText", topBar.transform);
        values.coinsText = Txt("SetPlayerValues.coinsText", topBar.transform);
        // The high score text sits in its own root object, separate from the top bar.
        var topExtras = Go("UIManager.topUIExtras[0]", canvas);
        values.topuiHighScoreText = Txt("SetPlayerValues.topuiHighScoreText", topExtras.transform);
        // Named "IapManager.OnOpen": the coins button opens the coin shop.
        Btn(topBar.transform, iap.OnOpen);
        UI.menuObjects = new[] { topBar };
        UI.topUIExtras = new[] { topExtras };
        // The round object made above is the only in-game object.
        UI.inGameObjects = new[] { gm };

        // ---- background and title
        background.bgImage = Img("Background.bgImage", canvas);
        background.ground = Img("Background.ground", canvas);
        background.elevation1 = Img("Background.elevation1", canvas);
        background.elevation2 = Img("Background.elevation2", canvas);
        background.elevation3 = Img("Background.elevation3", canvas);
        // Five sprites for each background layer, "bg[0]" to "bg[4]" and so on.
        background.bgSprites = Sprs("bg", 5);
        background.groundSprites = Sprs("ground", 5);
        background.elevation1Sprites = Sprs("elevation1", 5);
        background.elevation2Sprites = Sprs("elevation2", 5);
        background.elevation3Sprites = Sprs("elevation3", 5);

        // ---- screens
        var menuScreen = Go("UIManager.UIScreens[0]", canvas);
        // Only the menu screen starts active, so show first reports "screen: menu".
        var pregameScreen = Screen("UIManager.UIScreens[1]");
        var inGameScreen = Screen("UIManager.UIScreens[2]");
        var pauseScreen = Screen("UIManager.UIScreens[3]");
        var overScreen = Screen("UIManager.UIScreens[4]");
        // Index order must stay the same as ScreenNames.
        UI.UIScreens = new[] { menuScreen, pregameScreen, inGameScreen, pauseScreen, overScreen };

        // BuildInGame sets pauseButton, which BuildGameOver reads, so these calls cannot be
        // reordered; pregameBack and overHome are also set here for the back list.
        BuildMenu(menuScreen.transform, menu, settings, shop, purchaser, loc);
        BuildPregame(pregameScreen.transform, pregame, tips, shop, values);
        BuildInGame(inGameScreen.transform, tank, game, pause, spawn, inObj, inButtons, inTut, health, values);
        BuildPause(pauseScreen.transform, pause, game, inObj, over, values);
        BuildGameOver(overScreen.transform, over, game, inObj, values);

        // ---- panels over the screens
        var healthPanel = Panel("BulletsHealth.healthPanel", inGameScreen.transform);
        // The revive panel lies over the in-game screen and is listed in Panels.
        health.healthPanel = healthPanel;
        Labels(healthPanel.transform, StaticTextKey.extraLife, StaticTextKey.watchAd);
        health.healthInfoText = Txt("BulletsHealth.healthInfoText", healthPanel.transform);
        health.timerText = Txt("BulletsHealth.timerText", healthPanel.transform);
        Btn(healthPanel.transform, health.OnClickCoinsRevive);
        Btn(healthPanel.transform, health.OnClickAdHealth);
        // The close and quit buttons are stored as objects in BulletsHealth as well as kept here
        // for the back list.
        var healthBack = Btn(healthPanel.transform, health.OnClickClose);
        var healthQuit = Btn(healthPanel.transform, health.OnClickQuit);
        health.backButton = healthBack.gameObject;
        health.quitButton = healthQuit.gameObject;

        var settingsPanel = Panel("SettingsManager.panel", canvas);
        settings.panel = settingsPanel;
        Labels(settingsPanel.transform, StaticTextKey.options, StaticTextKey.sound, StaticTextKey.tutorial, StaticTextKey.rateUs, StaticTextKey.contactUs);
        settings.soundBtnImg = Img("SettingsManager.soundBtnImg", settingsPanel.transform);
        // Index 0 is the off sprite and index 1 the on sprite.
        settings.soundBtnSprites = new[] { Spr("soundOff"), Spr("soundOn") };
        Btn(settingsPanel.transform, settings.OnClickSound);
        Btn(settingsPanel.transform, settings.OnClickTutorial);
        Btn(settingsPanel.transform, settings.OnClickRateUs);
        Btn(settingsPanel.transform, settings.OnClickContactUs);
        var settingsClose = Btn(settingsPanel.transform, settings.OnClose);

        // Both builders return their close buttons, which go into the back list below.
        var shopClose = BuildShop(shop);
        var iapClose = BuildIap(iap, purchaser, ads);

        var tutorialPanel = Panel("TutorialManager.panel", canvas);
        tutorial.panel = tutorialPanel;
        // The tutorial keeps a reference to the settings panel built above.
        tutorial.optionsPanel = settingsPanel;
        tutorial.panelImage = Img("TutorialManager.panelImage", tutorialPanel.transform);
        tutorial.sprites = Sprs("tutorial", 4);
        // Four text labels, one for each of the four tutorial sprites.
        tutorial.texts = new[] { StaticTextKey.tapToShoot, StaticTextKey.shootParafoxersBeforeTheyLand, StaticTextKey.combo, StaticTextKey.platformHeight }
            .Select(k => Label(tutorialPanel.transform, k).gameObject).ToArray();
        tutorial.pgNumText = Txt("TutorialManager.pgNumText", tutorialPanel.transform);
        // Skip and play both call game.OnClickSkipPlay, so both are named
        // "GameController.OnClickSkipPlay"; click uses the first active interactable one.
        var skip = Btn(tutorialPanel.transform, game.OnClickSkipPlay);
        var play = Btn(tutorialPanel.transform, game.OnClickSkipPlay);
        var tutorialClose = Btn(tutorialPanel.transform, tutorial.OnClosePanel);
        // Order: skip, play, previous, next, close.
        tutorial.buttons = new[] { skip.gameObject, play.gameObject,
            Btn(tutorialPanel.transform, tutorial.OnClickPrev).gameObject, Btn(tutorialPanel.transform, tutorial.OnClickNext).gameObject, tutorialClose.gameObject };

        // Popups lie above everything else.
        var coinsPopup = Panel("PopupManager.coinsPopup", canvas);
        popup.coinsPopup = coinsPopup;
        Labels(coinsPopup.transform, StaticTextKey.youDontHaveEnoughCoins);
        Btn(coinsPopup.transform, popup.OnClickBuyCoins);
        var coinsCancel = Btn(coinsPopup.transform, popup.ClosePopUp);
        var buyPopup = Panel("PopupManager.gameoverBuyBtnPopup", canvas);
        popup.gameoverBuyBtnPopup = buyPopup;
        popup.buyBtnText = Txt("PopupManager.buyBtnText", buyPopup.transform);
        // All three popups close through popup.ClosePopUp, so their buttons share the name
        // "PopupManager.ClosePopUp".
        var buyPopupOk = Btn(buyPopup.transform, popup.ClosePopUp);
        var info = Panel("PopupManager.infoPopup", canvas);
        popup.infoPopup = info;
        popup.infoText = Txt("PopupManager.infoText", info.transform);
        var infoOk = Btn(info.transform, popup.ClosePopUp);
        popup.infoPopupOkBtn = infoOk.gameObject;
        // The coin shop's status popup is the info popup: closing "unable to connect" also closes
        // the coin shop.
        iap.popup = info;
        // The coin shop writes its status to the same Text as the info popup.
        iap.popupOkBtn = infoOk.gameObject;
        iap.popupText = popup.infoText;
        // The tutorial popup is an empty panel.
        popup.tutorialPopup = Panel("PopupManager.tutorialPopup", canvas);

        // The back key presses the first visible one of these.
        back.backButtons = new[] { infoOk, coinsCancel, buyPopupOk, iapClose, settingsClose, tutorialClose, skip, play, shopClose,
            healthBack, pregameBack, overHome, pauseButton };

        // ---- title art and tips
        loc.titleImg = Img("Localization.titleImg", menuScreen.transform);
        // Four title sprites and two leaderboard sprites, named "title[0]" and so on.
        loc.titleSprites = Sprs("title", 4);
        menu.leaderboardImg = Img("MenuManager.leaderboardImg", menuScreen.transform);
        menu.leaderboardSprites = Sprs("leaderboard", 2);
        // Twenty-one slots, all null when built here.
        tips.tipStrings = new string[21];

        // World and pools come after the UI; BuildWorld also sets spawn.hoverSpawnLevel, which the
        // unlock list below reads.
        BuildWorld(tank, game, spawn);
        BuildPools(pooler, tank, game);

        // Items unlocked on reaching a level, and the end of the career at the free-play level.
        int freePlay = objectives.gameObjectives.Length;
        // Indexed by level from 0 to freePlay; with 30 objectives the array has 31 entries and
        // freePlay is 30.
        over.isNewItemPresent = new bool[freePlay + 1];
        // spikesLevel, shieldLevel and planeSpawnLevel are the components' own values, as they are
        // not set here. hoverSpawnLevel is 16 from BuildWorld.
        var unlocks = new List<int> { inButtons.spikesLevel, inButtons.shieldLevel, spawn.planeSpawnLevel, spawn.hoverSpawnLevel, freePlay };
        unlocks.AddRange(shop.playerShield.shieldPowerUPs.Select(s => s.unlocksAt));
        unlocks.AddRange(shop.platformLevel.platformLevs.Select(p => p.unlocksAt));
        foreach (var t in shop.playerTanks)
        {
            unlocks.Add(t.playerTankInfo.unlocksAtLevel);
            unlocks.AddRange(t.playerTankInfo.upgradeUnlocksAt);
        }
        // Levels of 1 or below, or above freePlay, are skipped, so no level indexes outside the
        // array; duplicate levels just set true again.
        foreach (var l in unlocks.Where(l => l > 1 && l <= freePlay))
            over.isNewItemPresent[l] = true;

        // Prefab assets are not part of the scene.
        StandIn.MarkPrefab(prefabs.gameObject);
    }

    /// <summary>
    /// Set by BuildPregame, BuildInGame and BuildGameOver, then read by Build for the back list and
    /// by BuildGameOver.
    /// </summary>
    Button pregameBack, overHome, pauseButton;

    void BuildMenu(Transform screen, MenuManager menu, SettingsManager settings, ShopManager shop, Purchaser purchaser, Localization loc)
    {
        // These names, such as "MenuManager.OnClickMenuPlay", are what the click command takes on
        // the menu.
        Btn(screen, menu.OnClickMenuPlay);
        Btn(screen, menu.OnClickLeaderboard);
        Btn(screen, settings.OnOpen);
        Btn(screen, shop.OnOpen);
        // Shares its handler, and so its name, with the no-ads button in the coin shop.
        menu.noAdsBtn = Btn(screen, purchaser.BuyNonConsumable).gameObject;
    }

    void BuildPregame(Transform screen, PreGameManager pregame, Tips tips, ShopManager shop, SetPlayerValues values)
    {
        // MenuObjectives lives on the pregame screen object itself.
        var mo = screen.gameObject.AddComponent<MenuObjectives>();
        Labels(screen, StaticTextKey.tip);
        tips.tipText = Txt("Tips.tipText", screen);
        mo.pregameTitleText = Txt("MenuObjectives.pregameTitleText", screen);
        mo.objectiveText = Txt("MenuObjectives.objectiveText", screen);
        // Eight objective rows, each a holder object with a text child.
        mo.objectivesGo = new GameObject[8];
        mo.objectivesText = new Text[8];
        for (int i = 0; i < 8; i++)
        {
            mo.objectivesGo[i] = Go("MenuObjectives.objectivesGo[" + i + "]", screen);
            mo.objectivesText[i] = Txt("MenuObjectives.objectivesText[" + i + "]", mo.objectivesGo[i].transform);
        }
        Labels(screen, StaticTextKey.highscore);
        values.PregameCareerHighscoreText = Txt("SetPlayerValues.PregameCareerHighscoreText", screen);
        var topups = Go("Topups", screen).transform;
        Labels(topups, StaticTextKey.spikes);
        shop.pregameSpikesCountText = Txt("ShopManager.pregameSpikesCountText", topups);
        shop.pregameSpikesCountCostText = Txt("ShopManager.pregameSpikesCountCostText", topups);
        // Shares its handler and name with the shop's spikes button, so clicking picks whichever
        // of the two is active first in scene order.
        shop.pregameSpikesCountBuyButton = Btn(topups, shop.OnClickSpikesCount);
        Labels(topups, StaticTextKey.shield);
        shop.pregameShieldCountText = Txt("ShopManager.pregameShieldCountText", topups);
        shop.pregameShieldCountCostText = Txt("ShopManager.pregameShieldCountCostText", topups);
        shop.pregameShieldCountBuyButton = Btn(topups, shop.OnClickShieldCount);
        shop.topupCostText = Txt("ShopManager.topupCostText", topups);
        // Top-ups cost 50, the same as spikesCost and shieldCountCost in BuildShop.
        shop.topupCost = 50;
        pregameBack = Btn(screen, pregame.OnClickBack);
        Btn(screen, pregame.OnClickPreGamePlay);
    }

    void BuildInGame(Transform screen, TankManager tank, GameController game, PauseManager pause, EnemySpawn spawn,
        InGameObjectives inObj, InGameButtons inButtons, InGameTutorialManager inTut, BulletsHealth health, SetPlayerValues values)
    {
        // The touch field is the first object on the in-game screen.
        tank.touchField = Add<TouchField>("TouchField", screen);
        tank.hitEffect = Img("TankManager.hitEffect", screen);
        // Index 0 is fully transparent red and index 1 half red; show reports a flash while alpha
        // is above 0.01.
        tank.hitColors = new[] { new Color(1, 0, 0, 0), new Color(1, 0, 0, 0.5f) };
        values.ingamePlayerLevelText = Txt("SetPlayerValues.ingamePlayerLevelText", screen);
        game.timerText = Txt("GameController.timerText", screen);
        Labels(screen, StaticTextKey.score);
        game.ingameScoreText = Txt("GameController.ingameScoreText", screen);
        game.scorePlusText = Txt("GameController.scorePlusText", screen);
        game.comboText = Txt("GameController.comboText", screen);
        game.comboStaticText = Label(screen, StaticTextKey.combo);
        // Label named it "StaticText(combo)"; the rename lets show print it as the GameController
        // field.
        game.comboStaticText.gameObject.name = "GameController.comboStaticText";
        spawn.waveText = Txt("EnemySpawn.waveText", screen);
        // The wave text's animator has the single default layer.
        spawn.waveAnim = Anim(spawn.waveText.gameObject);

        // Both panels are empty holders; the stats sit in a separate "Stats" group.
        inButtons.lowerPanel = Go("InGameButtons.lowerPanel", screen);
        inButtons.upperPanel = Go("InGameButtons.upperPanel", screen);
        var lower = Go("Stats", screen).transform;
        tank.bulletsRemainingText = Txt("TankManager.bulletsRemainingText", lower);
        tank.bulletsFillImage = Img("TankManager.bulletsFillImage", lower);
        tank.healthText = Txt("TankManager.healthText", lower);
        tank.healthFillImage = Img("TankManager.healthFillImage", lower);
        tank.shieldCountText = Txt("TankManager.shieldCountText", lower);
        tank.shieldCountFillImage = Img("TankManager.shieldCountFillImage", lower);
        tank.spikesCountText = Txt("TankManager.spikesCountText", lower);
        tank.spikesCountFillImage = Img("TankManager.spikesCountFillImage", lower);
        inButtons.bulletsButton = Btn(screen, tank.OnRefillBullets).gameObject;
        // The health button opens the revive panel by choice.
        var healthBtn = Btn(screen, health.OnClickHealth);
        // The button object itself is handed to InGameButtons.
        inButtons.healthButton = healthBtn.gameObject;
        var shieldBtn = Btn(screen, tank.OnShield);
        inButtons.shieldButton = shieldBtn.gameObject;
        var spikesBtn = Btn(screen, tank.OnSpikes);
        inButtons.spikesButton = spikesBtn.gameObject;
        // The first image sits on the button object itself and the second on a child.
        tank.shieldBtnImgs = new[] { shieldBtn.gameObject.AddComponent<Image>(), Img("TankManager.shieldBtnImgs[1]", shieldBtn.transform) };
        tank.spikeBtnImgs = new[] { spikesBtn.gameObject.AddComponent<Image>(), Img("TankManager.spikeBtnImgs[1]", spikesBtn.transform) };
        // The pulsators go on the button objects themselves.
        inTut.healthPulsator = healthBtn.gameObject.AddComponent<PulsateGameObj>();
        inTut.shieldPulsator = shieldBtn.gameObject.AddComponent<PulsateGameObj>();
        inTut.spikesPulsator = spikesBtn.gameObject.AddComponent<PulsateGameObj>();
        inTut.healthTutorialGo = Label(screen, StaticTextKey.healthInGameTutorial).gameObject;
        inTut.shieldTutorialGo = Label(screen, StaticTextKey.shieldInGameTutorial).gameObject;
        inTut.spikesTutorialGo = Label(screen, StaticTextKey.spikesInGameTutorial).gameObject;
        // Kept for the back list and handed to GameOver in BuildGameOver.
        pauseButton = Btn(screen, pause.OnClickPause);

        inObj.ingameObjectivesGo = new GameObject[8];
        inObj.ingameObjectivesText = new Text[8];
        // Each row gets an animator with the default layer and a text child.
        for (int i = 0; i < 8; i++)
        {
            inObj.ingameObjectivesGo[i] = Go("InGameObjectives.ingameObjectivesGo[" + i + "]", screen);
            Anim(inObj.ingameObjectivesGo[i]);
            inObj.ingameObjectivesText[i] = Txt("InGameObjectives.ingameObjectivesText[" + i + "]", inObj.ingameObjectivesGo[i].transform);
        }
        // Index 0 is the lost or pending sprite and index 1 the ok or done sprite.
        inObj.ObjectiveStatusSprite = new[] { Spr("titleLost"), Spr("titleOk") };
        inObj.ObjectivesStatusSprite = new[] { Spr("pending"), Spr("done") };
    }

    static void Rows(Transform parent, string prefix, int count, out GameObject[] gos, out Image[] images, out Text[] texts)
    {
        // The out arguments in the callers are InGameObjectives fields, so the arrays go into
        // those fields directly. Row names look like "InGameObjectives.pauseObjectivesGo[3]".
        gos = new GameObject[count];
        images = new Image[count];
        texts = new Text[count];
        for (int i = 0; i < count; i++)
        {
            gos[i] = Go("InGameObjectives." + prefix + "ObjectivesGo[" + i + "]", parent);
            images[i] = Img("InGameObjectives." + prefix + "ObjectivesImages[" + i + "]", gos[i].transform);
            texts[i] = Txt("InGameObjectives." + prefix + "ObjectivesText[" + i + "]", gos[i].transform);
        }
    }

    void BuildPause(Transform screen, PauseManager pause, GameController game, InGameObjectives inObj, GameOver over, SetPlayerValues values)
    {
        inObj.pausePanelTitleText = Txt("InGameObjectives.pausePanelTitleText", screen);
        inObj.pausePanelTitleImage = Img("InGameObjectives.pausePanelTitleImage", screen);
        inObj.pauseObjectiveText = Txt("InGameObjectives.pauseObjectiveText", screen);
        // Eight rows, the same count as the pregame and in-game lists.
        Rows(screen, "pause", 8, out inObj.pauseObjectivesGo, out inObj.pauseObjectivesImages, out inObj.pauseObjectivesText);
        Labels(screen, StaticTextKey.score);
        game.pauseScoreText = Txt("GameController.pauseScoreText", screen);
        Labels(screen, StaticTextKey.highscore);
        values.PauseCareerHighscoreText = Txt("SetPlayerValues.PauseCareerHighscoreText", screen);
        // This button and the in-game pause button share the name "PauseManager.OnClickPause";
        // only one of the two screens is shown at a time.
        Btn(screen, pause.OnClickPause);
        Btn(screen, pause.OnClickPauseRestart);
        // The name "GameOver.OnClickHome" is shared with the game-over home button.
        Btn(screen, over.OnClickHome);
    }

    void BuildGameOver(Transform screen, GameOver over, GameController game, InGameObjectives inObj, SetPlayerValues values)
    {
        over.titleText = Txt("GameOver.titleText", screen);
        over.mainTitleText = Txt("GameOver.mainTitleText", screen);
        inObj.gameOverPanelTitleText = Txt("InGameObjectives.gameOverPanelTitleText", screen);
        inObj.gameOverPanelTitleImage = Img("InGameObjectives.gameOverPanelTitleImage", screen);
        // The game-over objective text and rows sit inside objPanel, so hiding that panel hides
        // them all.
        var objPanel = Go("GameOver.objPanel", screen);
        over.objPanel = objPanel;
        inObj.gameOverObjectiveText = Txt("InGameObjectives.gameOverObjectiveText", objPanel.transform);
        Rows(objPanel.transform, "gameOver", 8, out inObj.gameOverObjectivesGo, out inObj.gameOverObjectivesImages, out inObj.gameOverObjectivesText);

        // The new-items panel starts inactive, unlike most objects built under a screen.
        var items = Go("GameOver.newItemsPanel", screen, false);
        over.newItemsPanel = items;
        over.newItemsContainerGo = Go("GameOver.newItemsContainerGo", items.transform);
        var c = over.newItemsContainerGo.transform;
        over.newItemsImage = Img("GameOver.newItemsImage", c);
        // Six item sprites and five tank sprites; five is also the number of tank prefabs.
        over.newItemsSprite = Sprs("newItem", 6);
        over.newItemTankSprite = Sprs("newTank", 5);
        over.newItemsTitleText = Txt("GameOver.newItemsTitleText", c);
        over.newItemsInfoText = Txt("GameOver.newItemsInfoText", c);
        over.newItemsLevText = Txt("GameOver.newItemsLevText", c);
        over.newItemsLevText2 = Txt("GameOver.newItemsLevText2", c);
        over.upgradeLevImgs = Many<Image>("GameOver.upgradeLevImgs", c, 5);
        over.upgradeLevImgs2 = Many<Image>("GameOver.upgradeLevImgs2", c, 5);
        // Index 0 clear, 1 gray, 2 white, the same colors as the shop's upgrade images.
        over.upgradeColors = new[] { Color.clear, Color.gray, Color.white };
        over.gameCompletedInfoText = Txt("GameOver.gameCompletedInfoText", items.transform);
        var buy = Btn(items.transform, over.OnClickBuyButton);
        over.buyButton = buy.gameObject;
        over.costText = Txt("GameOver.costText", buy.transform);
        over.buyText = Txt("GameOver.buyText", buy.transform);
        over.shopBell = Go("GameOver.shopBell", screen);

        Labels(screen, StaticTextKey.score);
        game.gameOverScoreText = Txt("GameController.gameOverScoreText", screen);
        Labels(screen, StaticTextKey.highscore);
        values.GameOverCareerHighscoreText = Txt("SetPlayerValues.GameOverCareerHighscoreText", screen);
        Labels(screen, StaticTextKey.bonusCoins);
        over.bonusCoinsText = Txt("GameOver.bonusCoinsText", screen);
        overHome = Btn(screen, over.OnClickHome);
        inObj.playBtn = Btn(screen, over.OnClickPlay).gameObject;
        Btn(screen, over.OnClickShop);
        inObj.restartBtn = Btn(screen, over.OnClickRestart).gameObject;
        // GameOver gets the in-game pause button set earlier by BuildInGame.
        over.pauseButton = pauseButton.gameObject;
    }

    Button BuildShop(ShopManager shop)
    {
        var panel = Panel("ShopManager.panel", canvas);
        shop.panel = panel;
        var p = panel.transform;
        shop.snapScrollTank = Add<SnapScroll>("ShopManager.snapScrollTank", p);
        // One button per tank, named "ShopManager.SetTankValues(0)" and so on.
        for (int i = 0; i < shop.playerTanks.Length; i++)
        {
            // Copying i gives each lambda its own index; capturing the loop variable would give
            // every button the final value, playerTanks.Length.
            int n = i;
            Btn("ShopManager.SetTankValues(" + n + ")", shop.snapScrollTank.transform, () => shop.SetTankValues(n));
        }
        Labels(p, StaticTextKey.firerate, StaticTextKey.milliSec, StaticTextKey.health);
        shop.tankNameText = Txt("ShopManager.tankNameText", p);
        shop.firerateText = Txt("ShopManager.firerateText", p);
        shop.healthText = Txt("ShopManager.healthText", p);
        shop.firerateBarImg = Img("ShopManager.firerateBarImg", p);
        shop.healthBarImg = Img("ShopManager.healthBarImg", p);
        shop.healthPercentText = Txt("ShopManager.healthPercentText", p);
        shop.fireratePercentText = Txt("ShopManager.fireratePercentText", p);
        var all = shop.playerTanks.Select(t => t.playerTankInfo).ToArray();
        // The maximum health and minimum fire rate are taken over every value of every tank; with
        // no tanks, Max and Min throw.
        shop.maxHealth = all.SelectMany(t => t.health).Max();
        shop.minFirerate = all.SelectMany(t => t.firerate).Min();
        shop.tankUnlockButton = Btn(p, shop.OnClickTankUnlock);
        shop.tankUnlocksAtText = Txt("ShopManager.tankUnlocksAtText", p);
        shop.tankUnlockCostText = Txt("ShopManager.tankUnlockCostText", shop.tankUnlockButton.transform);
        shop.tankUpgradeButton = Btn(p, shop.OnClickTankUpgrade);
        shop.tankUpgradeUnlocksAtText = Txt("ShopManager.tankUpgradeUnlocksAtText", p);
        shop.tankUpgradeCostText = Txt("ShopManager.tankUpgradeCostText", shop.tankUpgradeButton.transform);
        shop.tankUpgradeImgs = Many<Image>("ShopManager.tankUpgradeImgs", p, 5);
        // Index 0 clear, 1 gray, 2 white.
        shop.imgUpgradeColors = new[] { Color.clear, Color.gray, Color.white };

        Labels(p, StaticTextKey.platformHeight);
        shop.platformLevelText = Txt("ShopManager.platformLevelText", p);
        shop.platformBuyButton = Btn(p, shop.OnClickUpgradePlatform);
        shop.platformCoinsText = Txt("ShopManager.platformCoinsText", shop.platformBuyButton.transform);
        shop.platformUnlocksAtText = Txt("ShopManager.platformUnlocksAtText", p);

        Labels(p, StaticTextKey.spikes);
        // Spikes and shield counts cost 50, the same as the pregame top-ups.
        shop.spikesCost = 50;
        shop.spikesCountText = Txt("ShopManager.spikesCountText", p);
        shop.spikesBuyButton = Btn(p, shop.OnClickSpikesCount);
        shop.spikesCostText = Txt("ShopManager.spikesCostText", shop.spikesBuyButton.transform);
        shop.spikesUnlocksAtText = Txt("ShopManager.spikesUnlocksAtText", p);

        Labels(p, StaticTextKey.shield);
        shop.shieldCountCost = 50;
        shop.shieldCountText = Txt("ShopManager.shieldCountText", p);
        shop.shieldCountBuyButton = Btn(p, shop.OnClickShieldCount);
        shop.shieldCountCostText = Txt("ShopManager.shieldCountCostText", shop.shieldCountBuyButton.transform);
        shop.shieldCountUnlocksAtText = Txt("ShopManager.shieldCountUnlocksAtText", p);
        shop.shieldTimeText = Txt("ShopManager.shieldTimeText", p);
        shop.shieldTimeBuyButton = Btn(p, shop.OnClickShieldTime);
        shop.shieldTimeCostText = Txt("ShopManager.shieldTimeCostText", shop.shieldTimeBuyButton.transform);
        shop.shieldTimeUnlocksAtText = Txt("ShopManager.shieldTimeUnlocksAtText", p);
        // The shop's own time and cost lists hold the same values as the shield power-up asset.
        shop.shieldTime = shop.playerShield.shieldPowerUPs.Select(s => s.time).ToArray();
        // Element i of both lists comes from shield power-up i.
        shop.shieldTimeCost = shop.playerShield.shieldPowerUPs.Select(s => s.cost).ToArray();
        // One upgrade image per shield level.
        shop.shieldUpgradeImgs = Many<Image>("ShopManager.shieldUpgradeImgs", p, shop.shieldTime.Length);
        // The close button is made last and returned for the back list.
        return Btn(p, shop.OnClose);
    }

    Button BuildIap(IapManager iap, Purchaser purchaser, AdManager ads)
    {
        var panel = Panel("IapManager.panel", canvas);
        iap.panel = panel;
        var p = panel.transform;
        Labels(p, StaticTextKey.inappPurchase);
        iap.pack1CoinsText = Txt("IapManager.pack1CoinsText", p);
        iap.pack1PriceText = Txt("IapManager.pack1PriceText", p);
        // Each of the four packs has a coins text, a price text and a buy button named after its
        // Purchaser method.
        Btn(p, purchaser.BuyConsumablePack1);
        iap.pack2CoinsText = Txt("IapManager.pack2CoinsText", p);
        iap.pack2PriceText = Txt("IapManager.pack2PriceText", p);
        Btn(p, purchaser.BuyConsumablePack2);
        iap.pack3CoinsText = Txt("IapManager.pack3CoinsText", p);
        iap.pack3PriceText = Txt("IapManager.pack3PriceText", p);
        Btn(p, purchaser.BuyConsumablePack3);
        iap.pack4CoinsText = Txt("IapManager.pack4CoinsText", p);
        iap.pack4PriceText = Txt("IapManager.pack4PriceText", p);
        Btn(p, purchaser.BuyConsumablePack4);
        Labels(p, StaticTextKey.noads, StaticTextKey.removeAllAds);
        iap.noadsPriceText = Txt("IapManager.noadsPriceText", p);
        Btn(p, purchaser.BuyNonConsumable);
        // The restore button and its two labels share the restoreGo group.
        var restore = Go("IapManager.restoreGo", p);
        iap.restoreGo = restore;
        Labels(restore.transform, StaticTextKey.restorePurchases, StaticTextKey.onlyNoAdsWillBeRestored);
        Btn(restore.transform, purchaser.RestorePurchases);
        Labels(p, StaticTextKey.watchAdForFreeCoins);
        Btn(p, ads.CoinsAd);
        iap.homeButton = Btn(p, iap.OnClose).gameObject;
        // homeButton is stored as a GameObject, so its Button is read back for the back list.
        return iap.homeButton.GetComponent<Button>();
    }

    // ---------------------------------------------------------------- world

    void BuildWorld(TankManager tank, GameController game, EnemySpawn spawn)
    {
        // Centred at y -5 and 10 tall, the ground box spans y -10 to 0 and x -200 to 200.
        var ground = Go("Ground", world, true, 0, -5);
        Box(ground, 400, 10, true);
        ground.AddComponent<CheckGround>();

        // The region spans x -5 to 5 and y 50 to 70, straddling the spawn height of 60.
        var region = Go("ParaSpawnRegion", world, true, 0, 60);
        Box(region, 10, 20, true);
        region.AddComponent<ParaSpawnRegionTrigger>();

        // Helicopters and planes cross from either side at the height of the spawn region.
        spawn.sp = new[] { Go("EnemySpawn.sp[0]", world, true, -60, 60), Go("EnemySpawn.sp[1]", world, true, 60, 60) };
        // The right-hand point is turned 180 degrees around y, so it faces left.
        spawn.sp[1].transform.rotation = Quaternion.Euler(0, 180, 0);
        // Gap ranges: 2 to 4 between spawns, 5 to 15 for planes, 20 to 40 for hovercraft.
        spawn.minSpawnTime = 2;
        spawn.maxSpawnTime = 4;
        spawn.minPlaneSpawnTimeDelay = 5;
        spawn.maxPlaneSpawnDelay = 15;
        spawn.minHoverSpawnTimeDelay = 20;
        spawn.maxHoverSpawnDelay = 40;
        // Read later in Build, so level 16 gets a new-item marker.
        spawn.hoverSpawnLevel = 16;

        // Shields are children of the TankManager's own object, so moving it under World brings
        // them along.
        tank.transform.SetParent(world, false);
        // Spawn point i sits at y 5 + 5i (5, 10, 15), which is 5 above ground elevation i (0, 5,
        // 10); the elevations start inactive.
        tank.tankSpawnPoints = Enumerable.Range(0, 3).Select(i => Go("TankManager.tankSpawnPoints[" + i + "]", world, true, 0, 5 + 5 * i).transform).ToArray();
        tank.groundElevations = Enumerable.Range(0, 3).Select(i => Go("TankManager.groundElevations[" + i + "]", world, false, 0, 5 * i)).ToArray();
        tank.shields = new GameObject[3];
        tank.anims = new Animator[3];
        for (int i = 0; i < 3; i++)
        {
            // The shield's box is bigger than the tank's, so enemy fire meets it first.
            var s = Go("TankManager.shields[" + i + "]", tank.transform, false, 0, 5 + 5 * i);
            // A 16 by 14 trigger, at the height of spawn point i.
            Box(s, 16, 14, true);
            s.AddComponent<TankShield>();
            tank.shields[i] = s;
            tank.anims[i] = Anim(s);
        }
        tank.spikes = Enumerable.Range(0, 4).Select(i =>
        {
            // Spike i sits at (-12 + i, 2 + 3i), the same place as stand point i, for the first
            // four stand points.
            var s = Go("TankManager.spikes[" + i + "]", world, false, -12 + i, 2 + 3 * i);
            Anim(s);
            return s;
        }).ToArray();
        // Shield and spike counts are each capped at 5.
        tank.maxShieldCount = 5;
        tank.maxSpikeCount = 5;
        // A crate's health gift is what the crate shows.
        tank.health = 10;

        // The player marker sits at (0, 8) and the stand point at (-12, 2), the same as
        // standPoints[0].
        game.player = Go("GameController.player", world, true, 0, 8);
        game.standPoint = Go("GameController.standPoint", world, true, -12, 2);
        game.standingEnemiesParent = Go("GameController.standingEnemiesParent", world).transform;
        // Five stand points climb from (-12, 2) to (-8, 14).
        game.standPoints = Enumerable.Range(0, 5).Select(i => Go("GameController.standPoints[" + i + "]", world, true, -12 + i, 2 + 3 * i).transform).ToArray();
    }

    GameObject Ragdoll(string name)
    {
        // Every ragdoll uses the EnemyRagdoll tag, a 2 by 2 trigger and a starting velocity of 20
        // straight down.
        var r = Prefab(name, "EnemyRagdoll");
        Box(r, 2, 2, true);
        r.AddComponent<Rigidbody>().velocity = new Vector3(0, -20, 0);
        r.AddComponent<DestroyNotInGame2>();
        return r;
    }

    void BuildPools(ObjectsPooler pooler, TankManager tank, GameController game)
    {
        // Each pool's tag is its prefab's name, for example "Bullet", which is not always the
        // prefab's object tag.
        pooler.pools = new List<ObjectsPooler.Pool>();
        void Pool(GameObject prefab, int size) =>
            pooler.pools.Add(new ObjectsPooler.Pool { tag = prefab.name, prefab = prefab, size = size });

        // Player bullets fly straight up, through what falls from the spawn region.
        var bullet = Prefab("Bullet", "Bullet");
        // An 8 by 3 trigger; speed 60 and onTime 2.
        Box(bullet, 8, 3, true);
        var b = bullet.AddComponent<Bullet>();
        b.rb = bullet.AddComponent<Rigidbody>();
        b.speed = 60;
        b.onTime = 2;
        bullet.AddComponent<DestroyNotInGame>();
        Pool(bullet, 20);

        // Each kind is tagged with its own name: plane bullets get speed 20 and damage 50, trooper
        // bullets speed 30 and damage 10.
        foreach (var (name, speed, damage) in new[] { ("EnemyPlaneBullet", 20f, 50f), ("ParaEnemyBullet", 30f, 10f) })
        {
            var eb = Prefab(name, name);
            Box(eb, 2, 2, true);
            var e = eb.AddComponent<EnemyBullet>();
            e.speed = speed;
            e.damage = damage;
            eb.AddComponent<DestroyNotInGame>();
            Pool(eb, 10);
        }

        // Eight untagged effect prefabs with no components, eight of each in the pool.
        foreach (var fx in new[] { "CartoonCloudSpread", "CartoonCloudSquare", "CartoonSpark", "CartoonSparkRed", "CartoonSparkBomb", "CartoonCrate", "ExplosionOuch", "Shield" })
            Pool(Prefab(fx), 8);

        // Helicopter: crosses, and drops troopers and crates once in the spawn region.
        var heli = Prefab("EnemyHeli", "EnemyHeli");
        // Enemy craft use solid boxes, not triggers; helicopters move at 10 with onTime 12.
        Box(heli, 6, 4, false);
        var mover = heli.AddComponent<EnemyMover>();
        mover.speed = 10;
        mover.onTime = 12;
        // Helicopters drop as they enter the spawn region, right over the tank's line of fire.
        heli.AddComponent<ParaSpawner>().maxSpawnTime = 0.1f;
        // Both spawners get a maxSpawnTime of 0.1.
        heli.AddComponent<CrateSpawner>().maxSpawnTime = 0.1f;
        heli.AddComponent<DestroyNotInGame>();
        Pool(heli, 8);

        // Planes move at 20 with onTime 7, fire from 2 below their centre at damage 50, the same
        // as EnemyPlaneBullet, and pool only 2.
        var plane = Prefab("EnemyPlane", "EnemyPlane");
        Box(plane, 8, 3, false);
        var pm = plane.AddComponent<EnemyMover>();
        pm.speed = 20;
        pm.onTime = 7;
        var ps = plane.AddComponent<EnemyShoot>();
        ps.enemyShooterType = EnemyShooterType.plainEnemy;
        ps.turretEnd = Go("turretEnd", plane.transform, true, 0, -2);
        ps.damage = 50;
        plane.AddComponent<DestroyNotInGame>();
        Pool(plane, 2);

        // The pool tag is "EnemyHoverCraft" while the object tag is "EnemyHover"; one pooled copy.
        var hover = Prefab("EnemyHoverCraft", "EnemyHover");
        Box(hover, 20, 6, false);
        var h = hover.AddComponent<EnemyHover>();
        h.healthBar = Img("EnemyHover.healthBar", hover.transform);
        // Drop points 4 below and 4 to either side of centre.
        h.spawnPoints = new[] { Go("spawnPoint[0]", hover.transform, true, -4, -4).transform, Go("spawnPoint[1]", hover.transform, true, 4, -4).transform };
        h.explosion = Add<ParticleSystem>("explosion", hover.transform);
        h.animator = Anim(hover);
        hover.AddComponent<ParaSpawner>();
        hover.AddComponent<DestroyNotInGame>();
        Pool(hover, 1);

        // The six trooper types, each with its landed runner and its standing copy on the hill.
        var types = new[] { ("ParaEnemy", ParaEnemyType.normal), ("ParaEnemyShield", ParaEnemyType.shield), ("ParaEnemyShooter", ParaEnemyType.shooter),
            ("ParaEnemyLowAltitude", ParaEnemyType.lowAltitude), ("ParaEnemyMachineGun", ParaEnemyType.machinegun), ("ParaEnemyNinjaLowAltitude", ParaEnemyType.ninjaLowAltitude) };
        // Standing and landed troopers share these four animator layers.
        var layers = new[] { "Base Layer", "OnLand", "NearHill", "RocketLaunch" };
        // One ragdoll prefab is shared by all six types.
        var ragdoll = Ragdoll("EnemyRagdoll");
        // Filled in the order of types.
        game.standingEnemyPrefabs = new GameObject[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            var (name, type) = types[i];
            // Standing prefabs, such as "StandingParaEnemy", are untagged and not pooled.
            var standing = Prefab("Standing" + name);
            var nh = standing.AddComponent<EnemyNearHill>();
            nh.animator = Anim(standing, layers);
            nh.ragdoll = ragdoll;
            standing.AddComponent<DestroyNotInGame2>();
            game.standingEnemyPrefabs[i] = standing;

            var landed = Prefab("Landed" + name, "ParaEnemyLanded");
            // Landed troopers use a 2D 3 by 4 box, unlike the 3D boxes of the falling ones.
            landed.AddComponent<BoxCollider2D>().size = new Vector2(3, 4);
            var ge = landed.AddComponent<GroundedEnemy>();
            ge.ragdoll = ragdoll;
            ge.animator = Anim(landed, layers);
            ge.speed = 5;
            // One-based in the order of types: ParaEnemy is 1 and ParaEnemyNinjaLowAltitude is 6.
            ge.enemyType = i + 1;
            landed.AddComponent<DestroyNotInGame2>();

            // The root's box is the parachute, wider than the body: a child box tagged ParaEnemy.
            var para = Prefab(name, "Parashute");
            var pe = para.AddComponent<ParaEnemy>();
            // The parachute box is 12 by 3 and centred 4 up; the body box is 6 by 4 at the origin.
            pe.col = Box(para, 12, 3, false, 4);
            var body = Go("body", para.transform);
            body.tag = "ParaEnemy";
            Box(body, 6, 4, false);
            pe.animator = Anim(body);
            pe.parashute = Go("parashute", para.transform, false, 0, 4);
            pe.ragdoll = ragdoll;
            pe.ragdollSpawnPt = Go("ragdollSpawnPt", para.transform);
            pe.paraCenter = Go("paraCenter", para.transform, true, 0, 4);
            pe.landedEnemy = landed;
            pe.paraEnemyType = type;
            // Shield troopers take 2 hits to kill and all others 1; only they get an EnemyShield.
            pe.maxHealth = type == ParaEnemyType.shield ? 2 : 1;
            if (type == ParaEnemyType.shield)
                para.AddComponent<EnemyShield>().shield = Go("shield", para.transform);
            if (type == ParaEnemyType.shooter || type == ParaEnemyType.machinegun)
            {
                var es = para.AddComponent<EnemyShoot>();
                es.enemyShooterType = EnemyShooterType.paraEnemy;
                es.paraEnemy = pe;
                es.weapon = Go("weapon", body.transform);
                es.turretEnd = Go("turretEnd", es.weapon.transform);
                es.shotEffect = Go("shotEffect", es.weapon.transform, false);
                // Shooters fire at 1.5 with 2 bullets; machine gunners at 0.4 with 4.
                es.fireRate = type == ParaEnemyType.shooter ? 1.5f : 0.4f;
                es.maxBullets = type == ParaEnemyType.shooter ? 2 : 4;
            }
            para.AddComponent<DestroyNotInGame>();
            // Eight of each type, one pool per type.
            Pool(para, 8);
        }

        // Crate: the root's box is its parachute, the child box the crate.
        var crate = Prefab("Crate", "CrateParashute");
        var cp = crate.AddComponent<CratePara>();
        var crateBody = Go("crate", crate.transform);
        crateBody.tag = "Crate";
        // col[0] is the parachute box and col[1] the crate box, with the same layout as a trooper.
        cp.col = new Collider[] { Box(crate, 12, 3, false, 4), Box(crateBody, 6, 3, false) };
        cp.parachute = Go("parachute", crate.transform, false, 0, 4);
        cp.paraCenter = Go("paraCenter", crate.transform, true, 0, 4);
        cp.crateImage = crateBody.AddComponent<SpriteRenderer>();
        cp.giftGo = Go("gift", crate.transform, false);
        cp.giftImage = cp.giftGo.AddComponent<SpriteRenderer>();
        cp.giftSprites = Sprs("gift", 4);
        cp.TextGo = Go("giftTextGo", crate.transform, false);
        cp.giftText = Txt("CratePara.giftText", cp.TextGo.transform);
        crate.AddComponent<DestroyNotInGame>();
        // Three crates in the pool.
        Pool(crate, 3);

        // Five tanks: the tank with its health and gun, beside the wreck and explosion it leaves;
        // the wreck's debris sweeps the ground around it.
        tank.tankPrefab = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Named "Tank0" to "Tank4"; index i fills tankPrefab[i].
            var t = Prefab("Tank" + i);
            var body = Go("tank", t.transform);
            // The tank body carries the Player tag and an 8 by 6 trigger.
            body.tag = "Player";
            Box(body, 8, 6, true);
            var sh = body.AddComponent<Shoot>();
            sh.turretEnd = Go("turretEnd", body.transform, true, 0, 3);
            sh.shotEffect = Go("shotEffect", body.transform, false);
            sh.anim = Anim(Go("turret", body.transform));
            var th = body.AddComponent<TankHealth>();
            // TankHealth is given only the Shoot component.
            th.components = new Behaviour[] { sh };
            var te = body.AddComponent<TankExplosion>();
            te.tankExploded = Go("tankExploded", t.transform, false);
            te.effector2D = te.tankExploded.AddComponent<PointEffector2D>();
            var debris = Go("debris", te.tankExploded.transform, true, 0, -3);
            // A 60 by 8 2D box, 3 below the wreck's centre.
            debris.AddComponent<BoxCollider2D>().size = new Vector2(60, 8);
            debris.AddComponent<TankExplodedParts>();
            te.explosion = Go("explosion", t.transform, false);
            te.bunny = Go("bunny", body.transform);
            // Each tank makes its own BunnyRagdoll prefab; these are not pooled.
            te.bunnyRagdoll = Ragdoll("BunnyRagdoll");
            // Force range is 500 to 1000.
            te.minForce = 500;
            te.maxForce = 1000;
            tank.tankPrefab[i] = t;
        }
    }
}
