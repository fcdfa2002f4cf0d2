// The scene that the engine would load: every object of the game on its own GameObject, its fields
// wired and its buttons' onClick set as the inspector would. Sprites are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using VALRABEX.Plugins.RewardSpin;
using VALRABEX.Utils;

public static class Scene
{
    public static void Build()
    {
        // PlayerData wakes first, as the engine's script order makes it.
        Go("PlayerData").AddComponent<PlayerData>();
        GameManager gm = Go("GameManager").AddComponent<GameManager>();

        GameObject cameraHolder = Go("CameraHolder");
        Camera camera = Go("MainCamera", cameraHolder).AddComponent<Camera>();
        camera.gameObject.tag = "MainCamera";
        gm.cameraHolder = cameraHolder;
        gm.CameraGO = camera.gameObject;

        gm.homesGO = Enumerable.Range(0, 24).Select(i => House("House" + i, new Vector3(-42 + i % 8 * 12, 0, i / 8 * 255 + 60))).ToArray();
        gm.ownHouse = Enumerable.Range(0, 3).Select(i => House("OwnHouse" + i, new Vector3(0, 10, i * 255 + 80))).ToArray();
        for (int i = 0; i < 4; i++) Go("Tree" + i, null, true, new Vector3(i < 2 ? -60 : 60, 0, 70 + i % 2 * 255)).AddComponent<TreeScaler>();

        // The screen.
        GameObject hud = Ui("Screen");
        gm.PlayerGoldText = Label("Gold", hud);
        gm.PlayerPerSecGoldText = Label("PerSec", hud);
        Button(hud, "MainHome", gm.MainHomeButton);
        gm.lockImage = Ui("Lock", hud);
        gm.ArowsGO = Ui("HintArrows", hud);
        gm.ArowsGO.AddComponent<ArowTap>();
        gm.ToHomeTapArow = Ui("TapArrow", hud);
        gm.ToHomeTapArow.AddComponent<ArowTap>();
        gm.emtiSprite = new Sprite();
        gm.managersSprines = Sprites(8);

        GameObject homes = Ui("HomesCanvas", hud);
        gm.HomesButtonsCanvas = homes;
        gm.homesButton = Rows("HomePanel", 8, homes, false);
        gm.upgradesButton = Each<Button>(gm.homesButton, "Upgrade");
        gm.homesButtonPriseText = Each<Text>(gm.homesButton, "Price");
        gm.homesButtonRentText = Each<Text>(gm.homesButton, "Rent");
        gm.homesSliderProgerss = Each<Slider>(gm.homesButton, "Progress");
        gm.homesScrolbars = Enumerable.Range(0, 8).Select(i => Ui("Fill" + i, homes).AddComponent<Scrollbar>()).ToArray();
        for (int i = 0; i < 8; i++)
        {
            int id = i;
            gm.upgradesButton[i].onClick.AddListener(() => gm.UpgradeButton(id));
            Button(homes, "Home" + i, () => gm.HomeButton(id));
        }

        gm.BonusButton = Ui("BonusButton", hud, false);
        gm.BonusButton.AddComponent<Button>().onClick.AddListener(gm.ClikBonusButton);
        gm.bonusText = Label("BonusText", gm.BonusButton);
        gm.BonusCanvas = Ui("BonusCanvas", hud, false);
        gm.bonusCanvasText = Label("BonusOffer", gm.BonusCanvas);
        gm.earnButton = Ui("Earn", gm.BonusCanvas).AddComponent<Button>();
        gm.earnOfftext = Label("EarnOff", gm.BonusCanvas, "No video is ready, try again later").gameObject;
        Button(gm.BonusCanvas, "BonusClose", () => gm.BonusCanvas.SetActive(false));

        gm.revardCanvas = Ui("RewardCanvas", hud, false);
        gm.reverdText = Label("RewardText", gm.revardCanvas);
        Button(gm.revardCanvas, "RewardClose", gm.CloseRevardCanvas, () => gm.revardCanvas.SetActive(false));

        // Pools and effects.
        TextManager textManager = Go("TextManager").AddComponent<TextManager>();
        gm.textManager = textManager;
        // The pools start shown, so that their Start has run before a text or sprite is first sent.
        for (int i = 0; i < 20; i++)
        {
            RentText rentText = Go("RentText" + i).AddComponent<RentText>();
            rentText.selfText = rentText.gameObject.AddComponent<TextMesh>();
            rentText.gameManager = gm;
            textManager.oFFrentTexts.Add(rentText);
            RentGoldSprite goldSprite = Go("GoldSprite" + i).AddComponent<RentGoldSprite>();
            goldSprite.gameManager = gm;
            textManager.offRentSprite.Add(goldSprite);
        }
        gm.tapEffectManagerScript = Go("TapEffects").AddComponent<TapEffectManager>();
        for (int i = 0; i < 5; i++) gm.tapEffectManagerScript.aliveGO.Add(Ui("Explosion" + i, hud, false));

        MusicManager music = Go("Music").AddComponent<MusicManager>();
        gm.musicManager = music;
        music.tapSource = Sound("TapSound", music);
        music.buy = Sound("BuySound", music);
        music.predator = Sound("ThiefSound", music);
        music.alert = Sound("AlertSound", music);
        music.bonusMusic = Sound("BonusMusic", music);
        music.defaultMusic = Sound("DefaultMusic", music);

        // Managers, boosters and achievements.
        GameObject managersCanvas = Ui("ManagersCanvas", hud, false);
        ManagerCanvas managers = managersCanvas.AddComponent<ManagerCanvas>();
        managers.gameManager = gm;
        gm.PlayerGoldText1 = Label("Gold1", managersCanvas);
        managers.Holder = Holder("ManagersHolder", managersCanvas);
        managers.managers = Rows("Manager", 20, managers.Holder.gameObject);
        managers.managersRT = managers.managers.Select(m => (RectTransform)m.transform).ToArray();
        managers.prises = Each<Text>(managers.managers, "ManagerPrice");
        managers.names = Each<Text>(managers.managers, "ManagerName");
        managers.spec = Each<Text>(managers.managers, "ManagerSpec");
        managers.avatars = Each<Image>(managers.managers, "ManagerAvatar");
        managers.priseImage = Each<Image>(managers.managers, "ManagerPriceImage");
        for (int i = 0; i < 20; i++)
        {
            int id = i;
            managers.managers[i].AddComponent<Button>().onClick.AddListener(() => managers.ManagerButton(id));
        }
        managers.upButton = Button(managersCanvas, "ManagersUp", () => managers.Up(true)).gameObject;
        managers.downButton = Button(managersCanvas, "ManagersDown", () => managers.Up(false)).gameObject;
        Button(managersCanvas, "ManagersClose", () => gm.Pause(false), () => managersCanvas.SetActive(false));
        Button(hud, "ManagersButton", () => gm.Pause(true), () => managersCanvas.SetActive(true), () => managers.SetUPManagers(-1));
        gm.managersAvatars = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            int place = i;
            gm.managersAvatars[i] = Button(hud, "Place" + i, () => gm.Pause(true), () => managersCanvas.SetActive(true), () => managers.SetUPManagers(place)).gameObject.AddComponent<Image>();
        }

        GameObject boostersCanvas = Ui("BoostersCanvas", hud, false);
        BustersManager boosters = boostersCanvas.AddComponent<BustersManager>();
        boosters.gameManager = gm;
        gm.PlayerGoldText2 = Label("Gold2", boostersCanvas);
        boosters.Holder = Holder("BoostersHolder", boostersCanvas);
        boosters.busters = Rows("Booster", 17, boosters.Holder.gameObject);
        boosters.managersRT = boosters.busters.Select(b => (RectTransform)b.transform).ToArray();
        boosters.prises = Each<Text>(boosters.busters, "BoosterPrice");
        boosters.names = Each<Text>(boosters.busters, "BoosterNote");
        boosters.trueBoosterName = Each<Text>(boosters.busters, "BoosterName");
        boosters.spec = Each<Text>(boosters.busters, "BoosterSpec");
        boosters.avatars = Each<Image>(boosters.busters, "BoosterAvatar");
        boosters.priseImage = Each<Image>(boosters.busters, "BoosterPriceImage");
        boosters.avatarsSprite = Sprites(17);
        for (int i = 0; i < 17; i++)
        {
            int id = i;
            boosters.busters[i].AddComponent<Button>().onClick.AddListener(() => boosters.ManagerButton(id));
        }
        boosters.upButton = Button(boostersCanvas, "BoostersUp", () => boosters.Up(true)).gameObject;
        boosters.downButton = Button(boostersCanvas, "BoostersDown", () => boosters.Up(false)).gameObject;
        Button(boostersCanvas, "BoostersClose", () => gm.Pause(false), () => boostersCanvas.SetActive(false));
        Button(hud, "BoostersButton", () => gm.Pause(true), () => boostersCanvas.SetActive(true), boosters.SetUPBusters);

        GameObject achievementsCanvas = Ui("AchievementsCanvas", hud, false);
        AchivmentsManager achievements = achievementsCanvas.AddComponent<AchivmentsManager>();
        achievements.gameManager = gm;
        achievements.Holder = Holder("AchievementsHolder", achievementsCanvas);
        achievements.busters = Rows("Achievement", 10, achievements.Holder.gameObject);
        achievements.managersRT = achievements.busters.Select(a => (RectTransform)a.transform).ToArray();
        achievements.ImageAchive = Each<Image>(achievements.busters, "AchievementImage");
        achievements.names = Each<Text>(achievements.busters, "AchievementName");
        achievements.spec = Each<Text>(achievements.busters, "AchievementSpec");
        achievements.upButton = Button(achievementsCanvas, "AchievementsUp", () => achievements.Up(true)).gameObject;
        achievements.downButton = Button(achievementsCanvas, "AchievementsDown", () => achievements.Up(false)).gameObject;
        Button(achievementsCanvas, "AchievementsClose", () => gm.Pause(false), () => achievementsCanvas.SetActive(false));
        Button(hud, "AchievementsButton", () => gm.Pause(true), () => achievementsCanvas.SetActive(true), achievements.SetUPBusters);

        // Raids, the chart minigame and thieves.
        GameObject chart = Ui("Chart", hud, false);
        Graphmanager graph = chart.AddComponent<Graphmanager>();
        graph.timerText = Label("ChartTimer", chart);
        graph.linesGO = Rows("ChartLine", 10, chart, false);
        graph.lines = graph.linesGO.Select(l => (RectTransform)l.transform).ToArray();

        KarnavalManager karnaval = Go("Karnaval").AddComponent<KarnavalManager>();
        karnaval.grafmanager = graph;
        karnaval.houseCanvas = homes;
        karnaval.timeToKarnaval = 30;
        karnaval.startPoz = Enumerable.Range(0, 15).Select(i => Point("ClownStart" + i, new Vector3(-40, -10 + i % 5 * 5, i / 5 * 255 + 40))).ToArray();
        for (int i = 0; i < 6; i++)
        {
            GameObject clown = Go("Cloun" + i, null, false);
            clown.tag = "Cloun";
            clown.AddComponent<Collider>().radius = 2;
            clown.AddComponent<Cloun>().karnavalManager = karnaval;
            karnaval.OffClouns.Add(clown);
        }

        PredatorsManager thieves = Go("Thieves").AddComponent<PredatorsManager>();
        gm.predatorManager = thieves;
        thieves.TimeToAttak = 10;
        thieves.spavnPoints = Enumerable.Range(0, 9).Select(i => Point("ThiefSpawn" + i, new Vector3(-30 + i % 3 * 30, -20, i / 3 * 255 + 50))).ToArray();
        thieves.predators = Enumerable.Range(0, 6).Select(i => Go("Thief" + i, null, false).AddComponent<PredatorWalk>()).ToArray();
        thieves.buttons = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            int id = i;
            thieves.buttons[i] = Button(hud, "StopThief" + i, () => thieves.SaveButton(id)).gameObject;
            thieves.buttons[i].SetActive(false);
        }

        CarManager traffic = Go("Traffic").AddComponent<CarManager>();
        gm.carManager = traffic;
        traffic.lines = Enumerable.Range(0, 4).Select(i => Point("Road" + i, new Vector3(-100, -30, 30 + i * 60))).ToArray();
        for (int i = 0; i < 6; i++)
        {
            CarMover car = Go("Car" + i, null, false).AddComponent<CarMover>();
            car.carManager = traffic;
            car.offDistance = 200;
            traffic.offCars.Add(car);
        }

        // The rate window.
        RateUsManager rateUs = Go("RateUs").AddComponent<RateUsManager>();
        rateUs.rateUsWindow = Ui("RateUsWindow", hud, false);
        rateUs.rateUsURL = "https://example.com/store/this-game";
        rateUs.email = "support@example.com";
        Label("RateUsQuestion", rateUs.rateUsWindow, "Do you like the game? Rate us!");
        Ui("RateUsStars", rateUs.rateUsWindow).AddComponent<GraphicIgnoreRaycast>();
        ButtonRateUs rate = Button(rateUs.rateUsWindow, "RateUsRate").gameObject.AddComponent<ButtonRateUs>();
        rate.GetComponent<Button>().onClick.AddListener(rate.OnClikedRateUs);
        ButtonSendEmail email = Button(rateUs.rateUsWindow, "RateUsEmail").gameObject.AddComponent<ButtonSendEmail>();
        email.GetComponent<Button>().onClick.AddListener(email.OnClikedSendEmail);
        ButtonClose close = Button(rateUs.rateUsWindow, "RateUsClose").gameObject.AddComponent<ButtonClose>();
        close.GetComponent<Button>().onClick.AddListener(close.OnClickedClose);
        Button(hud, "RateButton", gm.RateUs);
        ButtonShowRatingWindows toggle = Button(hud, "ToggleRating").gameObject.AddComponent<ButtonShowRatingWindows>();
        toggle.GetComponent<Button>().onClick.AddListener(toggle.OnClicked);
        toggle.text = Label("ToggleRatingText", toggle.gameObject);

        // The prize wheel.
        RewardSpinScript spin = Go("RewardSpin").AddComponent<RewardSpinScript>();
        spin.spinWheelSetup = new SpinWheelSetup
        {
            rewardsList = new[] { (100, 20), (0, 25), (250, 15), (500, 10), (50, 15), (1000, 5), (300, 8), (2000, 2) }
                .Select(c => new RewardItem { count = c.Item1, chance = c.Item2 }).ToArray(),
            speed = 2,
            spinDurationMin = 1,
            spinDurationMax = 3,
        };
        RewardSpinUIHandler wheelUi = spin.gameObject.AddComponent<RewardSpinUIHandler>();
        spin.rewardSpinUIHandler = wheelUi;
        wheelUi.spinWheelBtn = Button(hud, "WheelButton");
        wheelUi.panel = Ui("WheelPanel", hud, false);
        wheelUi.spinBtn = Button(wheelUi.panel, "SpinButton");
        wheelUi.closeButton = Button(wheelUi.panel, "WheelClose", wheelUi.OnCloseClick);
        wheelUi.popupWin = Ui("WinPopup", wheelUi.panel, false);
        wheelUi.textTitle = Label("WinTitle", wheelUi.popupWin);
        wheelUi.textCount = Label("WinCount", wheelUi.popupWin);
        wheelUi.formatTitle = new[] { "The first prize: {0} coins!", "You won {0} coins!" };
        wheelUi.popupLose = Ui("LosePopup", wheelUi.panel, false);
        Label("LoseText", wheelUi.popupLose, "No luck this time");
        wheelUi.soundCoins = Sound("CoinsSound", music);
        SpinWheel wheel = Ui("Wheel", wheelUi.panel).AddComponent<SpinWheel>();
        wheel.soundWheel = Sound("WheelSound", music);
        wheel.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.7f, 0.9f), new Keyframe(1, 1));
        wheel.animationCurveSound = new AnimationCurve(new Keyframe(0, 1.5f), new Keyframe(1, 0.5f));
        wheel.animationCurves = new List<AnimationCurve> { wheel.animationCurve };

        // Free and paid objects: this is the free build.
        SettingsForPaidVersion paid = Go("PaidSettings").AddComponent<SettingsForPaidVersion>();
        Inspector(paid, "FreeVersion", new[] { Go("FreeVersion") });
        Inspector(paid, "PaidVersion", new[] { Go("PaidVersion") });
        paid.gameObject.AddComponent<PaidSetup>();
        paid.TornOnOnjects(false);
    }

    static GameObject Go(string name, GameObject parent = null, bool active = true, Vector3 at = default)
    {
        GameObject gameObject = new GameObject(name);
        return Place(gameObject, parent, active, at);
    }

    static GameObject Ui(string name, GameObject parent = null, bool active = true)
    {
        return Place(new GameObject(name, typeof(RectTransform)), parent, active, default);
    }

    static GameObject Place(GameObject gameObject, GameObject parent, bool active, Vector3 at)
    {
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.localPosition = at;
        gameObject.SetActive(active);
        return gameObject;
    }

    static HouseSceneHolder House(string name, Vector3 at) => Go(name, null, true, at).AddComponent<HouseSceneHolder>();

    // A start point: the objects sent from it go along +x.
    static Transform Point(string name, Vector3 at)
    {
        Transform point = Go(name, null, true, at).transform;
        point.rotation = Quaternion.Euler(0, 90, 0);
        return point;
    }

    static RectTransform Holder(string name, GameObject parent) => (RectTransform)Ui(name, parent).transform;

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Button(GameObject parent, string name, params UnityAction[] calls)
    {
        Button button = Ui(name, parent).AddComponent<Button>();
        foreach (UnityAction call in calls) button.onClick.AddListener(call);
        return button;
    }

    static AudioSource Sound(string name, MusicManager music) => Go(name, music.gameObject).AddComponent<AudioSource>();

    static Sprite[] Sprites(int count) => Enumerable.Range(0, count).Select(i => new Sprite()).ToArray();

    static GameObject[] Rows(string prefix, int count, GameObject parent, bool active = true) =>
        Enumerable.Range(0, count).Select(i => Ui(prefix + i, parent, active)).ToArray();

    // One component on a child of each row, named prefix and the row's index.
    static T[] Each<T>(GameObject[] rows, string prefix) where T : Component, new() =>
        rows.Select((row, i) => Ui(prefix + i, row).AddComponent<T>()).ToArray();

    // A private field that the inspector sets.
    static void Inspector(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
