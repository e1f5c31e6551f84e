/*
 * Tests the multiplayer path: joining a room, spawning the car at its slot, starting and ending a
 * multiplayer run, the one-second lift boost, and the shot volley against a rival. StartInRoom
 * prepares the room and both cars and calls MultiStart; tests that need the car moving then call
 * AfterMultiStart. Flying lists the car's multiplayer weapons whose objects are active, and the
 * volley tests watch it empty as the shots return.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MultiplayerTests : SceneTest
{
    /// <summary>
    /// Set by StartInRoom; tests that skip that helper leave it null.
    /// </summary>
    CarAction rival;

    /// <summary>In the room at slot 0 with the Amazon car, multiplayer started but not yet moving.</summary>
    void StartInRoom(Vector3 rivalPosition)
    {
        scene.JoinRoom();
        Cars.ChangeChar(ThemeType.Amazon, 0);
        rival = scene.AddRival(ThemeType.City, 1, rivalPosition);
        PlayManager.instance.mainState = MainState.MultiPlay;
        Cars.MultiStart();
    }

    MultiShotWeapon[] Flying => Car.GetComponent<CarShot>().weaponScripts.Where(w => w.gameObject.activeSelf).ToArray();

    [Fact]
    public void ChangeCharInARoomSpawnsThroughPhotonAtTheSlotsLane()
    {
        scene.JoinRoom();
        // With idArrays[1] set to 2, the car is registered at index 2 of carList and nameList and
        // spawns at x 18.
        MultiManager.instance.idArrays[1] = 2;
        Cars.ChangeChar(ThemeType.City, 0);
        Assert.Equal("Car_City(Clone)", Car.name);
        Assert.Equal(new Vector3(18, 0, 0), Car.position);
        Assert.Equal(35, Cars.multiSpeed);
        Assert.Equal(3, Cars.multiWeaponCnt);
        Assert.Same(Car, MultiPlayManager.instance.carList[2]);
        Assert.Equal("Me", MultiPlayManager.instance.nameList[2]);
    }

    [Fact]
    public void MultiStartRunsAtMultiSpeedAndMultiOverStops()
    {
        StartInRoom(new Vector3(-6, 0, 100));
        Cars.AfterMultiStart();
        // Multiplayer uses the second lifter, the second effecter and the second smoke set, with
        // the first ones off.
        Assert.True(Cars.lifters[1].activeSelf && !Cars.lifters[0].activeSelf && Cars.effecters[1].activeSelf);
        Assert.True(Smoke(1, 0).isPlaying && Action.carSmokes[1].gameObject.activeSelf && !Action.carSmokes[0].gameObject.activeSelf);
        Wait(2);
        Assert.Equal(35, Scene.CarSpeed(), 0.01);

        EnterZone();
        Cars.Lift(LiftDirection.LEFT);
        // MultiOver during a zone lift turns the heading back to RIGHT, keeps the parts attached,
        // clears the combo and leaves the camera where it was.
        Cars.MultiOver();
        Assert.False(UIHPManager.instance.hpUI.activeSelf || Smoke(1, 0).isPlaying);
        Assert.Equal(XDirection.RIGHT, Cars.Direction());
        Assert.Same(Part("Body/UpDown/Anim/Meshs"), Part("Body/UpDown/Anim/Meshs/Part0").parent);
        Assert.Equal(0, Combo.ComboCnt);
        Vector3 camera = CameraManager.instance.transform.position;
        Wait(1);
        Assert.Equal(camera, CameraManager.instance.transform.position);
    }

    [Fact]
    public void MultiLiftInAZoneBoostsForASecond()
    {
        StartInRoom(new Vector3(-6, 0, 100));
        Cars.AfterMultiStart();
        Wait(2);
        EnterZone();
        // A multiplayer lift in a zone boosts at once to speed 50 from the multi speed of 35. The
        // boost ends after one second, and the combo display hides a second after that.
        Cars.Multi_Lift(LiftDirection.LEFT);
        Assert.Equal(XDirection.LEFT, Cars.Direction());
        Assert.Equal(BoostState.On, Combo.state);
        Assert.True(Cars.booster_Multi[0].activeSelf && Combo.multiComboTransform.gameObject.activeSelf);
        Assert.Equal("1", Combo.text_MultiCombo.text);
        Assert.Equal(50, Scene.CarSpeed(), 0.01);
        Wait(1);
        Assert.Equal(BoostState.Off, Combo.state);
        Assert.Equal(35, Scene.CarSpeed(), 0.01);
        Wait(1);
        Assert.False(Combo.multiComboTransform.gameObject.activeSelf);

        EnterZone();
        Cars.Multi_Lift(LiftDirection.RIGHT);
        // Multi_BreakBooster ends a fresh boost at once and restores the multi speed.
        Combo.Multi_BreakBooster();
        Assert.Equal(BoostState.Off, Combo.state);
        Assert.Equal(35, Scene.CarSpeed(), 0.01);
    }

    [Fact]
    public void AVolleyHitsTheRivalBehindAndReturns()
    {
        // With the rival 20 units behind, the aim marker appears between 1.95 s and 2.05 s. By
        // 2.35 s it has given way to the warning marker with the volley in flight.
        StartInRoom(new Vector3(-6, 0, -20));
        Wait(1.95f);
        Assert.False(rival.aimMarker.activeSelf);
        Wait(0.1f);
        Assert.True(rival.aimMarker.activeSelf);
        Wait(0.3f);
        Assert.True(rival.warningMarker.activeSelf);
        Assert.False(rival.aimMarker.activeSelf);
        Assert.NotEmpty(Flying);
        // By 3.35 s every weapon is back under the car, and three of them had rival id 1 as their
        // target.
        Wait(1);
        Assert.Empty(Flying);
        Assert.All(Car.GetComponent<CarShot>().weaponList, w => Assert.Same(Car, w.parent));
        Assert.Equal(3, Car.GetComponent<CarShot>().weaponScripts.Count(w => w.targetID == 1));

        // The check resumes 5 s after the volley (at 2.32 s).
        Wait(3.8f);
        // At 7.15 s the aim is still off, and by 7.45 s it is back, around 2.32 + 5 = 7.32 s.
        Assert.False(rival.aimMarker.activeSelf);
        Wait(0.3f);
        Assert.True(rival.aimMarker.activeSelf);
    }

    [Fact]
    public void AVolleySpreadsAroundStraightBack()
    {
        // Raising the Amazon car's weapon count to 5 before the car spawns gives a five-shot
        // volley.
        CarData.instance.GetCharInfo(ThemeType.Amazon)[0].nowWeaponCnt = 5;
        StartInRoom(new Vector3(-6, 0, -20));
        Wait(4);
        // Each heading is the weapon's rotation applied to forward. The first points straight back
        // with x near 0, and all five have negative z.
        Vector3[] headings = Car.GetComponent<CarShot>().weaponList.Take(5).Select(w => w.rotation * Vector3.forward).ToArray();
        Assert.Equal(0, headings[0].x, 0.001);
        Assert.All(headings, h => Assert.True(h.z < 0));
    }

    [Fact]
    public void ALostTargetDropsTheAimAndTheShot()
    {
        StartInRoom(new Vector3(-6, 0, -20));
        Wait(2.1f);
        Assert.True(rival.aimMarker.activeSelf);
        // Moving the aimed-at rival to 100 units behind makes it lost. Within 0.5 s both markers
        // are off and no weapon is in flight.
        rival.transform.localPosition = new Vector3(-6, 0, -100);
        Wait(0.5f);
        Assert.False(rival.aimMarker.activeSelf || rival.warningMarker.activeSelf);
        Assert.Empty(Flying);
    }
}
