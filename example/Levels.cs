// The host's part, which the engine does from the scenes: builds each level's objects with the
// components and inspector values that the game's scripts need.
using System.Linq;
using UnityEngine;

public static class Levels
{
    /// <summary>
    /// Program clicks each of these rects one pixel inside its top-left corner, and the same values
    /// go to the card and the HUD, so with GUI.matrix left at scale 1 SelectR (540, 600, 200, 80)
    /// takes the click at (541, 601).
    /// </summary>
    public static readonly Rect SelectR = new Rect(540, 600, 200, 80);
    public static readonly Rect PauseButtonR = new Rect(1180, 20, 80, 80);
    public static readonly Rect ResumeR = new Rect(540, 300, 200, 80);
    public static readonly Rect ContinueR = new Rect(700, 650, 200, 80);

    public static void Register()
    {
        // Clearing first stops a second call from listing the levels twice; list order is build
        // order, so LoadLevel(int) and loadedLevel see Splash as 0, Menu 1, Loading 2 and Track1
        // 3.
        Engine.Levels.Clear();
        Engine.Levels.Add(("Splash", Splash));
        Engine.Levels.Add(("Menu", Menu));
        Engine.Levels.Add(("Loading", Loading));
        Engine.Levels.Add(("Track1", Track1));
    }

    static GameObject Make(string name, bool active = true)
    {
        // An inactive object is skipped by GameObject.Find, by SendMessage and by each frame's
        // Start, Update and OnGUI calls until it is set active.
        GameObject made = new GameObject(name);
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// Each call gives a new skin whose customStyles has ten empty entries, indexes 0 to 9.
    /// </summary>
    static GUISkin Skin() => new GUISkin { customStyles = Enumerable.Range(0, 10).Select(i => new GUIStyle()).ToArray() };

    static Texture2D Tex(string name) => new Texture2D { name = name };

    static UILabel Label(string name, string text, bool active = true)
    {
        UILabel label = Make(name, active).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    /// <summary>The objects that live in every level of the game: services and the main camera.</summary>
    static void Common()
    {
        Make("PlayServices").AddComponent<PlayServices>();
        Make("AdMobManager").AddComponent<AdService>();
        Make("Interstitial Ad").AddComponent<AdService>();
        // The tag and the enabled Camera make Camera.main return this object, which gets every
        // button's "Click"; ClickSound then plays the AudioSource on this same object.
        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<ClickSound>();
        camera.AddComponent<BlurEffect>().enabled = false;
    }

    public static void Splash()
    {
        // Splash skips Common, so Camera.main is null in this level.
        Make("Awake").AddComponent<StayAwake>();
        SplashScreen splash = Make("Splash").AddComponent<SplashScreen>();
        splash.background = Tex("Background");
        splash.guiSkin = Skin();
    }

    static GameObject Card(string track, int xp, bool active)
    {
        TrackGUI card = Make(track + " card", active).AddComponent<TrackGUI>();
        card.TrackName = track;
        card.myXP = xp;
        card.Track = Tex(track);
        card.Lock = Tex("Lock");
        card.PrizeTex = Tex("Prizes");
        card.Money = new[] { 500, 300, 100 };
        card.XP = new[] { 100, 60, 20 };
        card.mySkin = Skin();
        card.SelectR = SelectR;
        card.LoadTrack = "Track1";
        return card.gameObject;
    }

    public static void Menu()
    {
        Common();
        // Array order is carousel order: Track1's card at 0 starts active and Track2's at 1
        // inactive, and both cards load "Track1".
        Make("Carousel").AddComponent<TrackManager>().TrackInUse = new[] { Card("Track1", 0, true), Card("Track2", 1000, false) };
        CreditManager credits = Make("Credits").AddComponent<CreditManager>();
        // CreditManager.Start writes the saved "Credits" into this label on the first frame, so it
        // must be set here; with nothing saved it reads "0".
        credits.CreditsLabel = credits.gameObject.AddComponent<UILabel>();
        TrackLocked buy = Make("Track2 button").AddComponent<TrackLocked>();
        buy.TrackName = "Track2";
        buy.TrackPrice = 300;
        buy.locked = true;
        buy.creditManager = credits.gameObject;
        buy.LockedGUI = Label("Track2 lock", "LOCKED").gameObject;
        buy.PriceTag = Label("Track2 price", "300 CREDITS").gameObject;
        buy.BuyNowLabel = Label("Track2 buy", "BUY NOW");
        buy.TrackText = "PLAY TRACK 2";
        // Only Track1's race is built, so the bought track plays it too.
        buy.NextLevel = "Track1";
    }

    public static void Loading()
    {
        // Loading.Start loads the saved "NextLevel" on the level's first frame, so this level is
        // gone at the end of the Step after the one that built it.
        Make("Loading").AddComponent<Loading>();
    }

    static Transform Point(float x, float z)
    {
        Transform point = Make("WayPoint").transform;
        point.position = new Vector3(x, 0f, z);
        return point;
    }

    public static void Track1()
    {
        Common();
        // The square has sides of 40, so a lap is 160 units; the player starts 10 units behind
        // WayPoints[0], and MotoBike_01 counts a lap at each arrival there, so lap 1 comes after
        // only 10 units.
        Transform[] points = { Point(0, 0), Point(0, 40), Point(40, 40), Point(40, 0) };
        GameObject[] enemies = new[] { "MotoEnemy_A", "MotoEnemy_B", "MotoEnemy_C" }.Select((name, i) =>
        {
            GameObject enemy = Make(name);
            enemy.tag = "Enemy";
            // Enemy i starts at x = 2i + 2 with TopSpeed 22 + i: MotoEnemy_C gets (6, 0, -8) and
            // 24.
            enemy.transform.position = new Vector3(2f * i + 2f, 0f, -8f);
            // Program sends this Collider with OnTriggerEnter to the Corner and Back objects.
            enemy.AddComponent<Collider>();
            AI_Bike ai = enemy.AddComponent<AI_Bike>();
            ai.WayPoints = points;
            ai.TopSpeed = 22f + i;
            return enemy;
        }).ToArray();

        GameObject player = Make("Player");
        player.transform.position = new Vector3(0f, 0f, -10f);
        player.AddComponent<MotoBike_01>().WayPoints = points;
        player.AddComponent<AudioSource>();
        player.AddComponent<Animation>();
        player.AddComponent<StartAnim>();
        myPosition hud = player.AddComponent<myPosition>();
        // Disabled, the HUD gets no Start, Update or OnGUI, yet still receives the bike's
        // SendMessage calls, which the stub makes whether or not a component is enabled.
        hud.enabled = false;
        hud.mySkin = Skin();
        hud.Names = new[] { "Rossi", "Marquez", "Lorenzo", "Pedrosa", "Stoner" };
        hud.Bikes = new GameObject[3];
        hud.PauseButtonR = PauseButtonR;
        hud.ResumeR = ResumeR;
        hud.ContinueR = ContinueR;
        hud.Pos1R = new Rect(400, 200, 480, 60);
        hud.Pos2R = new Rect(400, 280, 480, 60);
        hud.Pos3R = new Rect(400, 360, 480, 60);
        hud.Pos4R = new Rect(400, 440, 480, 60);
        hud.PosTex = Tex("Position");
        hud.LapsTex = Tex("Laps");
        hud.Speedometer = Tex("Speedometer");
        hud.SpeedTex = Tex("Speed");
        hud.PausedTex = Tex("Paused");
        hud.FinishTex = Tex("Finish");
        hud.StatsTex = Tex("Results");

        // Inactive at first, so GameObject.Find("Race UI") and the RaceTimer's Update miss it
        // until something activates it.
        UILabel timer = Label("Race UI", "", false);
        timer.gameObject.AddComponent<RaceTimer>().TimerLabel = timer;
        GameObject starterObject = Make("Starter");
        Starter starter = starterObject.AddComponent<Starter>();
        starter.myCam = starterObject.AddComponent<Camera>();
        starterObject.AddComponent<AudioListener>();
        // The stub's Animation indexer reads this table, so the clip length must be set before the
        // clip's state is read.
        starterObject.AddComponent<Animation>().clipLengths["CamIntro"] = 2f;
        starter.CamAnim = "CamIntro";
        starter.countMax = 3;
        starter.LabelsObjs = new[] { "GO!", "1", "2", "3" }.Select(text => Label("Count " + text, text, false).gameObject).ToArray();
        starter.Enemy = enemies;
        starter.Player = player;
        // This Find works only because Common, called first, has already made the active Main
        // Camera.
        starter.FollowCamera = GameObject.Find("Main Camera");
        starter.UITimer = timer.GetComponent<RaceTimer>();
        starter.UIContents = new[] { timer.gameObject };

        // Inactive, so GameObject.Find misses it; Program turns it on through Engine.Objects.
        GameObject pauseMenu = Make("Pause menu", false);
        foreach (string button in new[] { "Resume", "Restart", "Exit" })
        {
            PauseButtons pause = Make(button).AddComponent<PauseButtons>();
            // Each button object has exactly one of the three flags set.
            pause.isResume = button == "Resume";
            pause.isRestart = button == "Restart";
            pause.isExit = button == "Exit";
            pause.MainContents = new[] { timer.gameObject };
            pause.PauseMenu = pauseMenu;
        }
        Make("Corner").AddComponent<TriggerSpeed>();
        Make("Back").AddComponent<backTrigger>();
        GameObject rock = Make("Rock");
        rock.AddComponent<SM_randomRotation>();
        rock.AddComponent<SM_randomScale>();
        Make("Windmill").AddComponent<SM_rotateThis>();
    }
}
