// The scenes and prefabs of the game, built in code as the host's part (Unity scene files are not
// written): every object the scripts find by name or tag, with the inspector values their layouts
// divide by. Art is blank placeholders named after what they show.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Car = SelectionDataHolder.Car;

/// <summary>
/// Builds every scene and prefab the game loads, in code. Register fills the static prefab fields
/// first and then registers each scene builder with Engine. The builders run later, when a scene
/// loads, and read those fields, so Register has to run before any scene is built. Host.Boot keeps
/// that order by calling Register before Engine.LoadScene. Each builder creates objects with the
/// small helpers below and wires scripts to each other through their public fields.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Radius of the circular track. Ring, Place and the track builders default to it. The
    /// checkpoint and tyre-wall width derives from it: 2 * R - 10 = 90.
    /// </summary>
    const float R = 50f;
    /// <summary>
    /// Prefab handles. They stay null until Register runs, and the scene builders hand them to
    /// LevelManagerInit, VersionIndicator, LevelSelectionMenu and GeneralInitializer.
    /// </summary>
    static GameObject levelManager, targetDummy;
    /// <summary>
    /// Both arrays list sahin, fiesta and suv in that order, so index i is the same model in each
    /// array.
    /// </summary>
    static GameObject[] playerCars, aiCars;

    public static void Register()
    {
        // One LevelManager prefab, shared by every scene that receives lManager.
        levelManager = Engine.MakePrefab(LevelManagerPrefab);
        targetDummy = Engine.MakePrefab(() => new GameObject("TargetDummy"));
        // Select gives each lambda its own c, so each prefab builder captures its own car type
        // rather than the last one in the array.
        playerCars = new[] { Car.sahin, Car.fiesta, Car.suv }.Select(c => Engine.MakePrefab(() => CarPrefab(c, false))).ToArray();
        aiCars = new[] { Car.sahin, Car.fiesta, Car.suv }.Select(c => Engine.MakePrefab(() => CarPrefab(c, true))).ToArray();
        // Scene numbers do not follow registration order. Track scenes 3 to 6 and 8 match the
        // track values in the level tables. Tracks 20 and 21, used only by the placeholder levels,
        // have no scene registered here.
        Engine.AddScene(0, "Intro", Intro);
        Engine.AddScene(7, "TipScreen", TipScreen);
        Engine.AddScene(1, "Garage", Garage);
        Engine.AddScene(2, "LevelSelect", LevelSelect);
        Engine.AddScene(3, "Arena", () => Track(false));
        Engine.AddScene(4, "Sultanahmet", () => Track(false));
        Engine.AddScene(5, "Kadikoy", () => Track(false));
        Engine.AddScene(6, "Harbor", () => Track(false));
        // CarPark is the one scene built with the survival extras. Track 8 is also the track of
        // the survival level and of one quick race.
        Engine.AddScene(8, "CarPark", () => Track(true));
        Engine.AddScene(9, "Splash", () => Obj("PreLoader").AddComponent<PreLoader>());
    }

    // ---- helpers ----------------------------------------------------------------------------------

    static GameObject Obj(string name, Vector3 position = default(Vector3), Transform parent = null)
    {
        // The parent is set before localPosition, so position is taken relative to the parent.
        // With no parent, it is simply the world position.
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent;
        g.transform.localPosition = position;
        return g;
    }

    /// <summary>
    /// Every texture is a blank 64x64 image, and only its name tells them apart. The name is what
    /// Host.ScreenText prints for an object.
    /// </summary>
    static Texture2D Tex(string name) { return new Texture2D(64, 64) { name = name }; }
    /// <summary>
    /// Numbered from zero. For example, Texs("start_lights_", 5) yields start_lights_0 through
    /// start_lights_4.
    /// </summary>
    static Texture2D[] Texs(string prefix, int count) { return Enumerable.Range(0, count).Select(i => Tex(prefix + i)).ToArray(); }
    static Vector2 V(float x, float y) { return new Vector2(x, y); }

    /// <summary>
    /// Makes count styles named prefix plus index, then renames chosen ones from "index=name"
    /// pairs. For example, Skin("tip", 20, "0=ok", "19=text") gives ok, tip1 … tip18, text. An
    /// index at or above count, or a pair without '=', throws.
    /// </summary>
    static GUISkin Skin(string prefix, int count, params string[] names)
    {
        GUISkin s = new GUISkin { name = prefix };
        s.customStyles = Enumerable.Range(0, count).Select(i => new GUIStyle(prefix + i)).ToArray();
        foreach (string n in names) { string[] p = n.Split('='); s.customStyles[int.Parse(p[0])].name = p[1]; }
        return s;
    }

    /// <summary>
    /// Each call makes a new Material and texture, both named after the texture argument, so no two
    /// objects share a material unless it is passed on, as the road's is.
    /// </summary>
    static Renderer Show(GameObject g, string texture)
    {
        Renderer r = g.AddComponent<Renderer>();
        r.sharedMaterial = new Material { name = texture, mainTexture = Tex(texture) };
        return r;
    }

    /// <summary>
    /// Without the optional arguments, the collider is solid and centred on the object.
    /// </summary>
    static BoxCollider Box(GameObject g, Vector3 size, bool trigger = false, Vector3 center = default(Vector3))
    {
        BoxCollider b = g.AddComponent<BoxCollider>();
        b.size = size; b.isTrigger = trigger; b.center = center;
        return b;
    }

    /// <summary>
    /// The position is set before LookAt, because LookAt turns the camera from wherever it
    /// currently stands.
    /// </summary>
    static Camera Cam(GameObject g, Vector3 position, Vector3 lookAt, string tag)
    {
        g.transform.position = position;
        g.transform.LookAt(lookAt);
        g.tag = tag;
        return g.AddComponent<Camera>();
    }

    /// <summary>
    /// For a GUITexture, transform.position is a viewport point (0 to 1 across the screen) and
    /// localScale is its size as a fraction of the screen. Position is written after parenting, so
    /// it is set in world terms and the parent's transform does not move it.
    /// </summary>
    static GUITexture GuiTex(string name, Transform parent, Vector3 viewport, Vector3 scale, string texture, bool on)
    {
        GameObject g = Obj(name, default(Vector3), parent);
        g.transform.position = viewport;
        g.transform.localScale = scale;
        GUITexture t = g.AddComponent<GUITexture>();
        t.texture = Tex(texture);
        t.enabled = on;
        return t;
    }

    // ---- prefabs ----------------------------------------------------------------------------------

    static LevelDataNode Level(int track, WeatherType w, TrackRotation r, TimeOfDay t, int pos, float time, Car car, int mod,
        bool postable = true, bool upgrade = false)
    {
        // numberOfLaps is always 0 here. Entries are postable unless postable is passed as false,
        // and isCarUpgrade is false unless upgrade is passed.
        return new LevelDataNode
        {
            track = track, weather = w, rotation = r, raceTime = t, numberOfLaps = 0, requiredPosToUnlockNexRace = pos,
            requiredTimeToUnlockNexRace = time, selectedCar = car, modNo = mod, isPostableTrack = postable, isCarUpgrade = upgrade
        };
    }

    /// <summary>
    /// Filler entries for tracks 20 and 21. They are not postable, need first place and 60, and use
    /// the sahin with mod 0.
    /// </summary>
    static LevelDataNode Placeholder(int track) { return Level(track, WeatherType.clear, TrackRotation.clockwise, TimeOfDay.day, 1, 60, Car.sahin, 0, false); }

    static GameObject LevelManagerPrefab()
    {
        GameObject g = new GameObject("LevelManager");
        LevelManager l = g.AddComponent<LevelManager>();
        // Short local names keep each row of the tables below readable. Argument order is track,
        // weather, rotation, time of day, required position, required time, car, mod.
        const WeatherType clear = WeatherType.clear, rain = WeatherType.rain, snow = WeatherType.snow;
        const TrackRotation cw = TrackRotation.clockwise, ccw = TrackRotation.cClockwise;
        const TimeOfDay day = TimeOfDay.day, night = TimeOfDay.night;
        // Eight quick-race entries: six real races, then two placeholders. The required finishing
        // position falls from 3 to 1 across the real ones, and the first two races carry a car
        // upgrade.
        l.LevelDataQuickRace = new List<LevelDataNode>
        {
            Level(3, clear, cw, day, 3, 60, Car.sahin, 0, upgrade: true), Level(4, rain, cw, night, 2, 60, Car.sahin, 1, upgrade: true),
            Level(5, snow, ccw, day, 2, 60, Car.fiesta, 0), Level(6, clear, ccw, night, 1, 60, Car.fiesta, 1),
            Level(8, clear, cw, day, 1, 60, Car.suv, 0), Level(3, rain, ccw, day, 1, 60, Car.suv, 1),
            Placeholder(20), Placeholder(21)
        };
        // Six time-trial entries: four real races, then two placeholders. The target time drops
        // from 60 to 55, 55 and then 50.
        l.LevelDataTimeTrial = new List<LevelDataNode>
        {
            Level(3, clear, cw, day, 1, 60, Car.fiesta, 1, upgrade: true), Level(5, snow, cw, day, 1, 55, Car.suv, 0),
            Level(4, clear, ccw, night, 1, 55, Car.sahin, 1), Level(6, rain, cw, day, 1, 50, Car.fiesta, 1),
            Placeholder(20), Placeholder(21)
        };
        // Survival and tutorial each hold one non-postable level.
        l.LevelDataSurvival = new List<LevelDataNode> { Level(8, clear, cw, day, 1, 60, Car.sahin, 0, false) };
        l.LevelDataTutorial = new List<LevelDataNode> { Level(3, clear, cw, day, 1, 60, Car.fiesta, 0, false) };
        // Only these two levels are marked playable here. Every other entry keeps whatever
        // isLevelPlayable it starts with.
        l.LevelDataSurvival[0].isLevelPlayable = l.LevelDataTutorial[0].isLevelPlayable = true;
        // One spec per car model, each with two mods.
        l.CarSpecksList = new List<CarSpecs>
        {
            new CarSpecs { car = Car.sahin, speed = 30, acceleration = 30, handling = 12, numberOfMods = 2 },
            new CarSpecs { car = Car.fiesta, speed = 32, acceleration = 32, handling = 12, numberOfMods = 2 },
            new CarSpecs { car = Car.suv, speed = 28, acceleration = 28, handling = 12, numberOfMods = 2 }
        };
        // Seven colours. The fiesta gets the same seven in reverse, starting with orange. No
        // options are set for the suv here.
        Color[] colors = { new Color(1, 0, 0), new Color(0, 0, 1), new Color(0, 1, 0), new Color(1, 1, 0), new Color(1, 1, 1), new Color(0, 0, 0), new Color(1, 0.5f, 0) };
        l.carColorOpts = new CarColorNode { sahinOpts = colors, fiestaOpts = colors.Reverse().ToArray() };
        // One empty cup slot a level, as the prefab is saved; modes without saved cups keep them.
        g.AddComponent<SaveLoadManager>().cupDataArray = Enumerable.Repeat(" ", 8).ToArray();
        g.AddComponent<SoundControl>();
        g.AddComponent<FeederScript>();
        return g;
    }

    /// <summary>A car: tagged root with its body, its scripts, wheels, dummies and mod parts.</summary>
    static GameObject CarPrefab(Car type, bool ai)
    {
        // The root's tag separates the player's car ("Player") from AI cars ("Enemy").
        GameObject g = new GameObject("Car_" + type) { tag = ai ? "Enemy" : "Player" };
        Rigidbody rb = g.AddComponent<Rigidbody>();
        rb.mass = 10; rb.drag = 1; rb.angularDrag = 16;
        CarMain main = g.AddComponent<CarMain>();
        g.AddComponent<CarDataCard>().racerType = type;
        g.AddComponent<CarSoundScript>();
        g.AddComponent<ThrottleAndSteerControl>();
        g.AddComponent<BoostControl>();
        g.AddComponent<CarCheckPoint>();
        CarModeScript mode = g.AddComponent<CarModeScript>();
        // The body box is 2 wide, 1.5 high and 4 long. Its centre is raised 0.75, so it spans y 0
        // to 1.5 above the car root and z -2 to 2.
        GameObject body = Obj("Body", default(Vector3), g.transform);
        Box(body, new Vector3(2, 1.5f, 4), false, new Vector3(0, 0.75f, 0));
        // The body renderer is kept in paint so that AI cars can hand it to RandomColorScript
        // below.
        Renderer paint = Show(body, "car_" + type);
        CarParts(g, mode);
        main.AICar = ai;
        // Four exhaust points, all at the same spot just behind the body, and all inactive when
        // the car is built.
        main.exhaust = Enumerable.Range(0, 4).Select(i => { GameObject e = Obj("Exhaust" + i, new Vector3(0, 0.4f, -2.1f), g.transform); e.SetActive(false); return e; }).ToArray();
        main.smokey = Obj("Smoke", new Vector3(0, 0, -2), g.transform).AddComponent<ParticleSystem>();
        // Local helper that places a child of the car at height 0.4, with x = -1 for the left and
        // +1 for the right, and z = 1.3 for the front and -1.3 for the rear.
        Transform T(string n, float x, float z) { return Obj(n, new Vector3(x, 0.4f, z), g.transform).transform; }
        main.tireFL = T("TireFL", -1, 1.3f); main.tireFR = T("TireFR", 1, 1.3f); main.tireRL = T("TireRL", -1, -1.3f); main.tireRR = T("TireRR", 1, -1.3f);
        main.tireFLS = T("TireFLS", -1, 1.3f); main.tireFRS = T("TireFRS", 1, 1.3f); main.tireRLS = T("TireRLS", -1, -1.3f); main.tireRRS = T("TireRRS", 1, -1.3f);
        main.tireFLDummy = T("TireFLDummy", -1, 1.3f); main.tireFRDummy = T("TireFRDummy", 1, 1.3f);
        main.targetDummy = T("TargetDummy1", 0, 0);
        main.targetDummy2 = T("TargetDummy2", 0, 0);
        // Parented to targetDummy2, so it moves with that dummy.
        main.targetDummy2Slave = Obj("TargetDummy2Slave", default(Vector3), main.targetDummy2).transform;
        // Only AI cars get the AI controller and random paint. The player's prefab gets neither.
        if (ai)
        {
            g.AddComponent<AICarController>();
            g.AddComponent<RandomColorScript>().rend = new[] { paint };
        }
        return g;
    }

    /// <summary>Four mod parts, eight wheels (the first four for the lower mods) and stop lights.</summary>
    static void CarParts(GameObject car, CarModeScript mode)
    {
        // Four mod parts, all at the same spot 1.6 above the car root, each with its own mod
        // texture.
        mode.carModObjects = Enumerable.Range(0, 4).Select(i => { GameObject m = Obj("Mod" + i, new Vector3(0, 1.6f, 0), car.transform); Show(m, "mod" + i); return m; }).ToArray();
        // i % 2 picks the side (even left at -1, odd right at +1) and i % 4 < 2 picks the front.
        // So wheels 0 to 3 sit front-left, front-right, rear-left and rear-right, and wheels 4 to
        // 7 repeat the same four spots.
        mode.Wheels = Enumerable.Range(0, 8).Select(i => Obj("Wheel" + i, new Vector3(i % 2 == 0 ? -1 : 1, 0.4f, i % 4 < 2 ? 1.3f : -1.3f), car.transform)).ToArray();
        // At z -2.05, just past the body's rear face at -2. The lights start inactive.
        mode.stops = Obj("StopLights", new Vector3(0, 0.8f, -2.05f), car.transform);
        Show(mode.stops, "stop_lights");
        mode.stops.SetActive(false);
    }

    // ---- menus ------------------------------------------------------------------------------------

    static void Intro()
    {
        GameObject cam = Obj("Main Camera");
        Cam(cam, new Vector3(0, 1, -10), Vector3.zero, "MainCamera");
        // The movie player receives the camera object created just above.
        Obj("MoviePlayer").AddComponent<MoviePlayer>()._mainCam = cam;
    }

    static void TipScreen()
    {
        SemiLoaderScript s = Obj("SemiLoader").AddComponent<SemiLoaderScript>();
        s.emptyProgressBar = Tex("progress_empty");
        s.fullProgressBar = Tex("progress_full");
        // Twenty styles, with style 0 named ok and style 19 named text.
        s.guiSkin = Skin("tip", 20, "0=ok", "19=text");
        // Turkish first, then English. The lap-count and menu-image arrays below use the same
        // language order.
        s.ad = new Texture[] { Tex("tip_turkish"), Tex("tip_english") };
        s.toogleScale = V(20, 20);
        Version();
    }

    /// <summary>
    /// Shared by TipScreen and Garage. It reads levelManager, so Register must already have run.
    /// </summary>
    static void Version()
    {
        VersionIndicator v = Obj("VersionIndicator").AddComponent<VersionIndicator>();
        v.versionString = "v1.0";
        v.lManager = levelManager;
    }

    static void Garage()
    {
        Version();
        Cam(Obj("Main Camera"), new Vector3(0, 2, -9), new Vector3(0, 1.2f, 0), "MainCamera");

        // Three display cars, all at the origin, in the same sahin, fiesta, suv order as the car
        // prefabs. Each carries its own mod parts and wheels, and a CarRotation.
        ChangeGarageCars garage = Obj("GarageCars").AddComponent<ChangeGarageCars>();
        garage.cars = new[] { Car.sahin, Car.fiesta, Car.suv }.Select(c =>
        {
            GameObject car = Obj("Garage_" + c, new Vector3(0, 0, 0));
            Box(car, new Vector3(2, 1.5f, 4), false, new Vector3(0, 0.75f, 0));
            Show(car, "car_" + c);
            CarParts(car, car.AddComponent<CarModeScript>());
            car.AddComponent<CarRotation>();
            return car;
        }).ToArray();
        // Parallel to garage.cars: index i holds that car's CarModeScript.
        garage.cModeScripts = garage.cars.Select(c => c.GetComponent<CarModeScript>()).ToArray();

        GameObject menu = Obj("MenuScreen", new Vector3(0, 4, 2));
        Show(menu, "menu_image");
        MenuScreen screen = menu.AddComponent<MenuScreen>();
        screen.cGCars = garage;
        string[] modes = { "practice", "time_attack", "quick_race", "special_events" };
        // Eight images: the four modes in Turkish, then the same four in English. For example,
        // index 5 is menu_time_attack_en.
        screen.menuScreenImages = new[] { "tr", "en" }.SelectMany(l => modes.Select(m => Tex("menu_" + m + "_" + l))).ToArray();
        // Builds the next arrow at x = 3.2 and the previous arrow at x = -3.2, beside the menu
        // image. Each arrow gets a box collider and points back to the menu screen.
        foreach (bool next in new[] { true, false })
        {
            GameObject arrow = Obj(next ? "NextArrow" : "PreviousArrow", new Vector3(next ? 3.2f : -3.2f, 4, 2));
            Box(arrow, new Vector3(1, 1, 0.2f));
            Show(arrow, next ? "arrow_next" : "arrow_previous");
            MenuScreenArrows a = arrow.AddComponent<MenuScreenArrows>();
            a.mScreen = screen;
            a.isNext = next;
        }

        MainMenu main = Obj("MainMenu").AddComponent<MainMenu>();
        // Three styles, named welcome, login and start.
        main.MenuSkin = Skin("menu", 3, "0=welcome", "1=login", "2=start");

        SettingsGUI s = Obj("SettingsGUI").AddComponent<SettingsGUI>();
        s._MainMenu = main;
        // Twenty-three styles, of which six are named and the rest keep their settings-index
        // names.
        s.guiSkin = Skin("settings", 23, "2=title", "14=setting", "19=link", "20=name", "21=fx", "22=settings");
        s.welcomeBar = Tex("welcome_bar"); s.background = Tex("settings_background"); s.tradeMarkImg = Tex("trademark");
        s.nameLabel = "PLAYER NAME";
        s.welcomeBarScale = V(2.5f, 12); s.welcomeBarPos = V(2, 14);
        s.loginTextScale = V(4, 20); s.loginTextPos = V(1.15f, 1);
        s.loginTextureScale = V(16, 16); s.settingsPos = V(0.75f, 1);
        s.settingsScale = V(16, 16); s.loginTexturePos = V(2.5f, 1);
        s.backButScale = V(8, 16); s.backButPos = V(8, 0); s.backButLast = 1.15f;
        s.labelTextPos = V(2, 8); s.nameLabelPos = V(4, 3.5f); s.textFieldScale = V(4, 16); s.textFieldPos = V(1.6f, 3.5f);
        s.languagePos = V(4, 2.6f); s.soundMuteLabelPos = V(4, 2.2f); s.soundMuteToggleScale = V(20, 20); s.soundMuteTogglePos = V(1.6f, 1);
        // Vector2 is a struct, so chained assignments give each field its own copy of the same
        // value.
        s.englishToggleScale = s.turkishToggleScale = V(20, 20); s.englishTogglePos = V(1.6f, 2.6f); s.turkishTogglePos = V(1.3f, 2.6f);
        s.fxLabelPos = V(4, 1.6f); s.fxOffPos = V(1.9f, 1); s.fxLowPos = V(1.45f, 1); s.fxFullPos = V(1.17f, 1);
        s.fxOffLabelPos = V(1.9f, 0.85f); s.fxLowLabelPos = V(1.45f, 1); s.fxFullLabelPos = V(1.17f, 1);
        s.tradeMarkScale = V(6, 12); s.tradeMarkPos = V(1.15f, 8);
        s.webSiteScale = s.infoScale = s.supportScale = V(8, 20);
        s.webSitePos = V(1.6f, 1.4f); s.infoPos = V(1.3f, 1.4f); s.supportPos = V(1.1f, 1.4f);

        // A clickable-looking gear object with a box collider. It holds the SettingsGUI it belongs
        // to.
        GameObject opener = Obj("SettingsOpener", new Vector3(-4, 0.5f, 0));
        Box(opener, new Vector3(1.5f, 1, 1.5f));
        Show(opener, "settings_gear");
        opener.AddComponent<SettingsOpener>().sGUI = s;
    }

    static void LevelSelect()
    {
        LevelSelectionMenu m = Obj("LevelSelectionMenu").AddComponent<LevelSelectionMenu>();
        m.lManager = levelManager;
        m.background = Tex("level_select_background");
        // Twelve cards grouped by car, four mods each. Index = car position in sahin, fiesta, suv
        // times 4, plus the mod. For example, fiesta mod 2 is 1 * 4 + 2 = 6, card_fiesta_mod2.
        m.modsTexture = new[] { Car.sahin, Car.fiesta, Car.suv }.SelectMany(c => Enumerable.Range(0, 4).Select(i => Tex("card_" + c + "_mod" + i))).ToArray();
        m.labelTextPos = V(2, 10); m.backButPos = V(0, 800); m.ButtonScale = V(8, 10); m.backButLast = 1.1f;
        // Twenty styles with twelve renamed. The rest keep names levels0 and onward by index.
        m.guiSkin = Skin("levels", 20, "0=menubutton", "2=title", "4=level", "5=target", "6=targetvalue", "7=trackname",
            "14=locked_overlay", "15=locked", "16=coming_soon", "17=coming_later", "18=postable", "19=loading");
        m.buttonScale = V(4, 9);
        // Each of these holds a single value.
        m.valModTexture = new[] { V(4, -5) }; m.valTrackNames = new[] { V(4, 1) };
        m.valTargetTimeLabel = new[] { V(4, 1) }; m.valTargetTime = new[] { V(4, 1) };
        m.test = 40;
        m.weather = new Texture[] { Tex("icon_day"), Tex("icon_night") };
        // Lap counts 3, 5 and 7 in Turkish, then the same three in English.
        m.lapNo = new Texture[] { Tex("laps3_tr"), Tex("laps5_tr"), Tex("laps7_tr"), Tex("laps3_en"), Tex("laps5_en"), Tex("laps7_en") };
        m.rotationType = new Texture[] { Tex("icon_clockwise"), Tex("icon_counter_clockwise") };
        m.cupImgs = new Texture[] { Tex("cup_gold"), Tex("cup_silver"), Tex("cup_bronze") };
        // Seven messages: English at indices 0 to 2 and Turkish at indices 4 to 6, with index 3
        // between them.
        m.messages = new[]
        {
            "Hold an arrow to drift through the corners.", "Grab the NOS pads for a boost.", "Finish in the target position to unlock the next level.", "",
            "Virajlarda drift için oka basılı tut.", "Hız için NOS pedlerini topla.", "Sonraki etabı açmak için hedef pozisyonda bitir."
        };
        m.practiceIcon = Tex("practice_icon");
        m.emptyProgressBar = Tex("progress_empty");
        m.fullProgressBar = Tex("progress_full");
        m.overlayX = 4; m.overlayY = -2.5f; m.overlayZ = 4;
    }

    // ---- tracks -----------------------------------------------------------------------------------

    /// <summary>A point on the ring, reached after going `degrees` along direction dir from the start.</summary>
    static Vector3 Ring(float degrees, int dir, float radius = R)
    {
        // Negates the angle for dir = 1, so the clockwise direction runs the other way round the
        // circle. For degrees 0, both directions give (R, 0, 0). For 90 with dir 1, a = -π/2 gives
        // (0, 0, -50). With dir -1, it gives (0, 0, 50).
        float a = -dir * degrees * Mathf.Deg2Rad;
        return new Vector3(radius * Mathf.Cos(a), 0, radius * Mathf.Sin(a));
    }

    static Quaternion Heading(float degrees, int dir)
    {
        float a = -dir * degrees * Mathf.Deg2Rad;
        // This vector is the derivative of Ring's position with respect to degrees, so an object
        // faces the way its route advances. For dir 1 at 0°, it faces (0, 0, -1), towards the 90°
        // point at (0, 0, -50).
        return Quaternion.LookRotation(new Vector3(dir * Mathf.Sin(a), 0, -dir * Mathf.Cos(a)), Vector3.up);
    }

    static GameObject Place(string name, float degrees, int dir, Transform parent = null, float radius = R)
    {
        // The ring pose is written in world terms after parenting, so the parent's own transform
        // does not shift it.
        GameObject g = Obj(name, default(Vector3), parent);
        g.transform.position = Ring(degrees, dir, radius);
        g.transform.rotation = Heading(degrees, dir);
        return g;
    }

    /// <summary>One driving direction: its checkpoints (spokes across the ring), AI routes and start nodes.</summary>
    static RotationChangeRoot Direction(string name, int dir, RankingScript rank)
    {
        GameObject root = Obj(name);
        for (int i = 0; i < 8; i++)
        {
            // Eight checkpoints, 45° apart, at 10°, 55° and so on up to 325°. They are named "0"
            // to "7" under the direction's root.
            GameObject cp = Place(i.ToString(), 10 + i * 45, dir, root.transform);
            cp.tag = "checkpoints";
            // The trigger is 90 wide along the object's local x, which runs across the road at
            // that point. It is 4 high and 4 deep, and raised 1 off the ground.
            Box(cp, new Vector3(2 * R - 10, 4, 4), true, new Vector3(0, 1, 0));
            cp.AddComponent<CheckPoint>().rankScript = rank;
        }
        // Three routes at radius R - 6, R and R + 6, which is 44, 50 and 56. Each has 24 waypoints
        // every 15°, from 5° to 350°, and starts at its first waypoint at 5°.
        WayPointLocal[] routes = Enumerable.Range(0, 3).Select(r =>
        {
            WayPointLocal w = Obj("Route" + r, default(Vector3), root.transform).AddComponent<WayPointLocal>();
            w.wayPointArray = Enumerable.Range(0, 24).Select(k => Place("WP" + k, 5 + 15 * k, dir, w.transform, R + (r - 1) * 6).transform).ToArray();
            w.startWayPoint = w.wayPointArray[0];
            return w;
        }).ToArray();
        // Four start nodes at 0°, -8°, -16° and -24°, each one further behind the start point
        // along the direction of travel.
        Transform[] starts = Enumerable.Range(0, 4).Select(k => Place("Start" + k, -8 * k, dir, root.transform).transform).ToArray();
        // Bundles the direction's root object, its three routes and its start nodes for
        // TrackVariationsManager.
        return new RotationChangeRoot { name = name, RotatableObjects = root, wpOptions = routes, startNodes = starts };
    }

    static void Track(bool survival)
    {
        Obj("LevelManagerInit").AddComponent<LevelManagerInit>().lManager = levelManager;
        GeneralInitializer init = Obj("GeneralInitializer").AddComponent<GeneralInitializer>();
        // GeneralInitializer gets the same car prefabs for every track scene, plus the shared
        // target dummy.
        init.playerCars = playerCars; init.aiCars = aiCars; init.targetDummy = targetDummy;
        GameManager gm = Obj("GameManager").AddComponent<GameManager>();
        Timer timer = Obj("Timer").AddComponent<Timer>();
        Obj("FlagManager").AddComponent<FlagManager>().flag = Tex("racing_flag");

        GameObject hud = Obj("InGameGUI");
        InGameGUI gui = hud.AddComponent<InGameGUI>();
        StartLights lights = hud.AddComponent<StartLights>();
        // Five light textures, start_lights_0 to start_lights_4. The lights are tied to the
        // scene's Timer.
        lights.startLightTextures = Texs("start_lights_", 5);
        lights.timer = timer;

        speedometer speedo = Obj("speedometer").AddComponent<speedometer>();
        speedo.SpeedometerSpeedBackground = Tex("speedometer"); speedo.SpeedometerSpeedNeedle = Tex("speedometer_needle");
        tachometer tacho = Obj("tachometer").AddComponent<tachometer>();
        tacho.TachometerBackground = Tex("tachometer"); tacho.TachometerNeedle = Tex("tachometer_needle");
        Obj("FrameManager").AddComponent<FrameManager>().targetFPS = 30;

        GameObject controls = Obj("ControlManager");
        ControlManager cm = controls.AddComponent<ControlManager>();
        cm.gMan = gm;
        // Left and right steering arrows at viewport x 0.12 and 0.88, a quarter of the way up the
        // screen, each 15% of the screen in size. Both start hidden.
        cm.lArrow = GuiTex("LeftArrow", controls.transform, new Vector3(0.12f, 0.25f, 0), new Vector3(0.15f, 0.15f, 1), "arrow_left", false);
        cm.rArrow = GuiTex("RightArrow", controls.transform, new Vector3(0.88f, 0.25f, 0), new Vector3(0.15f, 0.15f, 1), "arrow_right", false);
        cm.steeringWheelBase = GuiTex("SteeringWheelBase", controls.transform, new Vector3(0.5f, 0.2f, 0), Vector3.zero, "wheel_base", false);
        cm.steeringWheelTop = GuiTex("SteeringWheelTop", controls.transform, new Vector3(0.5f, 0.2f, 0), Vector3.zero, "wheel_top", false);
        cm.steeringWheelBase.pixelInset = cm.steeringWheelTop.pixelInset = new Rect(-100, -100, 200, 200);

        GameObject camObj = Obj("Camera");
        // The race camera sits above and beside the 0° point (R, 0, 0), where both directions
        // start, and looks at it. It is tagged "Camera", not MainCamera.
        Camera cam = Cam(camObj, new Vector3(R, 8, 15), new Vector3(R, 0, 0), "Camera");
        camObj.AddComponent<CarSmoothFollow>();
        AutoCameraPerspective auto = camObj.AddComponent<AutoCameraPerspective>();
        auto.camera = cam;
        // Each value is the aspect ratio named in the field, such as 5:4 = 1.25 or 16:9 ≈ 1.778,
        // divided by a number that shrinks as the screen gets wider.
        auto.val5_4 = 1.25f / 70; auto.val4_3 = 1.333f / 68; auto.val3_2 = 1.5f / 64; auto.val16_10 = 1.6f / 62; auto.val16_9 = 1.778f / 58;
        GameObject follow = Obj("FollowCam");
        // A second, untagged camera starts inactive. CameraManager lists the race camera first and
        // this one second.
        Cam(follow, new Vector3(R, 10, 10), new Vector3(R, 0, 0), "Untagged");
        follow.AddComponent<FollowCam>();
        follow.SetActive(false);
        camObj.AddComponent<CameraManager>().cameraArray = new[] { camObj, follow };

        RankingScript rank = Obj("RankingManager").AddComponent<RankingScript>();
        // Only the survival scene has this manager. Elsewhere it is null, both in the HUD's
        // rScript2 and in the call that sets up survival.
        SE_RankingManager seRank = survival ? Obj("SE_RankingManager").AddComponent<SE_RankingManager>() : null;
        Obj("SoundManager").AddComponent<SoundManager>();
        FadeInOutScript fade = Obj("FadeManager").AddComponent<FadeInOutScript>();
        fade.fadeTexture = Tex("fade");
        timer.fMan = fade;
        // Called after the ranking manager, the timer and the fade manager exist, because the HUD
        // stores references to each.
        Hud(gui, rank, seRank, gm, timer);

        TrackVariationsManager tv = Obj("TrackVariationsManager").AddComponent<TrackVariationsManager>();
        WayPointManager wpm = Obj("WayPointManager").AddComponent<WayPointManager>();
        // The variations manager and the waypoint manager each hold the other, and
        // GeneralInitializer holds the variations manager.
        wpm.trVarMan = tv; tv.wpMan = wpm; init.trVarMan = tv;
        // Index 0 is the clockwise root with dir 1, and index 1 is the counter-clockwise root with
        // dir -1. Each root has its own eight checkpoints tied to the same RankingScript.
        tv.wpRootList = new List<RotationChangeRoot> { Direction("Clockwise", 1, rank), Direction("CounterClockwise", -1, rank) };
        // The survival track is driven one way only: its scene keeps the reversed root off.
        if (survival) tv.wpRootList[1].RotatableObjects.SetActive(false);
        GameObject road = Obj("Road");
        Renderer roadRenderer = Show(road, "road");
        // Hands over the road renderer's own sharedMaterial, so a texture placed on it changes the
        // road on screen. The two textures offered are road and road_snow.
        tv.rootList = new List<MaterialChangeNode> { new MaterialChangeNode { changeMat = roadRenderer.sharedMaterial, textureArray = new Texture[] { Tex("road"), Tex("road_snow") } } };
        // Snow at index 0 and rain at index 1. Both particle objects start inactive.
        tv.pSystem = new[] { "SnowParticles", "RainParticles" }.Select(n => { GameObject p = Obj(n, new Vector3(0, 20, 0)); p.SetActive(false); return p.AddComponent<ParticleSystem>(); }).ToArray();
        Obj("LightRealTime", new Vector3(0, 30, 0)).AddComponent<Light>();
        // The snowman hangs under WinterObjects and the street lamps under NightObjects, with the
        // group objects at the origin.
        Show(Obj("SnowMan", new Vector3(0, 0, 0), Obj("WinterObjects").transform), "snowman");
        Show(Obj("StreetLamps", new Vector3(R + 12, 0, 0), Obj("NightObjects").transform), "street_lamps");
        // Two empty lightmap entries.
        LightmapSettings.lightmaps = new[] { new LightmapData(), new LightmapData() };

        // Pads, zones and the moving gate on the ring, for both directions.
        NosBooster pad = Place("NosPad", 100, 1).AddComponent<NosBooster>();
        Box(pad.gameObject, new Vector3(30, 4, 4), true);
        // A second NosBooster 30° further on, flagged as a control area, with a deeper trigger
        // than the pad.
        NosBooster area = Place("NosControlArea", 130, 1).AddComponent<NosBooster>();
        area.isControlArea = true;
        Box(area.gameObject, new Vector3(30, 4, 6), true);
        // A 20-deep trigger at 200° for RandomBrakeController.
        Box(Place("BrakeZone", 200, 1).AddComponent<RandomBrakeController>().gameObject, new Vector3(30, 4, 20), true);
        DynamicPartsPlayer gate = Place("Gate", 280, 1).AddComponent<DynamicPartsPlayer>();
        // Three bars at 282°, at radii 44, 50 and 56, matching the three AI routes. Setting the
        // parent afterwards keeps their world positions.
        gate.gates = Enumerable.Range(0, 3).Select(i => { GameObject b = Place("GateBar" + i, 282, 1, null, R + (i - 1) * 6); b.transform.parent = gate.transform; Show(b, "gate_bar"); return b.transform; }).ToArray();
        // The trigger sits at 265°, 17° before the bars along the clockwise direction. It drives
        // the gate through dynPlayer.
        GameObject gateTrigger = Place("GateTrigger", 265, 1);
        Box(gateTrigger, new Vector3(30, 4, 4), true);
        gateTrigger.AddComponent<GateWPController>().dynPlayer = gate;
        // A solid tyre wall across the ring: no collision response, but a hit and its crash sound.
        Box(Place("TyreWall", 300, 1), new Vector3(2 * R - 10, 2, 1), false, new Vector3(0, 1, 0));
        Decoration();
        // Survival extras need seRank, which is non-null only when survival is true.
        if (survival) Survival(seRank, camObj);
    }

    static void Hud(InGameGUI g, RankingScript rank, SE_RankingManager seRank, GameManager gm, Timer timer)
    {
        g.rScript = rank; g.rScript2 = seRank; g.gMan = gm; g.tMan = timer;
        // Nine styles. Index 6 keeps the name hud6.
        g.inGameSkin = Skin("hud", 9, "0=pause", "1=big", "2=small", "3=time", "4=menu", "5=exit", "7=pause_off", "8=survival_time");
        // Seventeen styles, with six renamed. Names 14 and 16 are both share_off, and 9 and 15 are
        // both share.
        g.endGameSkin = Skin("results", 17, "8=result_button", "9=share", "13=popup", "14=share_off", "15=share", "16=share_off");
        g.burnTireBar = Tex("tyre_bar"); g.burnTireBarFrame = Tex("tyre_bar_frame"); g.burnTire = Tex("burnt_tyre");
        g.bestLastTimeBack = Tex("best_last_back"); g.lapPosBack = Tex("lap_pos_back"); g.currentTimeBack = Tex("time_back");
        g.backGround = Tex("pause_background"); g.endBackUnlock = Tex("unlock_background"); g.endBackImg = Tex("results_background");
        // Gold, silver and bronze cups, with the no-cup image at index 3.
        g.cupsImg = new[] { Tex("cup_gold"), Tex("cup_silver"), Tex("cup_bronze"), Tex("cup_none") };
        // Twelve images, the same count as the level-select mod cards: three cars times four mods.
        g.modsImg = Texs("unlocked_mod", 12);
        g.fbShareBut = Tex("facebook_share");
        g.generalScale = V(6, 12);
        g.pauseButScale = V(16, 16); g.pauseButPos = V(1.05f, 16);
        g.bestLastTimeBackScale = V(4, 14); g.bestLastTimeBackPos = V(6, 1);
        g.currentTimeBackScale = V(4, 14); g.currentTimeBackPos = V(2, 1);
        g.lapPosBackScale = V(5, 14); g.lapPosBackPos = V(1.35f, 1);
        g.currentTimeScale = V(4, 8); g.currentTimePos = V(1, 1);
        g.bestTimeLabelPos = V(12, 1.3f); g.lastTimeLabelPos = V(12, 0.8f); g.bestTimePos = V(4.5f, 1); g.lastTimePos = V(4.5f, 1);
        g.lapLabelPos = V(1.45f, 1); g.lapNumPos = V(1.45f, 0.8f); g.posLabelPos = V(1.2f, 1); g.posNumPos = V(1.2f, 0.8f);
        g.resumeButPos = V(2, 3.5f); g.restartBtnPos = V(2, 2.4f); g.settingsButPos = V(2, 1.8f); g.menuBut2Pos = V(2, 1.45f);
        g.endBackScale = V(1.6f, 2.2f); g.endBackPos = V(2, 3.4f);
        g.cupImgScale = V(8, 8); g.cupImgPos = V(1.6f, 3.4f);
        g.levelText1Pos = V(2, 3.4f); g.levelTextPos = V(2, 0.7f);
        g.goldLabelPos = V(0.6f, 0.5f); g.goldTimePos = V(0.45f, 0.5f); g.silverLabelPos = V(0.6f, 0.42f); g.silverTimePos = V(0.45f, 0.42f);
        g.bronzeLabelPos = V(0.6f, 0.36f); g.bronzeTimePos = V(0.45f, 0.36f); g.yourTimeLabelPos = V(1, 0.42f); g.yourTimePos = V(1, 0.36f);
        // Struct copies again: these six buttons share one scale value, and the five below share
        // one position.
        g.menuButScale = g.restartButScale = g.menuBut3Scale = g.scoresButScale = g.shareButScale = g.nextRaceButScale = V(6, 14);
        g.menuButPos = g.restartButPos = g.menuBut3Pos = g.scoresButPos = g.nextRaceButPos = V(2, 1.12f);
        g.shareButLast = 1.12f;
        g.congratsScale = V(2, 8); g.congratsPos = V(2, 4); g.unlockScale = V(2, 10); g.unlockPos = V(2, 2.8f);
        g.modelTextScale = V(2, 8); g.modelTextPos = V(2, 1.9f); g.modsImgScale = V(5, 8); g.modsImgPos = V(2, 3);
        g.burnTireScale = V(8, 8); g.burnTirePos = V(1.6f, 3.4f);
        g.burnTireBarPos = V(1.7f, 11.25f); g.burnTireBarScale = V(45, 40);
        g.burnTireBarFrameScale = V(1.98f, 40); g.burnTireBarFramePos = V(2.98f, 1);
        g.currentTimeSEScale = V(4, 8); g.currentTimeSEPos = V(1.45f, 1);
    }

    static void Decoration()
    {
        GameObject water = Obj("Water", new Vector3(0, -0.5f, 0));
        Show(water, "water");
        // A flat 10x10 quad with corner vertices at ±5 and UVs from 0 to 1, sitting half a unit
        // below the road.
        water.AddComponent<MeshFilter>().mesh = new Mesh
        {
            vertices = new[] { new Vector3(-5, 0, -5), new Vector3(5, 0, -5), new Vector3(-5, 0, 5), new Vector3(5, 0, 5) },
            uv = new[] { V(0, 0), V(1, 0), V(0, 1), V(1, 1) }
        };
        WaterTextureMover mover = water.AddComponent<WaterTextureMover>();
        // The mover's rate, period and strength.
        mover.rate = 0.5f; mover.period = 1; mover.intesity = 0.05f;
        GameObject flags = Obj("Flags", new Vector3(R + 15, 3, 0));
        Show(flags, "flags");
        flags.AddComponent<AnimatedUVs>();
        GameObject sign = Obj("NeonSign", new Vector3(-R - 15, 3, 0));
        MaterialFlicker flicker = sign.AddComponent<MaterialFlicker>();
        // The first material is the one Show just placed on the sign's renderer. The second is a
        // bare material with no texture.
        flicker.matToFlick1 = Show(sign, "neon_sign").sharedMaterial;
        flicker.matToFlick2 = new Material { name = "neon_glow" };
        GameObject lamp = Obj("ColourLamp", new Vector3(0, 3, R + 15));
        Show(lamp, "colour_lamp");
        SineValueControl sine = lamp.AddComponent<SineValueControl>();
        // Colour range runs from red to blue.
        sine.startCol = new Color(1, 0, 0); sine.endCol = new Color(0, 0, 1);
        GameObject wave = Obj("Wave", new Vector3(0, -0.4f, 0));
        Show(wave, "wave");
        WaveScaleScript w = wave.AddComponent<WaveScaleScript>();
        w.scaleSpeed = 2; w.scaleDir = WaveScaleScript.ScaleDirection.y;
    }

    static void Survival(SE_RankingManager rank, GameObject cam)
    {
        // Barriers sit on a circle of radius R + 20 = 70, outside the 44 to 56 band of the AI
        // routes, at 200°, 250° and 100°.
        GameObject rotator = Obj("RotatingBarrier", Ring(200, 1, R + 20));
        Show(rotator, "barrier");
        Survival_ObjRotator rot = rotator.AddComponent<Survival_ObjRotator>();
        GameObject swinger = Obj("SwingingBarrier", Ring(250, 1, R + 20));
        Show(swinger, "barrier");
        Survival_ObjRotator swing = swinger.AddComponent<Survival_ObjRotator>();
        // Swings only half-way, between 10 and 60.
        swing.isHalfRotate = true; swing.min = 10; swing.max = 60;
        GameObject mover = Obj("SlidingBarrier", Ring(100, 1, R + 20));
        Show(mover, "barrier");
        Survival_ObjectMover move = mover.AddComponent<Survival_ObjectMover>();
        // The end point is 10 units along +x from the barrier's start. The barrier has no parent,
        // so its position is already in world terms.
        move.endPos = mover.transform.position + new Vector3(10, 0, 0);
        // The survival ranking manager receives both rotators and the mover.
        rank.sORotator = new[] { rot, swing };
        rank.sOMover = new[] { move };

        BoostManager boosts = Obj("BoostManager").AddComponent<BoostManager>();
        boosts.BoostSummonRatio = 5;
        // Six power-ups, with tireBooster and bulletTime each appearing twice. Adding the index to
        // the name keeps them distinct, for example PowerUp_tireBooster0 and PowerUp_tireBooster4.
        PowerUps.powerUpType[] types = { PowerUps.powerUpType.tireBooster, PowerUps.powerUpType.nosBooster, PowerUps.powerUpType.lossTire,
            PowerUps.powerUpType.bulletTime, PowerUps.powerUpType.tireBooster, PowerUps.powerUpType.bulletTime };
        boosts.boostNodes = types.Select((t, i) =>
        {
            // Placed at 40 + 55 * i degrees: 40, 95, 150, 205, 260 and 315.
            GameObject p = Place("PowerUp_" + t + i, 40 + 55 * i, 1);
            Box(p, new Vector3(30, 4, 4), true);
            Show(p, "power_up_" + t);
            p.AddComponent<PowerUps>().boosterType = t;
            // All power-ups start inactive and are held in boostNodes.
            p.SetActive(false);
            return p;
        }).ToArray();

        GameObject effects = Obj("EffectsScript");
        // Unlike the steering controls, the bullet-time button is visible from the start, centred
        // near the bottom of the screen at viewport (0.5, 0.12).
        effects.AddComponent<EffectsScript>().guiTexture = GuiTex("BulletTimeButton", effects.transform, new Vector3(0.5f, 0.12f, 0), new Vector3(0.1f, 0.15f, 1), "bullet_time", true);
    }
}
