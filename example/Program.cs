// The start: builds the scene and plays a short solo run as the game's callers would, printing what
// the code computed at each step.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scene scene = new Scene();
        Engine.Frames(1);

        CarManager.instance.ChangeChar(ThemeType.Amazon, 0);
        Print("ChangeChar(Amazon, 0)");

        // CarManager.GameStart runs with the state already at Play; Scene starts it at Main.
        PlayManager.instance.mainState = MainState.Play;
        CarManager.instance.GameStart();
        Engine.Seconds(2);
        Print("GameStart, 2 s");

        // frontTrigger is the Front ComboTrigger under CarManager's combers, and frontZone is the
        // trigger collider tagged ComboTrigger_Front. The five lifts below happen while the
        // trigger is inside that zone.
        scene.frontTrigger.SendMessage("OnTriggerEnter", scene.frontZone);
        for (int i = 1; i <= 5; i++)
        {
            CarManager.instance.Lift(LevelManager.instance.gameMode);
            Engine.Seconds(0.4f);
            Print("Lift " + i + " in the combo zone");
        }
        scene.frontTrigger.SendMessage("OnTriggerExit", scene.frontZone);
        Engine.Seconds(3);
        Print("boost over");

        // Shot instances from pool group 5 sit under the ObjectPool. The first ShotWeapon found
        // there is hit by the solid obstacle tagged Obstacle.
        ShotWeapon shot = ObjectPool.current.GetComponentsInChildren<ShotWeapon>()[0];
        shot.gameObject.SendMessage("OnCollisionEnter", new Collision(scene.obstacle, scene.obstacle.transform.position));
        Engine.Frames(1);
        Print("shot hits an obstacle");

        CarManager.instance.GameOver();
        Engine.Frames(1);
        Print("GameOver");
        Engine.Quit();
    }

    /// <summary>
    /// When a car exists, Scene.CarSpeed moves the engine on 0.1 s, so every Print also advances
    /// the run.
    /// </summary>
    static void Print(string step)
    {
        Transform car = CarManager.instance.PlayerTransform;
        string run = car == null ? "" : string.Format("z {0,6:F1}  speed {1,4:F1}  scale {2:F1}  ",
            car.localPosition.z, Scene.CarSpeed(), car.localScale.x);
        Console.WriteLine("{0,-28} {1}combo {2}  boost {3}  crushed {4}", step, run,
            ComboManager.instance.ComboCnt, ComboManager.instance.state, ScoreManager.instance.crushCnt);
    }
}
