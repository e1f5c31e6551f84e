/*
 * Checks the combo manager during a solo run. The tests cover the zone triggers that arm a combo,
 * the count with its bar, timer and messages, the boost on a fifth combo, pausing, and the message
 * display. The scene's trigger objects receive OnTriggerEnter and OnTriggerExit through
 * SendMessage. Wait moves simulated time so that each timed state change is checked just before
 * and just after it.
 */
using UnityEngine;
using Xunit;

public class ComboTests : SceneTest
{
    [Fact]
    public void ComboTriggersSetTheZoneFlagForTheirOwnTag()
    {
        Run();
        // Only the trigger that matches the zone's tag sets IsCombo; the front trigger ignores the
        // back zone. Leaving the zone clears the flag.
        scene.frontTrigger.SendMessage("OnTriggerEnter", scene.backZone);
        Assert.False(Combo.IsCombo);
        scene.backTrigger.SendMessage("OnTriggerEnter", scene.backZone);
        Assert.True(Combo.IsCombo);
        scene.backTrigger.SendMessage("OnTriggerExit", scene.backZone);
        Assert.False(Combo.IsCombo);

        // While a boost is on, entering a zone does not arm a combo in Play, but it does in the
        // Tutorial state.
        Combo.state = BoostState.On;
        EnterZone();
        Assert.False(Combo.IsCombo);
        PlayManager.instance.mainState = MainState.Tutorial;
        EnterZone();
        Assert.True(Combo.IsCombo);
    }

    [Fact]
    public void ComboShowsItsCountAndBreaksAfterThreeSecondsWithoutAHit()
    {
        Run();
        AddCombos(2);
        Assert.Equal("2", Combo.text_Combo.textMesh.text);
        Assert.Equal(0.4f, Combo.comboBar.localScale.x, 0.001);
        Assert.True(Combo.comboBar.gameObject.activeSelf && Combo.timeBar.gameObject.activeSelf);
        Assert.True(Combo.comboMessage.msgComboSucc[1].activeSelf);

        // The three-second break timer starts at the last hit. The count survives at 2.9 s and is
        // reset to 0 by 3.1 s, with the first failure message shown and both bars hidden.
        Wait(2.9f);
        Assert.Equal(2, Combo.ComboCnt);
        Wait(0.2f);
        Assert.Equal(0, Combo.ComboCnt);
        Assert.Equal("0", Combo.text_Combo.textMesh.text);
        Assert.True(Combo.comboMessage.msgComboFail[0].activeSelf);
        Assert.False(Combo.comboBar.gameObject.activeSelf || Combo.timeBar.gameObject.activeSelf);
    }

    [Fact]
    public void EveryFifthComboBoostsTheCar()
    {
        Run();
        // Waiting 2 s first brings the car up to its 30 base speed, so the boost's 40 and the
        // later return to 30 can be read.
        Wait(2);
        AddCombos(5);
        Assert.Equal(BoostState.On, Combo.state);
        Assert.True(Cars.booster_Solo[0].activeSelf && Cars.booster_Solo[1].activeSelf);
        Assert.True(Smoke(0, 1).isPlaying && !Smoke(0, 0).isPlaying);
        Assert.Equal(4, ScoreManager.instance.meterValue);
        Assert.Equal(40, Scene.CarSpeed(), 0.01);
        // A second into the boost the car is scaled to 3 and the camera pulled back to z -10. Both
        // return to 1 and 0 after the boost ends.
        Wait(1);
        Assert.Equal(3, Car.localScale.x, 0.01);
        Assert.Equal(-10, CameraManager.instance.cameraTransform.localPosition.z, 0.01);

        // At 3 s the boost moves to DelayOff with speed back at 30 and dtrigger shown. Off follows
        // a second later, and dtrigger hides one more second after that.
        Wait(2);
        Assert.Equal(BoostState.DelayOff, Combo.state);
        Assert.Equal(30, Scene.CarSpeed(), 0.01);
        Assert.True(Cars.dtrigger.activeSelf && Combo.timeBar.gameObject.activeSelf);
        Assert.Equal(2, ScoreManager.instance.meterValue);
        Wait(1);
        Assert.Equal(BoostState.Off, Combo.state);
        Assert.Equal(1, Car.localScale.x, 0.01);
        Assert.Equal(0, CameraManager.instance.cameraTransform.localPosition.z, 0.01);
        Wait(1);
        Assert.False(Cars.dtrigger.activeSelf);
    }

    [Theory]
    [InlineData(5, MainState.Play, 3)]
    [InlineData(15, MainState.Play, 4)]
    [InlineData(5, MainState.Tutorial, 5)]
    public void BoostLastsByComboLevel(int combos, MainState state, float seconds)
    {
        Run(state);
        // Setting ComboCnt to one less and adding once reaches the level in a single call. Five
        // combos in Play boost for 3 s, fifteen for 4 s, and five in Tutorial for 5 s.
        Combo.ComboCnt = combos - 1;
        Combo.AddCombo();
        Wait(seconds - 0.1f);
        Assert.Equal(BoostState.On, Combo.state);
        Wait(0.2f);
        Assert.Equal(BoostState.DelayOff, Combo.state);
    }

    [Fact]
    public void ABoostIgnoresCombosButDelayOffCountsThem()
    {
        Run();
        // The sixth AddCombo falls inside the boost and is dropped, leaving 5. After the 3 s
        // boost, DelayOff accepts the next hit and the count reaches 6.
        AddCombos(6);
        Assert.Equal(5, Combo.ComboCnt);
        Wait(3.1f);
        Combo.AddCombo();
        Assert.Equal(6, Combo.ComboCnt);
    }

    [Fact]
    public void BackwardBoostKeepsTheSpeed()
    {
        Run();
        Wait(2);
        LevelManager.instance.gameMode = GameMode.Backward;
        AddCombos(5);
        Assert.Equal(30, Scene.CarSpeed(), 0.01);
        Wait(1);
        Assert.Equal(3, Car.localScale.x, 0.01);
    }

    [Fact]
    public void PauseHoldsTheComboTimerAndBar()
    {
        Run();
        Combo.AddCombo();
        Wait(1);
        // One second passed before the pause and 2.1 s after it, so the break lands at 3.1 s of
        // unpaused time and the 3 s of paused time did not count.
        Combo.Pause(true);
        Wait(3);
        Assert.Equal(1, Combo.ComboCnt);
        Combo.Pause(false);
        Wait(2.1f);
        Assert.Equal(0, Combo.ComboCnt);

        // The fifth combo starts a boost whose bar shrinks over time. Pausing freezes the bar's
        // scale, and resuming lets it shrink again.
        AddCombos(5);
        Wait(1);
        Combo.Pause(true);
        float bar = Combo.comboBar.localScale.x;
        Wait(1);
        Assert.Equal(bar, Combo.comboBar.localScale.x);
        Combo.Pause(false);
        Wait(1);
        Assert.True(Combo.comboBar.localScale.x < bar);
    }

    [Fact]
    public void ResumingDuringABoostKeepsTheComboTimerHeld()
    {
        Run();
        Wait(2);
        Combo.ComboCnt = 9;
        Combo.AddCombo();
        // Pausing and resuming at once during the boost must not restart the combo timer. 4.1 s
        // later the boost has moved to DelayOff at the base speed of 30.
        Combo.Pause(true);
        Combo.Pause(false);
        Wait(4.1f);
        Assert.Equal(BoostState.DelayOff, Combo.state);
        Assert.Equal(30, Scene.CarSpeed(), 0.01);
    }

    [Fact]
    public void ComboMessageShowsOneMessageAtATime()
    {
        ComboMessage message = Combo.comboMessage;
        // A message reaches full scale within half a second and is hidden by 2.1 s.
        message.ShowMsg(ComboMsgType.ComboSucc);
        Wait(0.5f);
        Assert.True(message.msgComboSucc[0].activeSelf);
        Assert.Equal(1, message.msgComboSucc[0].transform.localScale.x, 0.01);
        Wait(1.6f);
        Assert.False(message.msgComboSucc[0].activeSelf);

        // A second message replaces the first at once: the earlier one is hidden and its scale set
        // to zero.
        message.ShowMsg(ComboMsgType.ComboSucc);
        message.ShowMsg(ComboMsgType.Booster);
        Assert.False(message.msgComboSucc[1].activeSelf);
        Assert.Equal(Vector3.zero, message.msgComboSucc[1].transform.localScale);
        Assert.True(message.msgBooster[0].activeSelf);
    }
}
