// The host's scenes, in build order: each builder lays out the objects that the game's scripts look
// up, bind or call, sets their fields as the scene would and adds the buttons with their targets.
// Art is a blank placeholder: empty objects and animation clips with no content.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Driver.Load while its building flag is set, and Driver.Sync does
/// nothing then. No script added here gets Awake or OnEnable until the whole scene is laid out, so
/// fields can be wired in any order before the scripts wake.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The kill target of mode 1's levels, and how many enemies mode 2's levels hold.
    /// </summary>
    public static readonly int[] Mode1Targets = { 1, 2, 5, 5, 5, 7, 7, 5, 5, 5 };
    /// <summary>
    /// Both arrays are read at index n - 1 for levels 1 to 10, so each must keep ten entries. For
    /// example, level 3 gets 5 enemies in mode 1 and 3 in mode 2.
    /// </summary>
    public static readonly int[] Mode2Enemies = { 2, 2, 3, 3, 4, 4, 5, 5, 6, 6 };

    /// <summary>
    /// Every enemy's Animation gets one blank one-second clip under each of these names, so a
    /// script that plays a clip by name finds it.
    /// </summary>
    static readonly string[] Clips = { "ShootForward", "LookAround2", "Run2", "InjuryRun", "Walking2", "HittedStand",
        "HittedShootPos", "HittedSitdown", "SitdownLookAround", "IdleSitdownOnce", "IdleFishing",
        "SlowmotionDieShooting", "SlowmotionDieSitting", "SlowmotionDieStanding", "SlowmotionDieWalking" };

    /// <summary>
    /// The order of these calls sets the build indices: Loading 0, MainMenu 1, VehicleSelection 2,
    /// SelectionScene 3, Mode1 4, Mode2 5, GameScene 6. AddScene skips a name it already holds, so
    /// a second Register call leaves the indices as they are.
    /// </summary>
    public static void Register()
    {
        Driver.AddScene("Loading", Loading);
        Driver.AddScene("MainMenu", MainMenu);
        Driver.AddScene("VehicleSelection", VehicleSelection);
        Driver.AddScene("SelectionScene", SelectionScene);
        Driver.AddScene("Mode1", () => Level(false));
        Driver.AddScene("Mode2", () => Level(true));
        Driver.AddScene("GameScene", GameScene);
    }

    public static void Loading()
    {
        ConsentScript consent = Add<ConsentScript>(Obj("Consent"));
        consent.TermConditionsLink = "http://www.studio.example/terms-and-conditions/";
        // The consent buttons hang under this child, so they respond only while both it and
        // Consent are active.
        GameObject dialog = Obj("ConsentDialog", consent.gameObject);
        AssetsLoadingScript loader = Add<AssetsLoadingScript>(Obj("Loader"));
        loader.Instructions = new[] { "Drag to aim", "Tap Fire to shoot", "A head shot deals double damage" };
        loader.ShowText = Txt("Tip", loader.gameObject);
        loader.FillBar = Add<Image>(Obj("Bar", loader.gameObject));
        loader.FillBar.fillAmount = 0f;
        // Btn adds listeners in the order given, so the consent choice is handled before
        // StartDisclaimer runs.
        Btn("Yes", dialog, consent.Yes, loader.StartDisclaimer);
        Btn("No", dialog, consent.No, loader.StartDisclaimer);
        Btn("Privacy", dialog, consent.openPrivacyPolicy);
        Btn("Terms", dialog, consent.openTermPolicy);
        Add<LockInApps>(Obj("LockInApps"));
    }

    public static void MainMenu()
    {
        MainMenuScript menu = Add<MainMenuScript>(Obj("Menu"));
        GameObject m = menu.gameObject;
        Btn("Play", m, menu.RaceBtnUp);
        Btn("Help", m, menu.HelpBtnUp);
        Btn("Store", m, menu.StoreBtnUp);
        Btn("MoreGames", m, menu.MoreFun);
        Btn("RemoveAds", m, menu.RemoveAdsUp);
        Btn("Rate", m, menu.RateUsBtn);
        menu.helpScreen = Obj("HelpScreen");
        Btn("CloseHelp", menu.helpScreen, menu.HideHelpScreen);
        menu.ExitDialog = Obj("ExitDialog");
        Btn("ExitYes", menu.ExitDialog, menu.YesButtonUp);
        Btn("ExitNo", menu.ExitDialog, menu.NoButtonUp);
        menu.RateUs = Obj("RateUs");
        Btn("RateNow", menu.RateUs, menu.RateUsBtnDG);
        Btn("RateLater", menu.RateUs, menu.RateUsNo);
        Btn("Feedback", menu.RateUs, menu.SendEmail);
        // The panel starts inactive, so Tap ignores UnlockEverything and CloseOffer until
        // something activates it. The local copy is what the close lambda captures.
        GameObject offer = menu.UnlockEverythingPanel = Obj("UnlockEverythingPanel", null, false);
        Btn("UnlockEverything", offer, menu.UnlockEverything);
        Btn("CloseOffer", offer, () => offer.SetActive(false));
        menu.StorePanel = Obj("StorePanel", null, false);
        StoreManager store = Add<StoreManager>(menu.StorePanel);
        store.CoinsText = Txt("Coins", menu.StorePanel);
        string[] items = { "Pack1000", "Pack1500", "Pack2000", "Pack2500", "NoAds", "AllLevels", "AllGuns", "Everything" };
        for (int i = 0; i < items.Length; i++)
        {
            // C# shares one i across the loop, so without this copy every lambda would pass 8, the
            // value i has once the loop ends.
            int item = i;
            Btn(items[i], menu.StorePanel, () => store.UnlockBtn(item));
        }
        Btn("StoreBack", menu.StorePanel, store.Backbtn);
        Btn("CloseModes", Obj("ModeSelect"), menu.HideModeScreen);
        Btn("CloseUpdate", Obj("NewUpdate"), menu.HideUpdateScreen);
    }

    public static void VehicleSelection()
    {
        BusSelection bus = Add<BusSelection>(Obj("GunSelection"));
        GameObject g = bus.gameObject;
        bus.buses = new GameObject[4];
        bus.specs = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            bus.buses[i] = Obj("Gun" + (i + 1), g);
            // The guns stand 5 apart along x, at 0, 5, 10 and 15.
            bus.buses[i].transform.position = new Vector3(i * 5f, 0f, 0f);
            // Only the first specs panel starts active.
            bus.specs[i] = Obj("Specs" + (i + 1), g, i == 0);
        }
        bus.prices = new[] { 0, 1000, 2000, 3000 };
        bus.cam = Obj("Camera", g);
        Add<Camera>(bus.cam);
        bus.coinsText = Txt("Coins", g);
        bus.totalEarning = Txt("Earnings", g);
        GameObject tag = Obj("PriceTag", g);
        Add<Image>(tag);
        bus.price = Txt("Price", tag);
        bus.buyButton = Btn("Buy", g, bus.BuyButton);
        bus.PlayBtn = Btn("Select", g, bus.SelectVehicle);
        bus.leftButton = Btn("Left", g, bus.LeftFun);
        bus.RightButton = Btn("Right", g, bus.RightFun);
        bus.loading = Obj("Loading", g, false);
        bus.FillBar = Add<Slider>(Obj("Bar", bus.loading));
        bus.UnlockGunsPanel = Obj("UnlockGunsPanel", g, false);
        Btn("UnlockGuns", bus.UnlockGunsPanel, bus.UnlockGuns);
        bus.GunsObject = Obj("Guns", g);
        bus.btn = Btn("UnlockAllGuns", g, bus.UnlockGunALl);
        Btn("Back", g, bus.BackButton);
    }

    /// <summary>
    /// The level buttons stay locked until a mode is picked.
    /// </summary>
    public static void SelectionScene()
    {
        SelectionScript selection = Add<SelectionScript>(Obj("LevelSelection"));
        GameObject s = selection.gameObject;
        for (int n = 1; n <= 10; n++)
        {
            int level = n;
            // The button is disabled here and not hidden. Tap needs enabled, so it reports the
            // button as not responding, and Show lists it as off.
            Button button = Btn("Level" + n, s, () => selection.TrackBtnUp(level)).GetComponent<Button>();
            button.enabled = false;
            selection.selectionButtons.Add(button);
            selection.locks.Add(Obj("Lock" + n, s));
        }
        // One tap runs Mode1Clicked and then ShowUnlockPopup.
        Btn("Mode1", s, selection.Mode1Clicked, selection.ShowUnlockPopup);
        selection.Mode2 = Btn("Mode2", s, selection.Mode2Clicked, selection.ShowUnlockPopup).GetComponent<Button>();
        selection.Mode2Lock = Obj("Mode2Lock", s);
        Btn("UnlockMode2", selection.Mode2Lock, selection.UnlockModes);
        selection.UnlocklevelPanel = Obj("UnlocklevelPanel", s, false);
        Btn("UnlockLevels", selection.UnlocklevelPanel, selection.UnlockLevels);
        Btn("UnlockAll", selection.UnlocklevelPanel, selection.UnlockAll);
        selection.LoadingScreen = Obj("LoadingScreen", s, false);
        Btn("Back", s, selection.BackButton);
        Btn("Guns", s, selection.BackToGunSelection);
    }

    /// <summary>
    /// Mode1 and Mode2. Level n's start is at x = 100 n, at head height, looking along z; its
    /// first enemy stands 20 ahead, the rest 20 away at 20 degrees apart to the sides.
    /// </summary>
    public static void Level(bool mode2)
    {
        GameObject player = Obj("Player");
        player.tag = "Player";
        // The player's CharacterController radius is 1, and the enemies' is 0.3.
        Add<CharacterController>(player).radius = 1f;
        Add<FPSPlayer>(player);
        Add<FPSController>(player);
        GunHanddle gun = Add<GunHanddle>(player);
        gun.Bullet = Add<AS_Bullet>(Obj("Bullet", player));
        FPSInputController input = Add<FPSInputController>(player);
        GameObject[] guns = new GameObject[4];
        for (int i = 0; i < 4; i++)
            guns[i] = Obj("Gun" + (i + 1), player);

        Controller controller = Add<Controller>(Obj("GameController"));
        GameObject c = controller.gameObject;
        controller.guns = guns;
        controller.FPSCanvas = Obj("FPSCanvas", c);
        controller.EnemiesKilledText = Txt("Kills", controller.FPSCanvas);
        Slider health = Add<Slider>(Obj("Health", controller.FPSCanvas));
        // The health slider starts full at 150, and the enemies get this same slider.
        health.maxValue = 150f;
        health.value = 150f;
        GameObject blood = Obj("Blood", controller.FPSCanvas, false);
        GameObject controls = controller.CFCanvas = Obj("Controls", c);
        controller.MiniMap = Obj("MiniMap", c);
        // The Fire button calls down and then up in one click, so a tap is one press and release.
        Btn("Fire", controls, input.down, input.up);
        Btn("Pause", controls, controller.pauseButton);
        GameObject dialog = controller.dialogBox = Obj("DialogBox", c);
        controller.gameOverText = Txt("GameOverText", dialog, "Game over").gameObject;
        controller.winText = Txt("WinText", dialog, "Level complete").gameObject;
        controller.pauseText = Txt("PauseText", dialog, "Paused").gameObject;
        controller.Instruction = Txt("Instruction", dialog);
        controller.resumeBtnObj = Btn("ResumeBtn", dialog, controller.resumeBtn);
        controller.nextLevelBtn = Btn("NextButton", dialog, controller.NextBtn);
        Btn("Replay", dialog, controller.replayBtn);
        Btn("MainMenu", dialog, controller.mainMenuBtn);
        // The rewarded video is shown with scene index 0.
        Btn("Revive", dialog, () => ConsoliAds.Instance.ShowRewardedVideo(0));
        controller.SupportUsBtn = Btn("SupportUsBtn", dialog, controller.supportGame);
        controller.SupportUsBtn.SetActive(false);
        controller.SupportDialog = Obj("SupportDialog", c, false);
        Btn("Donate", controller.SupportDialog, controller.giveDonation);
        Btn("NoThanks", controller.SupportDialog, controller.noThanksBtn);

        LevelEnabler enabler = Add<LevelEnabler>(Obj("Levels"));
        enabler.player = player;
        enabler.levels = new Level[10];
        // One inactive bullet object with no parent is shared by every enemy in both modes.
        GameObject enemyBullet = Obj("EnemyBullet", null, false);
        for (int n = 1; n <= 10; n++)
        {
            GameObject level = Obj("Level" + n, enabler.gameObject);
            GameObject start = Obj("Start", level);
            // For example, level 3 starts at (300, 1.7, 0), and the levels sit 100 apart so their
            // enemies never overlap.
            start.transform.position = new Vector3(n * 100f, 1.7f, 0f);
            int count = mode2 ? Mode2Enemies[n - 1] : Mode1Targets[n - 1];
            enabler.levels[n - 1] = new Level { levelObject = level, EnemyCount = count, StartingPosition = start };
            for (int k = 0; k < count; k++)
            {
                // Integer division pairs the enemies off to alternate sides. k = 0 gives 0, k = 1
                // gives -20, k = 2 gives 20, k = 3 gives -40 and k = 4 gives 40.
                float angle = (k + 1) / 2 * (k % 2 == 0 ? 20f : -20f);
                // The offset is turned by the angle, and its -1.7 drops it from head height to the
                // ground. For level 1 with k = 0, the feet are at (100, 0, 20).
                Vector3 feet = start.transform.position + Quaternion.Euler(0f, angle, 0f) * new Vector3(0f, -1.7f, 20f);
                Enemy(level, "Enemy" + (k + 1), feet, angle, n, mode2, player, health, blood, enemyBullet);
            }
        }
    }

    static void Enemy(GameObject level, string name, Vector3 feet, float angle, int levelNo, bool mode2,
        GameObject player, Slider health, GameObject blood, GameObject enemyBullet)
    {
        GameObject e = Obj(name, level);
        e.transform.position = feet;
        // Adding 180 turns the enemy to face back toward the level's start.
        e.transform.rotation = Quaternion.Euler(0f, angle + 180f, 0f);
        // Both behaviour types are set through dynamic, so the assignments below are bound at run
        // time. A field missing from either type throws only when that mode is built.
        dynamic terror = mode2 ? (MonoBehaviour)Add<TerrorBehaviour2>(e) : Add<TerrorBehaviour1>(e);
        Add<Status>(e);
        Add<CharacterController>(e).radius = 0.3f;
        Animation animation = Add<Animation>(e);
        foreach (string clip in Clips)
            animation.AddClip(new AnimationClip { length = 1f }, clip);
        // enemyLevel is 1 only on level 1 and 2 on every later level.
        terror.enemyLevel = levelNo > 1 ? 2 : 1;
        terror.shotAudio = Add<AudioSource>(e);
        terror.bullet = enemyBullet;
        terror.shotPos = Obj("ShotPos", e).transform;
        terror.shotPos.localPosition = new Vector3(0f, 1.5f, 0.5f);
        terror.slider = health;
        terror.blood = blood;
        // Mode 2 enemies get the player as target. Mode 1 enemies past level 1 get three paths,
        // and those on level 1 get neither.
        if (mode2)
            terror.target = player.transform;
        else if (levelNo > 1)
        {
            terror.attackwaypoints1 = Path(level, e, -6f);
            terror.attackwaypoints2 = Path(level, e, 0f);
            terror.attackwaypoints3 = Path(level, e, 6f);
        }
        // GunHanddle's raycast hits these sphere colliders and calls OnHit on the part. RootObject
        // links the part back to the enemy root, where Status sits.
        Part<Hit_Head>("Head", e, 1.7f, 0.3f);
        Part<Hit_Body>("Body", e, 1f, 0.45f);
    }

    /// <summary>
    /// Two waypoints on the ground, to the side of the enemy by the offset.
    /// </summary>
    static Transform[] Path(GameObject level, GameObject enemy, float offset)
    {
        Transform[] points = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            points[i] = Obj("Waypoint", level).transform;
            // The points are set in the enemy's own frame, offset sideways and 5 and then 10
            // behind it. With offset 6 they are at local (6, 0, -5) and (6, 0, -10).
            points[i].position = enemy.transform.position + enemy.transform.rotation * new Vector3(offset, 0f, -5f * i - 5f);
        }
        return points;
    }

    /// <summary>
    /// The new() constraint is needed because Add demands it.
    /// </summary>
    static void Part<T>(string name, GameObject enemy, float height, float radius) where T : AS_BulletHiter, new()
    {
        GameObject part = Obj(name, enemy);
        part.transform.localPosition = new Vector3(0f, height, 0f);
        Add<SphereCollider>(part).radius = radius;
        Add<T>(part).RootObject = enemy;
    }

    public static void GameScene()
    {
        Add<GameScene>(Obj("Splash"));
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        // The object is parented before SetActive, so passing active as false leaves it inactive
        // and its whole subtree inactive in the hierarchy.
        GameObject g = new GameObject(name);
        if (parent != null)
            g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// As Unity does for a scene's scripts, a public string field starts as "" and a
    /// [Serializable] field is built.
    /// </summary>
    static T Add<T>(GameObject g) where T : Component, new()
    {
        // Only public fields are filled, and only those still null. A field given a value by its
        // initializer keeps it.
        T component = g.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            if (f.GetValue(component) != null)
                continue;
            if (f.FieldType == typeof(string))
                f.SetValue(component, "");
            else if (f.FieldType.IsDefined(typeof(SerializableAttribute), false))
                f.SetValue(component, Activator.CreateInstance(f.FieldType));
        }
        return component;
    }

    static GameObject Btn(string name, GameObject parent, params Action[] onClick)
    {
        // Btn returns the button's object and not the Button, so callers can activate or hide it.
        // Callers that need the Button itself call GetComponent.
        Button button = Add<Button>(Obj(name, parent));
        foreach (Action call in onClick)
            button.onClick.AddListener(call);
        return button.gameObject;
    }

    static Text Txt(string name, GameObject parent, string text = "")
    {
        // With no text given, the Text starts as an empty string.
        Text t = Add<Text>(Obj(name, parent));
        t.text = text;
        return t;
    }
}
