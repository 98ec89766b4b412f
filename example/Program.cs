// The start: plays the engine's host and the player, no more. Each scene is built in code with the
// real scripts (there are no scene files here), frames run at 1/60 s, and one level is played from
// level selection to the result screen and the next level's load.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Game
{
    /// <summary>
    /// One frame's length. Run steps time in these units, and tests pass it to run exactly one
    /// frame.
    /// </summary>
    public const float frame = 1f / 60;

    // What the open scene holds, as the scene's own references would.
    public static LevelSelection levelSelection;
    /// <summary>
    /// Filled by the Build methods and overwritten only when the scene that makes them is built.
    /// After a scene change, the references to the other scenes' objects still point to objects the
    /// engine has dropped.
    /// </summary>
    public static GameObject excavator, truck, mudDetector, truckDetector;
    public static ControlsManager controls;
    public static CraneControlsController crane;
    public static MudController mud;
    public static SmoothFollowArrow follow;
    public static SmoothFollowArrow1 follow1;
    public static CameraConfigureScript cameraConfigure;
    public static HudCameraScript hud;
    public static GameOver gameOver;

    /// <summary>
    /// The first argument names the level to press; Level1 is used when none is given.
    /// </summary>
    public static void Main(string[] args) => Play(args.Length > 0 ? args[0] : "Level1");

    public static void Play(string level)
    {
        Open("LevelSelection");
        Console.WriteLine("Level selection: UnlockedLevel " + PlayerPrefs.GetInt("UnlockedLevel") + ", pressing " + level);
        levelSelection.LoadLevel(level);
        // If the press did not lead to a load, nothing has been requested, and the host reports a
        // locked level and stops.
        if (Engine.requested == null)
        {
            Console.WriteLine(level + " is locked");
            return;
        }
        // The requested scene opens at the end of this frame; its scripts wake and start in the
        // first frame of the next Run.
        Run(frame);
        Console.WriteLine("Loaded " + Engine.scene);
        // Three 10 s stretches, 30 s of driving in all, each printing the HUD timer.
        for (int i = 0; i < 3; i++)
        {
            Run(10);
            Console.WriteLine("Driving, time " + hud.timeText.text);
        }
        controls.VehicleToCrane();
        Console.WriteLine("Crane button pressed, crane controls shown: " + controls.controls[11].activeSelf);
        // The stub keeps an axis at its last value, so it must be set back to 0 by hand to release
        // the joystick.
        CrossPlatformInputManager.SetAxis("Vertical_crane", 1);
        Run(1);
        CrossPlatformInputManager.SetAxis("Vertical_crane", 0);
        // One frame at rest, so the controller sees the axis back at 0 before the boom angle is
        // read.
        Run(frame);
        Console.WriteLine("Boom held for 1 s, boom angle " + crane.boom.transform.localEulerAngles.x);
        // Mud comes before truck: the load must be picked up before touching the truck can drop
        // it.
        Touch(mudDetector);
        Console.WriteLine("Bucket touches the mud, load shown: " + crane.bucket.transform.GetChild(0).gameObject.activeSelf);
        Touch(truckDetector);
        Console.WriteLine("Bucket touches the truck, truck load shown: " + truckDetector.transform.parent.GetComponent<MeshRenderer>().enabled);
        // Up to 60 waits of 5 s, 300 s in all. The loop ends once the result scene is open, and
        // Run itself stops mid-wait at that change.
        for (int i = 0; i < 60 && Engine.scene != "Game Over"; i++)
        {
            Console.WriteLine("Waiting, time " + hud.timeText.text);
            Run(5);
        }
        // Run stops in the frame that opened Game Over, so this frame is the one in which its
        // scripts wake and start.
        Run(frame);
        // First throws if no result panel is active.
        Console.WriteLine("Loaded " + Engine.scene + ": " + new[] { gameOver.levelComplete, gameOver.timeUp, gameOver.crash, gameOver.levelSkippedpanel }.First(p => p.activeSelf).name);
        Console.WriteLine("Time" + gameOver.timeTxt.text + ", earning" + gameOver.totalEarningTxt.text + ", TotalEarning " + PlayerPrefs.GetInt("TotalEarning") + ", UnlockedLevel " + PlayerPrefs.GetInt("UnlockedLevel"));
        // The Next button stays hidden after the last level, as the level 20 test expects.
        if (!gameOver.nextButton.activeSelf) return;
        gameOver.NextBtnFun();
        Console.WriteLine("Next pressed");
        // Next waits about 2 s for an ad before loading, and 5 s covers that.
        Run(5);
        Console.WriteLine("Loaded " + Engine.scene);
    }

    /// <summary>Opens a scene and runs its first frame, in which its scripts wake and start.</summary>
    public static void Open(string scene)
    {
        // Set before every open, so the engine builds each later requested scene with this host as
        // well.
        Engine.BuildScene = Build;
        Engine.Open(scene);
        Run(frame);
    }

    /// <summary>Runs frames for the given seconds or until another scene opens.</summary>
    public static void Run(float seconds)
    {
        var scene = Engine.scene;
        // Starting at half a frame keeps float rounding from adding or dropping a frame. With
        // seconds = 1, t runs 0.5/60, 1.5/60 … 59.5/60, which is 60 frames; with seconds = frame
        // it runs exactly one.
        for (float t = frame / 2; t < seconds && Engine.scene == scene; t += frame) Engine.Frame(frame);
    }

    /// <summary>The physics engine's part: the bucket load's trigger touches a detector.</summary>
    public static void Touch(GameObject detector) => mud.gameObject.SendMessage("OnTriggerEnter", detector.GetComponent<Collider>());

    /// <summary>
    /// LevelSelection is tested first because its name also starts with "Level"; every other name
    /// starting with Level builds the same level scene.
    /// </summary>
    public static void Build(string scene)
    {
        if (scene == "LevelSelection") BuildLevelSelection();
        else if (scene.StartsWith("Level")) BuildLevel();
        else if (scene == "Game Over") BuildGameOver();
        else Console.WriteLine(scene + " is not part of this example");
    }

    static void BuildLevelSelection()
    {
        // Button i stands for level i + 1, and each one has a Lock child.
        levelSelection = Make("LevelSelection").AddComponent<LevelSelection>();
        levelSelection.loading = Make("Loading", active: false);
        levelSelection.levelButton = new Button[20];
        for (int i = 0; i < 20; i++)
        {
            var button = Make("Level" + (i + 1));
            Make("Lock", button);
            levelSelection.levelButton[i] = button.AddComponent<Button>();
        }
    }

    static void BuildLevel()
    {
        excavator = Make("Excavator");
        excavator.AddComponent<Rigidbody>();
        excavator.AddComponent<RCC_CarControllerV3>();
        controls = excavator.AddComponent<ControlsManager>();
        controls.controls = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            // Driving mode: the crane controls 0 to 5 and 11 hidden; ControlsManager shows 10.
            controls.controls[i] = Make("Control" + i, active: i != 4 && i != 5 && i < 10);
            // Images are enabled only from index 4 up. Controls 0 to 3 stay active with their
            // images off, 4 and 5 are inactive with images on, and 10 and 11 start inactive. The
            // tests expect the crane switch to turn control 0's image on.
            controls.controls[i].AddComponent<Image>().enabled = i > 3;
        }
        crane = excavator.AddComponent<CraneControlsController>();
        // Each joint is the child of the one before it, from cab to bucket.
        crane.cab = Make("Cab", excavator);
        crane.boom = Make("Boom", crane.cab);
        crane.dipper = Make("Dipper", crane.boom);
        crane.bucket = Make("Bucket", crane.dipper);
        // Starts inactive; the tests expect it to be on while a crane axis moves and off after a
        // frame at rest.
        crane.excavatorSound = Make("ExcavatorSound", excavator, false);
        // With speed 30, a full axis turns a joint 6° in 0.2 s. An axis of 0.05 is below
        // inputValue and moves nothing.
        crane.speed = 30;
        crane.inputValue = 0.1f;
        // Made in this order, Mud is the bucket's child 0 and Arrow its child 1, which is what
        // Play and the tests read through GetChild.
        Make("Mud", crane.bucket, false);
        Make("Arrow", crane.bucket);
        // Game.Touch sends OnTriggerEnter to this object's components, so MudController must sit
        // here next to the collider.
        var load = Make("BucketLoad", crane.bucket);
        load.AddComponent<Collider>();
        mud = load.AddComponent<MudController>();
        mud.cameraSlider = Make("CameraSlider");
        // Found through GetComponentInChildren on the load in the tests.
        Make("Dust", load).AddComponent<ParticleSystem>();
        mudDetector = Make("MudDetector", tag: "MudDetector");
        mudDetector.AddComponent<Collider>();

        truck = Make("Truck");
        truck.transform.position = new Vector3(8, 0, 0);
        // Frozen and undriven until the drop, after which the tests expect no constraints and the
        // truck's controller on.
        truck.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        truck.AddComponent<RCC_CarControllerV3>().enabled = false;
        var truckLoad = Make("TruckLoad", truck);
        // Hidden until the drop shows the load in the truck.
        truckLoad.AddComponent<MeshRenderer>().enabled = false;
        // As TruckLoad's child, the detector's parent is what Play reads to check the truck load's
        // renderer.
        truckDetector = Make("TruckDetector", truckLoad, tag: "TruckDetector");
        truckDetector.AddComponent<Collider>();

        // The MainCamera tag is what Camera.main searches for.
        var camera = Make("Main Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        follow = camera.AddComponent<SmoothFollowArrow>();
        follow.target = excavator.transform;
        follow.distance = 10;
        follow.height = 5;
        follow1 = camera.AddComponent<SmoothFollowArrow1>();
        follow1.target = truck.transform;
        // Starts off; the tests expect the drop to turn it on in place of follow, and it takes its
        // distance and height from CameraConfigure.
        follow1.enabled = false;
        cameraConfigure = Make("CameraConfigure").AddComponent<CameraConfigureScript>();
        cameraConfigure.distance = 12;
        cameraConfigure.height = 6;

        hud = Make("HUD").AddComponent<HudCameraScript>();
        hud.timeText = Make("TimeText").AddComponent<Text>();
        hud.pauseMenu = Make("PauseMenu", active: false);
        hud.skipbtn = Make("SkipButton", active: false);
        hud.loading = Make("Loading", active: false);
        hud.Vehicle = excavator;
    }

    static void BuildGameOver()
    {
        gameOver = Make("GameOver").AddComponent<GameOver>();
        gameOver.levelComplete = Make("LevelComplete", active: false);
        gameOver.timeUp = Make("TimeUp", active: false);
        gameOver.crash = Make("Crash", active: false);
        gameOver.levelSkippedpanel = Make("LevelSkipped", active: false);
        gameOver.levelskiptext = Make("LevelSkipText").AddComponent<Text>();
        gameOver.timeTxt = Make("TimeText").AddComponent<Text>();
        gameOver.totalEarningTxt = Make("EarningText").AddComponent<Text>();
        // Every panel and the Next button start hidden, so an active one shows the script's
        // choice.
        gameOver.nextButton = Make("NextButton", active: false);
        gameOver.loading = Make("Loading", active: false);
        gameOver.rateNowPanel = Make("RateNowPanel", active: false);
        gameOver.areYouEnjoying = Make("AreYouEnjoying", gameOver.rateNowPanel);
        // Inside the rate panel, the question is shown first and the rate button is hidden.
        gameOver.rateNow = Make("RateNow", gameOver.rateNowPanel, false);
    }

    /// <summary>
    /// The "Untagged" default matches GameObject's own default tag.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        // A null parent leaves the object at the root; the Transform.parent setter accepts null.
        made.transform.parent = parent?.transform;
        made.SetActive(active);
        return made;
    }
}
