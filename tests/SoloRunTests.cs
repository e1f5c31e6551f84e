/*
 * Covers a solo run of the player car from spawn to removal. The tests cover ChangeChar swapping
 * cars, GameStart attaching the rig and easing to speed, lifts and combos, slowdowns, mode
 * changes, invincibility, game over, auto drive, the dash and weapon cleanup. Each test sets up
 * the car through the shared helpers, moves simulated time with Wait or Engine.Frames, and checks
 * transforms, speeds and active flags at times that bracket each change.
 */
using UnityEngine;
using Xunit;

public class SoloRunTests : SceneTest
{
    [Fact]
    public void ChangeCharReplacesTheCarAndItsBrokenParts()
    {
        Cars.ChangeChar(ThemeType.Amazon, 0);
        GameObject first = Car.gameObject;
        Transform part = Part("Body/UpDown/Anim/Meshs/Part0");
        // A solo car spawns at x 6 as a child of the CarManager, tagged Player and with 4 HP.
        Assert.Equal(new Vector3(6, 0, 0), Car.localPosition);
        Assert.Same(Cars.transform, Car.parent);
        Assert.True(first.CompareTag("Player") && Action.isShot);
        Assert.Equal(4, UIHPManager.instance.hp);
        Action.Die();

        Player.instance.charStars[1].stars[0] = 2;
        Cars.ChangeChar(ThemeType.City, 0);
        // The switch destroys the old car and its parts. Unity reports them as null only after a
        // frame.
        Engine.Frames(1);
        Assert.True(first == null && part == null);
        Assert.Equal("Car_City(Clone)", Car.name);
        Assert.False(Action.isShot);
    }

    [Fact]
    public void GameStartAttachesTheRigAndEasesToBaseSpeed()
    {
        Run();
        Assert.Same(Car, Cars.lifterParent.parent);
        Assert.Same(Part("Body/UpDown/Anim"), Cars.effecterParent.parent);
        Assert.Same(Part("Body/UpDown"), Cars.combers.parent);
        Assert.True(Cars.lifters[0].activeSelf && !Cars.lifters[1].activeSelf && !Cars.effecters[1].activeSelf);
        Assert.True(Smoke(0, 0).isPlaying);
        Assert.Equal(0.15f, Part("Body/Lines/Line0").GetComponent<LineRenderer>().startWidth);
        Assert.True(UIHPManager.instance.hpUI.activeSelf && !UIHPManager.instance.isInvincible);

        Wait(1.5f);
        // After 1.5 s of easing up, the car has covered 30 units, an average of 20 per second, and
        // now runs at the base 30.
        Assert.Equal(30, Car.localPosition.z, 0.01);
        Assert.Equal(30, Scene.CarSpeed(), 0.01);
        // The scroller follows in Update, before this frame's move.
        Assert.Equal(Car.localPosition.z, Cars.scroller.localPosition.z, 0.61);
        // The camera sits 8 up and 15 behind the UpDown body.
        Assert.Equal(Part("Body/UpDown").position + new Vector3(0, 8, -15), CameraManager.instance.transform.position);
    }

    [Fact]
    public void LiftTiltsTheBodyAndCountsCombosOnlyInAZone()
    {
        Run();
        Transform anim = Part("Body/UpDown/Anim");
        // Lift with a game mode switches the side: first LEFT with a 30° roll, then RIGHT. In Far
        // mode it also pitches -30 and sets nowLift to 1, and outside a zone no combo is counted.
        Cars.Lift(GameMode.Forward);
        Assert.Equal(XDirection.LEFT, Cars.Direction());
        Assert.True(anim.localRotation == Quaternion.Euler(0, 0, 30));
        Cars.Lift(GameMode.Forward);
        Assert.Equal(XDirection.RIGHT, Cars.Direction());
        Cars.Lift(GameMode.Far);
        Assert.Equal(1, Action.nowLift);
        Assert.True(anim.localRotation == Quaternion.Euler(-30, 0, -30));
        Assert.Equal(0, Combo.ComboCnt);

        EnterZone();
        Cars.Lift(LiftDirection.LEFT);
        Assert.Equal(XDirection.LEFT, Cars.Direction());
        Assert.Equal(1, Combo.ComboCnt);
    }

    [Theory]
    [InlineData(MainState.Play, GameMode.Forward, 22.5f)]
    [InlineData(MainState.MultiPlay, GameMode.Forward, 7.5f)]
    [InlineData(MainState.Play, GameMode.Backward, 37.5f)]
    public void DecreaseSpeedCoversAShareOfTheSpeedThenResumes(MainState state, GameMode mode, float distance)
    {
        // Full speed would cover 45 units in 1.5 s. DecreaseSpeed covers 22.5 in solo Forward, 7.5
        // in MultiPlay and 37.5 in Backward, that is a half, a sixth and five sixths, and the
        // speed is back at 30 by then.
        Run();
        Wait(2);
        PlayManager.instance.mainState = state;
        LevelManager.instance.gameMode = mode;
        float z = Car.localPosition.z;
        Cars.DecreaseSpeed();
        Wait(1.5f);
        Assert.Equal(distance, Car.localPosition.z - z, 0.01);
        Assert.Equal(30, Scene.CarSpeed(), 0.01);
    }

    [Fact]
    public void ChangeModeSetsSmokeAndHeading()
    {
        Run();
        LevelManager.instance.gameMode = GameMode.Backward;
        // Backward mode stops the first smoke and sets nowLift to 1. Far mode after a left lift
        // restarts the smoke and turns the heading back to RIGHT.
        Cars.ChangeMode(GameMode.Backward);
        Assert.False(Smoke(0, 0).isPlaying);
        Assert.Equal(1, Action.nowLift);

        LevelManager.instance.gameMode = GameMode.Far;
        Cars.Lift(LiftDirection.LEFT);
        Cars.ChangeMode(GameMode.Far);
        Assert.True(Smoke(0, 0).isPlaying);
        Assert.Equal(XDirection.RIGHT, Cars.Direction());
    }

    [Fact]
    public void InvincibleLastsTwoSeconds()
    {
        Run();
        Cars.IsInvincibleOn();
        // Invincibility ends between 1.9 s and 2.1 s after it is switched on.
        Wait(1.9f);
        Assert.True(Car.GetComponent<CarCollider>().isInvincible);
        Wait(0.2f);
        Assert.False(Car.GetComponent<CarCollider>().isInvincible);
    }

    [Fact]
    public void GameOverBreaksTheCarAndTakesTheRigBack()
    {
        Run();
        EnterZone();
        Cars.Lift(LiftDirection.LEFT);
        // The zone lift adds one combo, and 2.5 s lets the first shot fire while the combo is
        // still inside its 3 s window, so GameOver can be seen clearing both.
        Wait(2.5f);
        Transform part = Part("Body/UpDown/Anim/Meshs/Part0");
        Cars.GameOver();
        Engine.Frames(1);
        Assert.True(part.parent == null && !part.GetComponent<Rigidbody>().isKinematic);
        Assert.False(Smoke(0, 0).isPlaying);
        Assert.Same(Cars.transform, Cars.lifterParent.parent);
        Assert.Same(Cars.transform, Cars.combers.parent);
        Assert.Equal(0, Combo.ComboCnt);
        // After game over the camera moves to 20 above and 20 behind the body, and no shot is
        // added over the next 3 s.
        Assert.Equal(Part("Body").position + new Vector3(0, 20, -20), CameraManager.instance.transform.position);
        int shots = Shots.Length;
        Wait(3);
        Assert.Equal(shots, Shots.Length);
    }

    [Fact]
    public void AutoDriveRunsSlowAndIgnoresCombos()
    {
        Cars.ChangeChar(ThemeType.Amazon, 0);
        PlayManager.instance.mainState = MainState.AutoDrive;
        Cars.AutoDriveStart();
        Assert.Same(Car, Cars.lifterParent.parent);
        Assert.True(Smoke(0, 0).isPlaying && UIHPManager.instance.isInvincible);
        Wait(2);
        // Auto drive settles at 10, a third of the 30 base speed, stays invincible and drops
        // combos.
        Assert.Equal(10, Scene.CarSpeed(), 0.01);
        Combo.AddCombo();
        Assert.Equal(0, Combo.ComboCnt);

        Transform part = Part("Body/UpDown/Anim/Meshs/Part0");
        // AutoDriveOver breaks Part0 off and stops the smoke like GameOver, and it takes back the
        // lifter rig.
        Cars.AutoDriveOver();
        Assert.True(part.parent == null && !Smoke(0, 0).isPlaying);
        Assert.Same(Cars.transform, Cars.lifterParent.parent);
    }

    [Fact]
    public void DashFollowsThePathThenRunsAtBaseSpeed()
    {
        Cars.ChangeChar(ThemeType.Amazon, 0);
        PlayManager.instance.mainState = MainState.Play;
        Cars.DashStart();
        Cars.AfterDashStart();
        Cars.Move(MoveState.Dash, true);
        // The dash shows the second solo booster.
        Assert.True(Cars.booster_Solo[1].activeSelf);
        Wait(2.5f);
        // OutCubic at a quarter of the 10 s path: 1 - 0.75^3 of its 300 units.
        Assert.Equal(300 * (1 - 0.421875), Car.localPosition.z, 0.1);
        Wait(2.6f);
        Assert.Equal(30, Scene.CarSpeed(), 0.01);
    }

    [Fact]
    public void RemovingTheCarReturnsItsWeaponsToThePool()
    {
        Cars.ChangeChar(ThemeType.Amazon, 0);
        CarShot shot = Car.GetComponent<CarShot>();
        // DestoryChar keeps the 12 weapons: each one is returned inactive to the pool rather than
        // removed with the car.
        Cars.DestoryChar();
        Assert.True(Car == null);
        Assert.Equal(12, shot.weaponList.Count);
        Assert.All(shot.weaponList, w => Assert.True(w != null && w.parent == ObjectPool.current.transform && !w.gameObject.activeSelf));

        Cars.ChangeChar(ThemeType.Amazon, 0);
        // DelayDestroyCar(1) removes the car between 0.9 s and 1.1 s.
        Cars.DelayDestroyCar(1);
        Wait(0.9f);
        Assert.True(Car != null);
        Wait(0.2f);
        Assert.True(Car == null);
    }
}
