/*
 * Drives the player's car and a rival through the shared scene to check the car's attached parts:
 * periodic solo shots taken from the object pool, their hits on obstacles, broken mesh parts that
 * detach and return, headlights, wheel lines and the rank number. Each test moves simulated time
 * with Wait or Engine.Frames and then reads positions, active flags and rigidbody state. Most
 * timings bracket an event by a small margin on either side.
 */
using UnityEngine;
using Xunit;

public class CarPartsTests : SceneTest
{
    [Fact]
    public void SoloShotsRiseAboveTheCarEveryThreeSeconds()
    {
        Run();
        // The first shot must come between 1.9 s and 2.1 s after GameStart, and the second one
        // three seconds later, by 5.1 s.
        Wait(1.9f);
        Assert.Empty(Shots);
        Wait(0.2f);
        ShotWeapon shot = Assert.Single(Shots);
        // The shot spawns 3 units above the car, within 0.01, and flies along +z in the default
        // mode.
        Assert.Equal(3, shot.transform.position.y - Car.position.y, 0.01);
        Assert.True(shot.GetComponent<Rigidbody>().velocity.z > 0);
        Wait(3);
        Assert.Equal(2, Shots.Length);

        Cars.GameOver();
        // At 8.1 s the first shot, fired near 2 s, has passed its 5 s life. The second, fired near
        // 5 s, is still flying, and a third shot near 8 s would have raised the count.
        Wait(3);
        // The first shot has gone back to the pool; no new one came.
        Assert.Single(Shots);
    }

    [Fact]
    public void BackwardShotsFlyBack()
    {
        Run();
        // The mode changes after GameStart, and the shot fired later still flies along -z.
        LevelManager.instance.gameMode = GameMode.Backward;
        Wait(2.1f);
        Assert.True(Assert.Single(Shots).GetComponent<Rigidbody>().velocity.z < 0);
    }

    [Fact]
    public void AShotKnocksAnObstacleAwayAndScores()
    {
        Run();
        Wait(2.1f);
        ShotWeapon shot = Shots[0];
        Vector3 contact = new Vector3(6, 1, 70);
        // SendMessage calls the shot's OnCollisionEnter directly, so the hit does not wait on
        // physics steps.
        shot.gameObject.SendMessage("OnCollisionEnter", new Collision(scene.obstacle, contact));
        Assert.True(scene.obstacle.attachedRigidbody.velocity != Vector3.zero && !scene.obstacle.enabled);
        ParticleSystem effect = Assert.Single(ObjectPool.current.GetComponentsInChildren<ParticleSystem>());
        // The hit effect is placed 3 up and 3 ahead of the contact point, so a contact at (6, 1,
        // 70) puts it at (6, 4, 73).
        Assert.Equal(contact + new Vector3(0, 3, 3), effect.transform.position);
        Assert.Equal(1, ScoreManager.instance.crushCnt);
        Assert.Equal(1, Combo.ComboCnt);
        Assert.False(shot.gameObject.activeSelf);

        // Pausing the combo stops its three-second break timer from resetting ComboCnt during the
        // next Wait, so the second hit can raise the count to 2.
        Combo.Pause(true);
        Wait(3);
        // At 5.1 s the second shot is the only active one, because the first went inactive on its
        // hit.
        Shots[0].gameObject.SendMessage("OnCollisionEnter", new Collision(scene.obstacleExp, contact));
        // Unlike the plain obstacle, the obstacleExp collider stays enabled, yet the hit still
        // adds to the crush count and the combo.
        Assert.True(scene.obstacleExp.enabled);
        Assert.Equal(2, ScoreManager.instance.crushCnt);
        Assert.Equal(2, Combo.ComboCnt);
        Assert.Empty(Shots);
    }

    [Fact]
    public void AnUnusedShotReturnsAfterFiveSeconds()
    {
        Run();
        Wait(2.1f);
        ShotWeapon shot = Shots[0];
        // The shot appears near 2.1 s. It is still active 4.8 s later and inactive by 5 s, which
        // matches a five-second life.
        Wait(4.8f);
        Assert.True(shot.gameObject.activeSelf);
        Wait(0.2f);
        Assert.False(shot.gameObject.activeSelf);
    }

    [Fact]
    public void BrokenPartsFlyOffAndComeBack()
    {
        Cars.ChangeChar(ThemeType.Amazon, 0);
        CarHPMesh mesh = Car.GetComponent<CarHPMesh>();
        Transform meshs = Part("Body/UpDown/Anim/Meshs");
        // FindChild is Unity's older name for Transform.Find, and it looks only at direct
        // children.
        Transform part0 = meshs.FindChild("Part0"), part1 = meshs.FindChild("Part1");
        Vector3 rest = part1.localPosition;
        // With arguments (0, 1) only Part0 breaks off: it loses its parent, turns non-kinematic
        // and moves at 15 or more along z, while Part1 stays attached.
        mesh.ActiveMesh(0, 1);
        Assert.True(part0.parent == null && !part0.GetComponent<Rigidbody>().isKinematic);
        Assert.True(part0.GetComponent<Rigidbody>().velocity.z >= 15);
        Assert.Same(meshs, part1.parent);

        // Going back with (1, 0) reparents Part0 at once and makes it kinematic again. It then
        // moves back to its place at (0, 1, -1.5) within about a second.
        mesh.ActiveMesh(1, 0);
        Assert.Same(meshs, part0.parent);
        Assert.True(part0.GetComponent<Rigidbody>().isKinematic);
        Wait(1);
        Assert.Equal(new Vector3(0, 1, -1.5f), part0.localPosition);

        mesh.ActiveMesh(0, 2);
        // Reset removes the broken and attached parts. Unity compares a destroyed object equal to
        // null only after the frame ends, hence the extra frame.
        mesh.Reset();
        Engine.Frames(1);
        Assert.True(part0 == null && part1 == null && meshs.FindChild("Part2") == null);
        // rest is a Vector3 copied before any break, so it still holds Part1's first local
        // position after the part is gone.
        Assert.Equal(new Vector3(0, 1, -0.5f), rest);
    }

    [Fact]
    public void ANestedPartComesBackToItsPlace()
    {
        // The Group and Nested objects are added to the first car prefab before ChangeChar spawns
        // the car.
        Transform group = new GameObject("Group").transform;
        group.SetParent(scene.carPrefabs[0].transform.FindChild("Body").FindChild("UpDown").FindChild("Anim").FindChild("Meshs"));
        group.localPosition = new Vector3(0, 2, 0);
        GameObject nested = new GameObject("Nested");
        nested.transform.SetParent(group);
        nested.transform.localPosition = new Vector3(1, 0, 0);
        nested.AddComponent<Rigidbody>();
        nested.AddComponent<Collider>();
        Cars.ChangeChar(ThemeType.Amazon, 0);
        Transform part = Part("Body/UpDown/Anim/Meshs/Nested");
        Vector3 rest = part.position;

        // States 4 and 5 break the nested part and restore it. A second later its world position
        // must equal the one captured before the break.
        Car.GetComponent<CarHPMesh>().ActiveMesh(4, 5);
        Car.GetComponent<CarHPMesh>().ActiveMesh(5, 4);
        Wait(1);
        Assert.Equal(rest, part.position);
    }

    [Fact]
    public void ARivalsPartsOnlyHideAndShow()
    {
        CarHPMesh mesh = scene.AddRival(ThemeType.City, 1, new Vector3(-6, 0, 0)).GetComponent<CarHPMesh>();
        Transform part0 = mesh.transform.FindChild("Body").FindChild("UpDown").FindChild("Anim").FindChild("Meshs").FindChild("Part0");
        // On a rival, breaking only deactivates Part0 and keeps its parent, unlike the player's
        // car.
        mesh.ActiveMesh(0, 1);
        Assert.False(part0.gameObject.activeSelf);
        Assert.NotNull(part0.parent);
        mesh.ActiveMesh(1, 0);
        Assert.True(part0.gameObject.activeSelf);
    }

    [Fact]
    public void HeadLightsAreOnAtNightOnly()
    {
        Cars.ChangeChar(ThemeType.Amazon, 0);
        Transform lights = Part("Body/UpDown/Anim/HeadLights");
        Assert.False(lights.FindChild("Light0").gameObject.activeSelf);
        // In daytime both lights are off and the headlight tint is grey at 0.2 per channel.
        Assert.Equal(new Color(0.2f, 0.2f, 0.2f), scene.headLightMaterial.GetColor("_TintColor"));

        NightDayManager.instance.isDay = false;
        // The lights pick up the night flag when their object is re-enabled, so the test toggles
        // it after clearing isDay.
        lights.gameObject.SetActive(false);
        lights.gameObject.SetActive(true);
        Assert.True(lights.FindChild("Light0").gameObject.activeSelf && lights.FindChild("Light1").gameObject.activeSelf);
    }

    [Fact]
    public void WheelLinesJoinEachWheelToItsPointOnTheBody()
    {
        Cars.ChangeChar(ThemeType.Amazon, 0);
        LineRenderer line = Part("Body/Lines/Line1").GetComponent<LineRenderer>();
        // GetComponentsInChildren includes wPoints itself at index 0, so index 2 is the third
        // transform in depth-first order. It is the one that Line1 ends on.
        Transform point = Part("Body/UpDown/Anim/wPoints").GetComponentsInChildren<Transform>()[2];
        // The lift moves the body away from the wheel. After one frame the line's two ends follow
        // the wheel and the body point.
        Action.Lift(LiftDirection.LEFT);
        Engine.Frames(1);
        Assert.Equal(Part("Body/Wheels/Wheel1").position, line.GetPosition(0));
        Assert.Equal(point.position, line.GetPosition(1));
        Assert.NotEqual(line.GetPosition(0), line.GetPosition(1));

        // SetLineWidth(true) widens the lines to 0.15, and false narrows them to 0.
        Car.GetComponent<WheelAttach>().SetLineWidth(true);
        Assert.Equal(0.15f, line.endWidth);
        Car.GetComponent<WheelAttach>().SetLineWidth(false);
        Assert.Equal(0, line.startWidth);
    }

    [Fact]
    public void RankShowsItsNumber()
    {
        Cars.ChangeChar(ThemeType.Amazon, 0);
        CarMultiRank rank = Car.GetComponentsInChildren<CarMultiRank>()[0];
        // Rank 2 selects numbers[1], so ranks count from 1 into the material array, and rank 0
        // hides the renderer.
        rank.ShowRank(2);
        Assert.True(rank._meshRenderer.gameObject.activeSelf);
        Assert.Same(rank.numbers[1], rank._meshRenderer.material);
        rank.ShowRank(0);
        Assert.False(rank._meshRenderer.gameObject.activeSelf);
    }
}
