/*
 * Builds a small world on the stub engine and drives it. BuildScene makes ground, a trigger lake,
 * a player with its abilities, the on-screen buttons and the map singletons. Main then presses
 * buttons, steps until the player passes set z values, and prints a state line at each moment.
 * Each Report also advances one frame through Speed, so printing moves the simulation on. The run
 * ends with 40-point bites until Health reaches zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class GameScene
{
    public Player player;
    public Health health;
    public MoveAbility move;
    public PathFindAbility pathFind;
    public Ability attack;
    public WaterSurfAbility waterSurf;
    public ParticleSystem splash;
    public AdditionalControls controls;
    public ControlsButton forwardButton;
    public ControlsButton backwardButton;
    public ControlsButton sprintButton;
    public AdsControl ads;
    public Renderer mapMark;
    public Home home;
}

public static class Program
{
    /// <summary>
    /// Fixed step for every Engine.Step here, so the 5000-frame limit in StepUntil is 100 simulated
    /// seconds.
    /// </summary>
    public const float FrameTime = 0.02f;

    public static GameScene BuildScene(string sceneName = "game", EffectType splashEffect = EffectType.Repeat, AdditionalControls.ControlsOption controlsToUse = AdditionalControls.ControlsOption.Both)
    {
        // Loading first marks every earlier GameObject destroyed and empties the list, so each
        // build, as in the tests, starts from an empty world.
        SceneManager.LoadScene(sceneName);
        var scene = new GameScene();

        var ground = Add<BoxCollider>("Ground", null);
        // The box is one unit high and centred half a unit down, so its top sits at -0.5 + 0.5 =
        // 0, where Move stops a falling player.
        ground.center = new Vector3(0, -0.5f, 0);
        ground.size = new Vector3(100, 1, 100);
        var lake = Add<BoxCollider>("Lake", null);
        lake.gameObject.layer = LayerMask.NameToLayer("Water");
        lake.transform.position = new Vector3(0, 0, 5);
        lake.size = new Vector3(6, 1, 4);
        // The lake spans x -3..3 and z 3..7. As a trigger it never holds the player up in Move,
        // while its Water layer still lets masked raycasts find it.
        lake.isTrigger = true;

        var player = new GameObject("Player", typeof(CharacterController));
        // The player stays inactive until every child and field is set, so Player's Awake and the
        // ability wiring run at SetActive(true) and see the finished setup, EffectsController list
        // included.
        player.SetActive(false);
        scene.health = Add<Health>("Health", player.transform);
        scene.move = Add<MoveAbility>("Move", player.transform);
        scene.pathFind = Add<PathFindAbility>("PathFind", player.transform);
        scene.attack = Add<Ability>("Attack", player.transform);
        scene.waterSurf = Add<WaterSurfAbility>("WaterSurf", player.transform);
        scene.waterSurf.layerMask = 1 << LayerMask.NameToLayer("Water");
        scene.waterSurf.abilitiesToDeactivate = new[] { scene.attack };
        scene.splash = Add<ParticleSystem>("Splash", player.transform);
        scene.splash.Play(true);
        scene.player = player.AddComponent<Player>();
        player.AddComponent<EffectsController>().abilities = new List<EffectsAbility>
        {
            new EffectsAbility { ability = scene.waterSurf, particle = scene.splash, effectType = splashEffect }
        };
        player.SetActive(true);

        var controls = new GameObject("Controls");
        controls.SetActive(false);
        scene.forwardButton = Add<ControlsButton>("ForwardButton", controls.transform);
        scene.forwardButton.forward = true;
        scene.backwardButton = Add<ControlsButton>("BackwardButton", controls.transform);
        // This button is not under Controls, so AdditionalControls reaches it only through its
        // sprintButton field.
        scene.sprintButton = Add<ControlsButton>("SprintButton", null);
        scene.sprintButton.forward = true;
        scene.controls = controls.AddComponent<AdditionalControls>();
        scene.controls.sprintButton = scene.sprintButton;
        scene.controls.controlsToUse = controlsToUse;
        controls.SetActive(true);

        scene.ads = Add<AdsControl>("AdsControl", null);
        Add<MissionManager>("MissionManager", null);
        Add<MapController>("MapController", null);
        scene.mapMark = Add<Renderer>("MapMark", null);
        // Renderer.material copies sharedMaterial, so there must be a material to copy from.
        scene.mapMark.sharedMaterial = new Material();
        Add<GamePrefabs>("GamePrefabs", null).mapMark = scene.mapMark.gameObject;
        Add<MapLegendController>("MapLegendController", null);
        scene.home = Add<Home>("Home", null);
        scene.home.transform.position = new Vector3(20, 0, -10);
        return scene;
    }

    /// <summary>
    /// On an active parent or no parent, the component's Awake runs at once; under an inactive
    /// parent it waits for activation.
    /// </summary>
    static T Add<T>(string name, Transform parent) where T : Component
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// done is checked before each frame, so a condition that is already true steps nothing; 5000
    /// frames without it throw.
    /// </summary>
    public static void StepUntil(Func<bool> done)
    {
        for (var frame = 0; !done(); frame++)
        {
            if (frame == 5000)
                throw new TimeoutException("The scene never reached the expected state.");
            Engine.Step(FrameTime);
        }
    }

    /// <summary>
    /// Steps one frame and returns the z velocity: a move of 0.08 along z in 0.02 s gives 4.
    /// </summary>
    public static float Speed(GameScene scene)
    {
        var z = scene.player.transform.position.z;
        Engine.Step(FrameTime);
        return (scene.player.transform.position.z - z) / FrameTime;
    }

    static void Report(GameScene scene, string moment)
    {
        // Arguments are evaluated left to right, so position is read before Speed steps a frame
        // and the later values after it.
        Console.WriteLine("{0}: position {1}, speed {2:F2}, axis {3}, attack active {4}, gravity {5}, rotateToGround {6}, splash {7}",
            moment, scene.player.transform.position, Speed(scene), scene.controls.axisValue, scene.attack.active, scene.player.useGravity,
            scene.move.rotateToGround, scene.splash.gameObject.activeSelf ? (scene.splash.isPlaying ? "playing" : "stopped") : "hidden");
    }

    public static void Main()
    {
        var scene = BuildScene();
        Engine.Step(FrameTime);
        Report(scene, "Start");
        // Prints the first Renderer under Home with its name and parent; CreateMapMark names its
        // copies after the legend type and parents them to the target.
        var home = scene.home.GetComponentInChildren<Renderer>();
        Console.WriteLine("Map mark '{0}' at {1}, under {2}", home.gameObject.name, home.transform.position, home.transform.parent.gameObject.name);

        scene.forwardButton.OnPointerDown(new PointerEventData());
        Report(scene, "Forward held");
        StepUntil(() => scene.player.transform.position.z > 5);
        Report(scene, "In the lake");
        StepUntil(() => scene.player.transform.position.z > 9);
        Report(scene, "Out of the lake");
        scene.forwardButton.OnPointerUp(new PointerEventData());
        Report(scene, "Forward released");
        scene.backwardButton.OnPointerDown(new PointerEventData());
        Report(scene, "Backward held");
        scene.backwardButton.OnPointerUp(new PointerEventData());
        scene.sprintButton.OnPointerDown(new PointerEventData());
        Report(scene, "Sprint held");
        scene.sprintButton.OnPointerUp(new PointerEventData());
        Report(scene, "Sprint released");

        // Damage ignores hits at zero, so 100 falls to 60, then 20, then -20 clamped to 0 on the
        // third bite, which ends the loop.
        for (var hit = 1; scene.health.health > 0; hit++)
        {
            Console.WriteLine("Shark bites for 40 (bite {0})", hit);
            scene.health.Damage(40, "Shark");
        }
    }
}
