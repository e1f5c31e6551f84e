/*
 * Base for the scene test classes: it creates a Scene per test, advances one frame in the
 * constructor, and offers shortcuts to the managers, the player car and its parts. It also
 * provides helpers to wait, start a solo run, enter a combo zone and add combos. The tests share
 * static manager instances, so the assembly runs them one at a time.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh example scene, one frame in.</summary>
public abstract class SceneTest
{
    protected readonly Scene scene = new Scene();

    protected SceneTest() => Engine.Frames(1);

    protected static CarManager Cars => CarManager.instance;
    protected static ComboManager Combo => ComboManager.instance;
    protected static Transform Car => Cars.PlayerTransform;
    protected static CarAction Action => Car.GetComponent<CarAction>();
    /// <summary>
    /// GetComponentsInChildren skips inactive objects by default, so this lists only the shots
    /// currently out of the pool.
    /// </summary>
    protected static ShotWeapon[] Shots => ObjectPool.current.GetComponentsInChildren<ShotWeapon>();

    protected static void Wait(float seconds) => Engine.Seconds(seconds);

    protected static Transform Part(string path)
    {
        Transform t = Car;
        // Each slash-separated name is looked up one level below the previous one. An unknown name
        // leaves t null, and the next lookup throws.
        foreach (string name in path.Split('/')) t = t.FindChild(name);
        return t;
    }

    protected static ParticleSystem Smoke(int smoke, int index) => Action.carSmokes[smoke].particleSystems[index];

    /// <summary>A solo run of the Amazon car in this state.</summary>
    protected static void Run(MainState state = MainState.Play)
    {
        Cars.ChangeChar(ThemeType.Amazon, 0);
        PlayManager.instance.mainState = state;
        Cars.GameStart();
    }

    protected void EnterZone() => scene.frontTrigger.SendMessage("OnTriggerEnter", scene.frontZone);

    protected static void AddCombos(int count)
    {
        for (int i = 0; i < count; i++) Combo.AddCombo();
    }
}
