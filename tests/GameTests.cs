// One test a job of the game, played on the stand-in engine with the example's levels, then the
// rules those jobs rest on.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Each test starts from a reset engine with the levels registered again, and both static prize
    /// arrays set back to null. Values left over from an earlier test would otherwise leak in,
    /// because myMoney and myXp are static and persist across test instances.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        Levels.Register();
        myPosition.myMoney = myPosition.myXp = null;
    }

    /// <summary>
    /// Loads the level and then steps the engine with zero elapsed time. The locked-card test looks
    /// up the carousel right after Load, so the level's objects must be findable before any time
    /// passes.
    /// </summary>
    static void Load(string level)
    {
        Application.LoadLevel(level);
        Engine.Step(0f);
    }

    /// <summary>
    /// Advances the engine in fixed frames of 0.125 s, eight per second. For example, Run(0.5f)
    /// gives 4 frames and Run(0.125f) gives exactly 1. A duration that is not a multiple of 0.125
    /// rounds up to the next whole frame.
    /// </summary>
    static void Run(float seconds)
    {
        for (int frame = 0; frame < seconds * 8; frame++) Engine.Step(0.125f);
    }

    /// <summary>
    /// Puts the click point one unit inside the button's x/y corner, then runs a single frame so
    /// the click can be handled.
    /// </summary>
    static void Click(Rect button)
    {
        Engine.ClickPoint = new Vector3(button.x + 1, button.y + 1, 0);
        Run(0.125f);
    }

    /// <summary>
    /// First throws when no object has the name, so a missing object fails the test at the lookup.
    /// </summary>
    static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);

    static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();

    /// <summary>
    /// Returns the straight-line distance the bike covers in one 0.125 s frame. The corner and back
    /// tests compare this per-frame distance.
    /// </summary>
    static float Moved(GameObject bike)
    {
        Vector3 before = bike.transform.position;
        Run(0.125f);
        Vector3 step = bike.transform.position - before;
        return (float)System.Math.Sqrt(step.x * step.x + step.y * step.y + step.z * step.z);
    }

    /// <summary>Enemies A and B riding far from any waypoint; B is tagged otherwise.</summary>
    static GameObject[] RidingEnemies()
    {
        Load("Track1");
        GameObject[] bikes = { Find("MotoEnemy_A"), Find("MotoEnemy_B") };
        // Only A keeps its tag, so B shows what happens to a rider the triggers ignore.
        bikes[1].tag = "Untagged";
        foreach (GameObject bike in bikes)
        {
            bike.transform.position = new Vector3(0, 0, -100);
            bike.SendMessage("EnableControls");
        }
        // 32 frames of riding come before the caller fires any trigger.
        Run(4f);
        return bikes;
    }

    [Fact]
    public void SplashBlinksItsPromptAndAnOngoingTouchOrTheMouseOpensTheMenu()
    {
        Load("Splash");
        // After 4 frames the prompt is drawn over the background. Two frames later it is gone,
        // which is the blink.
        Run(0.5f);
        Assert.Equal(new[] { "[Background]", "TAP SCREEN TO CONTINUE..." }, Engine.Drawn);
        Run(0.25f);
        Assert.DoesNotContain("TAP SCREEN TO CONTINUE...", Engine.Drawn);
        // Touches that ended or were cancelled must not leave the splash. Only a touch in its
        // Began phase, or the held mouse button, loads the menu.
        Input.touches = new[] { new Touch { phase = TouchPhase.Ended }, new Touch { phase = TouchPhase.Canceled } };
        Run(0.125f);
        Assert.Equal("Splash", Application.loadedLevelName);
        Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
        Run(0.125f);
        Assert.Equal("Menu", Application.loadedLevelName);
        Input.touches = new Touch[0];
        Load("Splash");
        Input.mouseButton0 = true;
        Run(0.125f);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void StayAwakeKeepsTheScreenOn()
    {
        Load("Splash");
        Run(0.125f);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    }

    [Fact]
    public void SceneryTurnsOnceScalesEvenlyAndSpins()
    {
        Load("Track1");
        Run(0.125f);
        Transform rock = Find("Rock").transform;
        Vector3 turned = rock.eulerAngles;
        // The scenery gets only a y rotation, with x and z left at zero, and one scale factor in
        // [1, 2] on all three axes.
        Assert.InRange(turned.y, -360f, 360f);
        Assert.Equal((0f, 0f), (turned.x, turned.z));
        Assert.InRange(rock.localScale.x, 1f, 2f);
        Assert.Equal(rock.localScale, new Vector3(rock.localScale.x, rock.localScale.x, rock.localScale.x));
        // Seven more frames leave the rock's angles exactly as they were, so the turn happens once
        // and not every frame.
        Run(0.875f);
        Assert.Equal(turned, rock.eulerAngles);
        Assert.Equal(new Vector3(90f, 0f, 0f), Find("Windmill").transform.eulerAngles);
    }

    [Fact]
    public void CarouselShowsOneTrackAndWrapsBothWays()
    {
        Load("Menu");
        Run(0.125f);
        // Back from the first card wraps around to the last, Track2. fwd from there wraps around
        // to Track1.
        Find("Carousel").SendMessage("Back");
        Assert.False(Find("Track1 card").activeSelf);
        Assert.True(Find("Track2 card").activeSelf);
        Find("Carousel").SendMessage("fwd");
        Assert.True(Find("Track1 card").activeSelf);
        Assert.False(Find("Track2 card").activeSelf);
    }

    [Fact]
    public void TrackCardShowsItsPrizesAndItsSelectButtonHandsThemToTheRace()
    {
        Load("Menu");
        Run(0.125f);
        Assert.Equal("Unlocked", PlayerPrefs.GetString("Track1"));
        Assert.Contains("UnlockTracker", Get<PlayServices>("PlayServices").received);
        // Prizes are drawn for first, second and third place, in that order.
        Assert.Equal(new[] { "$ 500  XP: 100", "$ 300  XP: 60", "$ 100  XP: 20" }, Engine.Drawn.Where(d => d.StartsWith("$")));
        AudioSource click = Get<AudioSource>("Main Camera");
        // Selecting the card plays the click sound, loads Track1, and copies the card's prize
        // arrays into the static fields that the race pays out from.
        Click(Levels.SelectR);
        Assert.True(click.isPlaying);
        Assert.Equal("Track1", Application.loadedLevelName);
        Assert.Equal(new[] { 500, 300, 100 }, myPosition.myMoney);
        Assert.Equal(new[] { 100, 60, 20 }, myPosition.myXp);
    }

    [Fact]
    public void LockedCardHasNoSelectButtonUntilThePlayerHasTheXP()
    {
        Load("Menu");
        Find("Carousel").SendMessage("fwd");
        Run(0.125f);
        // Track2 needs 1000 XP. While it is locked, the select button's rectangle does nothing and
        // the menu stays loaded.
        Assert.Equal("Locked", PlayerPrefs.GetString("Track2"));
        Assert.Contains("To Unlock: \n1000 XP Needed", Engine.Drawn);
        Click(Levels.SelectR);
        Assert.Equal("Menu", Application.loadedLevelName);
        // With the XP saved, reloading the menu unlocks Track2. Its select button then loads the
        // Track1 scene.
        PlayerPrefs.SetInt("XP", 1000);
        Load("Menu");
        Find("Carousel").SendMessage("fwd");
        Run(0.125f);
        Assert.Equal("Unlocked", PlayerPrefs.GetString("Track2"));
        Assert.DoesNotContain("[Lock]", Engine.Drawn);
        Click(Levels.SelectR);
        Assert.Equal("Track1", Application.loadedLevelName);
    }

    [Fact]
    public void LockedTrackIsBoughtWithCreditsAtLeastItsPriceThenPlaysThroughLoading()
    {
        // At 299 credits the purchase is refused and nothing changes. At exactly 300 it succeeds,
        // and the balance drops to 0 with the label updated.
        PlayerPrefs.SetInt("Credits", 299);
        Load("Menu");
        Run(0.125f);
        GameObject button = Find("Track2 button");
        button.SendMessage("OnClick");
        Assert.Equal(299, PlayerPrefs.GetInt("Credits"));
        Assert.NotEqual("Unlocked", PlayerPrefs.GetString("Track2"));
        Assert.True(Find("Track2 lock").activeSelf);
        PlayerPrefs.SetInt("Credits", 300);
        button.SendMessage("OnClick");
        Assert.Equal("Unlocked", PlayerPrefs.GetString("Track2"));
        Assert.Equal(0, PlayerPrefs.GetInt("Credits"));
        Assert.Equal("0", Get<UILabel>("Credits").text);
        Assert.False(Find("Track2 lock").activeSelf || Find("Track2 price").activeSelf);
        Assert.Equal("PLAY TRACK 2", Get<UILabel>("Track2 buy").text);
        // Once the track is bought, the same button plays it. It first puts the time scale back to
        // 1, then goes through Loading for one frame before Track1.
        Time.timeScale = 0.5f;
        button.SendMessage("OnClick");
        Assert.Equal(1f, Time.timeScale);
        Run(0.125f);
        Assert.Equal("Loading", Application.loadedLevelName);
        Run(0.125f);
        Assert.Equal("Track1", Application.loadedLevelName);
    }

    [Fact]
    public void StarterRunsTheIntroCountsDownAndHandsOverTheRace()
    {
        Load("Track1");
        // Throttle is held from the start to check that nothing moves before the countdown ends.
        Input.axes["Vertical"] = 1f;
        // Timeline: at 1 s the main camera is still off. At 2.25 s it has taken over from the
        // starter camera and Count 3 is showing.
        Run(1f);
        Assert.False(Get<Camera>("Main Camera").enabled);
        Run(1.25f);
        Assert.True(Get<Camera>("Main Camera").enabled && Get<AudioListener>("Main Camera").enabled);
        Assert.False(Get<Camera>("Starter").enabled);
        Assert.Null(Get<AudioListener>("Starter"));
        Assert.Equal(new[] { "Count 3" }, Engine.Objects.Where(o => o.activeSelf && o.name.StartsWith("Count")).Select(o => o.name));
        Assert.False(Find("Race UI").activeSelf);
        // At 4.25 s Count 1 shows and the race UI is active but its clock is empty. Enemy A is
        // still at its start.
        Run(2f);
        Assert.Equal(new[] { "Count 1" }, Engine.Objects.Where(o => o.activeSelf && o.name.StartsWith("Count")).Select(o => o.name));
        Assert.True(Find("Race UI").activeSelf);
        Assert.Equal("", Get<UILabel>("Race UI").text);
        Assert.Equal(new Vector3(2f, 0f, -8f), Find("MotoEnemy_A").transform.position);
        // By 6.25 s the starter object is gone, both the enemy and the player have moved, and the
        // clock reads one tenth of a second.
        Run(2f);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Starter");
        Assert.NotEqual(new Vector3(2f, 0f, -8f), Find("MotoEnemy_A").transform.position);
        Assert.NotEqual(new Vector3(0f, 0f, -10f), Find("Player").transform.position);
        Assert.True(Get<myPosition>("Player").enabled);
        Assert.Equal("00:00.1", Get<UILabel>("Race UI").text);
    }

    [Fact]
    public void RiderMountsThenQueuesTheDriveAnimations()
    {
        Load("Track1");
        Run(0.125f);
        Animation rider = Get<Animation>("Player");
        Assert.Equal(new[] { "MountBike" }, rider.played);
        // After the mount, DriveStart and DriveLoop are queued in that order within 3.5 s.
        Run(3.5f);
        Assert.Equal(new[] { "MountBike", "DriveStart", "DriveLoop" }, rider.played);
    }

    [Fact]
    public void RaceEndsAtLapFiveWithResultsAPayoutAndTheBestTime()
    {
        Load("Menu");
        Run(0.125f);
        Click(Levels.SelectR);
        Input.axes["Vertical"] = 1f;
        myPosition hud = Get<myPosition>("Player");
        while (hud.myLap < 5 && Time.time < 60f) Run(0.125f);
        Assert.Contains("[Finish]", Engine.Drawn);
        string time = hud.timeCounter;
        // With the throttle released, the clock must stay at the finish time, and the speed read
        // at 1.5 s is 30.
        Input.axes["Vertical"] = 0f;
        Run(1.5f);
        Assert.Equal(time, hud.timeCounter);
        Assert.Equal(30, MotoBike_01.mySpeed);
        Assert.Equal(new[] { "[Results]", "You\t\t\t\t\t" + time, "Rossi", "Lorenzo", "Stoner" }, Engine.Drawn);
        // 500 credits and 100 XP are the first-place prizes from the selected card. The scores go
        // to the services, and with no earlier best, this time becomes MyScore.
        Assert.Equal((500, 100), (PlayerPrefs.GetInt("Credits"), PlayerPrefs.GetInt("XP")));
        Assert.Equal(new[] { "UnlockStarter", "SubmitScores " + hud.TimeMiliSec }, Get<PlayServices>("PlayServices").received);
        Assert.Equal(hud.TimeMiliSec, PlayerPrefs.GetInt("MyScore"));
        Click(Levels.ContinueR);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void HudPausesOnItsButtonAndOnTheBackKeyOnlyOnAndroid()
    {
        Load("Track1");
        Run(6.5f);
        // Escape is ignored on the default platform. Only once the platform is Android does it
        // pause, setting time scale to 0, pausing audio and turning on the blur.
        Input.keysDown.Add(KeyCode.Escape);
        Run(0.125f);
        Assert.Equal(1f, Time.timeScale);
        Application.platform = RuntimePlatform.Android;
        Input.keysDown.Add(KeyCode.Escape);
        Run(0.125f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause && Camera.main.GetComponent<BlurEffect>().enabled);
        Assert.Contains("[Paused]", Engine.Drawn);
        string clock = Get<UILabel>("Race UI").text;
        // One second while paused leaves the race clock text unchanged.
        Run(1f);
        Assert.Equal(clock, Get<UILabel>("Race UI").text);
        Click(Levels.ResumeR);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause || Camera.main.GetComponent<BlurEffect>().enabled);
        Click(Levels.PauseButtonR);
        Assert.Equal(0f, Time.timeScale);
        myPosition hud = Get<myPosition>("Player");
        AdService ads = Get<AdService>("AdMobManager");
        // The main-menu rectangle is set first so the click has a known place to land. Leaving
        // through it shows one ad and loads the menu.
        hud.MainMenuR = new Rect(540, 500, 200, 80);
        Click(hud.MainMenuR);
        Assert.Equal(new[] { "ad" }, ads.shown);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void PositionComesFromTheWaypointsOfTheRiders()
    {
        Load("Track1");
        Get<myPosition>("Player").enabled = true;
        Run(0.125f);
        // Player position counts the riders ahead by waypoint, with B fixed at 4. With A at 6 and
        // C at 2, waypoint 9 beats all three (1st), 5 beats B and C (2nd), 3 beats only C (3rd),
        // and 1 beats none (4th). The last two rows swap A and C and give the same places.
        Get<AI_Bike>("MotoEnemy_B").myWayPoint = 4;
        foreach ((int a, int c, int waypoints, int position) in new[] { (6, 2, 9, 1), (6, 2, 5, 2), (6, 2, 3, 3), (6, 2, 1, 4), (2, 6, 5, 2), (2, 6, 3, 3) })
        {
            Get<AI_Bike>("MotoEnemy_A").myWayPoint = a;
            Get<AI_Bike>("MotoEnemy_C").myWayPoint = c;
            Get<MotoBike_01>("Player").myWayPoint = waypoints;
            Run(0.125f);
            Assert.Equal(position, Get<myPosition>("Player").Position);
        }
    }

    [Fact]
    public void PayoutIsByPositionOnceAndOnlyALowerTimeIsKept()
    {
        Load("Track1");
        myPosition hud = Get<myPosition>("Player");
        hud.enabled = true;
        Run(0.125f);
        myPosition.myXp = new[] { 100, 60, 20 };
        myPosition.myMoney = new[] { 500, 300, 100 };
        PlayerPrefs.SetInt("MyScore", 6000);
        hud.Position = 2;
        hud.TimeMiliSec = 5000;
        // Calling AddPoints twice pays second place only once, 300 credits and 60 XP. 5000
        // replaces the saved 6000 because it is lower.
        hud.AddPoints();
        hud.AddPoints();
        Assert.Equal((300, 60, 5000), (PlayerPrefs.GetInt("Credits"), PlayerPrefs.GetInt("XP"), PlayerPrefs.GetInt("MyScore")));
        // With once set again, fourth place with a slower 7000 changes no balance and no best
        // time. Only the single 5000 submission is sent.
        hud.once = true;
        hud.Position = 4;
        hud.TimeMiliSec = 7000;
        hud.AddPoints();
        Assert.Equal((300, 60, 5000), (PlayerPrefs.GetInt("Credits"), PlayerPrefs.GetInt("XP"), PlayerPrefs.GetInt("MyScore")));
        Assert.Equal(new[] { "SubmitScores 5000" }, Get<PlayServices>("PlayServices").received);
    }

    [Fact]
    public void PauseMenuResumesRestartsAndExitsThroughLoading()
    {
        Load("Track1");
        Run(0.125f);
        // The pause state is set up by hand here, so Resume is tested apart from the HUD.
        Find("Race UI").SetActive(false);
        Find("Pause menu").SetActive(true);
        Time.timeScale = 0f;
        AudioListener.pause = true;
        Find("Resume").SendMessage("OnClick");
        Assert.True(Find("Race UI").activeSelf);
        Assert.False(Find("Pause menu").activeSelf || AudioListener.pause);
        Assert.Equal(1f, Time.timeScale);
        // Restart goes through Loading and then Track1. Exit shows the banner ad at once and
        // reaches the menu after two frames.
        Find("Restart").SendMessage("OnClick");
        Run(0.125f);
        Assert.Equal("Loading", Application.loadedLevelName);
        Run(0.25f);
        Assert.Equal("Track1", Application.loadedLevelName);
        Find("Exit").SendMessage("OnClick");
        Assert.Equal(new[] { "banner" }, Get<AdService>("Interstitial Ad").shown);
        Run(0.25f);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void CornerTriggerSlowsEnemiesIntoTheTurnAndIgnoresOtherTags()
    {
        GameObject[] bikes = RidingEnemies();
        foreach (GameObject bike in bikes) Find("Corner").SendMessage("OnTriggerEnter", bike.GetComponent<Collider>());
        // Entering the corner brings tagged A down below 0.1 units a frame, while untagged B still
        // covers more than 2.5. After 16 more frames, A moves 1 unit a frame, to 3 decimals.
        Assert.True(Moved(bikes[0]) < 0.1f);
        Assert.True(Moved(bikes[1]) > 2.5f);
        Run(2f);
        Assert.Equal(1f, Moved(bikes[0]), 3);
    }

    [Fact]
    public void BackTriggerStopsEnemiesForGoodAndIgnoresOtherTags()
    {
        GameObject[] bikes = RidingEnemies();
        foreach (GameObject bike in bikes) Find("Back").SendMessage("OnTriggerEnter", bike.GetComponent<Collider>());
        // Unlike the corner, the back trigger leaves A at zero movement even after eight frames,
        // while B rides on.
        Run(1f);
        Assert.Equal(0f, Moved(bikes[0]));
        Assert.True(Moved(bikes[1]) > 2.5f);
    }
}
