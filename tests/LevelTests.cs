/*
 * Drives the level scenes through Play's typed commands and checks the state they leave. It covers
 * the drive-in and help that start a round, and pedals, gear, horn and steering by mouse and by
 * touch. It follows the dig, dump and park session that hands control from the excavator to the
 * truck, along with scoring, the pass and fail dialogs and the scenes they load. It also tests
 * pausing, the timer, time bar, fuel and following cameras. Each test opens its scene with Scene
 * or Android, then chains Run calls whose waits add up from the scene's start.
 */
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
    static CarController Car(string name) { return Get<CarController>(name); }

    [Fact]
    public void TheDriveInStartsTheRoundAtTheMaxTarget()
    {
        // One second in, the drive-in is still running, so the round has not started and the
        // excavator's controller is off; two more seconds, three in all, start it.
        Scene(2, "wait 1");
        Assert.False(GameDialogs.isGameStart);
        Assert.False(Car("Excavator").enabled);

        Run("wait 2");
        Assert.True(GameDialogs.isGameStart);
        Assert.True(Car("Excavator").enabled && Get<Rotation>("Excavator").enabled && Rotation.stopsteer);
        Assert.False(Find("MaxTarget").activeSelf);
    }

    [Fact]
    public void AFinalLevelShowsTheHelpForSevenSecondsThenStarts()
    {
        // The help stays up through 6.9 seconds; the extra 0.2 carries the scene past seven
        // seconds, when the round starts and the help hides.
        Scene(3, "wait 6.9");
        Assert.False(GameDialogs.isGameStart);
        Assert.True(Find("Help").activeSelf);

        Run("wait 0.2");
        Assert.True(GameDialogs.isGameStart && Rotation.stopsteer);
        Assert.False(Find("Help").activeSelf);
        Assert.True(Find("UI Camera").activeSelf);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void GasBrakeAndReverseGearDriveTheWheelsByMouseAndByTouch(bool android)
    {
        Android(android, 2, "wait 3");
        float start = Find("Excavator").transform.position.z;
        // A press at 730,100 puts the gas pad under it. With two-wheel drive only the rear wheels,
        // 2 and 3, get torque 12, and one second of gas moves the excavator more than one unit
        // along z.
        Run("down 730 100", "wait 1");
        Assert.Equal(new Vector3(730, 100, 10), Find("GasPad").transform.position);
        Assert.Equal(620, Find("BreakPad").transform.position.x);
        Assert.Equal(720, Find("GearPad").transform.position.x);
        Assert.Equal(12, Motor(2));
        Assert.Equal(0, Motor(0));
        Assert.True(Get<AudioSource>("Excavator").pitch > 1.2f);
        Assert.True(Find("Excavator").transform.position.z > start + 1);

        // Letting go of the gas and pressing at 620 on the brake pad sets brake torque 1 and drops
        // the rear motor torque to 0.
        Run("up", "down 620 100");
        Assert.Equal(1, Get<WheelCollider>("Excavator Wheel0").brakeTorque);
        Assert.Equal(0, Motor(2));

        // A tap at 720,250 switches the gear pad to its reverse sprite, so the same gas press now
        // gives -12.
        Run("up", "down 720 250", "up", "down 730 100");
        Assert.Equal("gearReverse", Get<SpriteRenderer>("GearPad").sprite.name);
        Assert.Equal(-12, Motor(3));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PressingTheHornButtonSoundsTheHornByMouseAndByTouch(bool android)
    {
        // The press at 400,400 must start the horn clip on the excavator's audio source.
        Android(android, 2, "wait 3", "down 400 400");
        Assert.Equal("horn", Get<AudioSource>("Excavator").played?.name);
    }

    [Fact]
    public void FourWheelDriveDrivesTheFrontWheelsToo()
    {
        // With the fourwheeldrive pref at 1, front wheels 0 and 1 also get torque 12.
        Scene(2, "pref fourwheeldrive 1", "wait 3", "down 730 100");
        Assert.Equal(12, Motor(0));
        Assert.Equal(12, Motor(1));
    }

    [Fact]
    public void DraggingTheWheelClockwiseSteersRightAndLettingGoCentresIt()
    {
        // After a press at 250,120 and a move to 150,20, steer is 5 and the steering wheel sits at
        // 270 degrees about z; after release, 0.1 seconds brings steer back to 0.
        Scene(2, "wait 3", "down 250 120", "move 150 20");
        Assert.Equal(5, Car("Excavator").steer, 3);
        Assert.Equal(270, Find("SteeringWheel").transform.rotation.eulerAngles.z, 3);

        Run("up", "wait 0.1");
        Assert.Equal(0, Car("Excavator").steer);
    }

    [Fact]
    public void TiltSteersWhenChosenButNothingSteersWhileStopsteerIsFalse()
    {
        // Steering pref 1 chooses tilt, and a tilt of 0.5 gives steer 10.
        Scene(2, "wait 3", "pref steering 1", "tilt 0.5", "wait 0.1");
        Assert.Equal(10, Car("Excavator").steer);

        // While paused, stopsteer is false, so a tilt of 1 leaves steer at 10.
        Run("click click_Pause", "tilt 1", "wait 0.1");
        Assert.False(Rotation.stopsteer);
        Assert.Equal(10, Car("Excavator").steer);
    }

    // The README's session: dig, turn right to the truck, dump, then the truck parks.
    // Scene 2 dumps in slow motion; scene 11 shows the overhead camera instead.
    [Theory]
    [InlineData(2)]
    [InlineData(11)]
    public void SandIsDugDumpedIntoTheTruckAndTheTruckParks(int scene)
    {
        // Three seconds of drive-in, 1.5 of gas and 3.5 after release, eight in all, do not yet
        // fill the bucket. One more second loads it, points the arrow at the truck and scores 10.
        Scene(scene, "wait 3", "down 730 100", "wait 1.5", "up", "wait 3.5");
        Assert.False(Find("BucketLoad").activeSelf);
        Run("wait 1");
        Assert.True(Find("BucketLoad").activeSelf);
        Assert.Equal(Find("ExcavatorTruck").transform, Get<SmoothLookAt>("Arrow").target);
        Assert.Equal(10, PlayerPrefs.GetInt("Score"));

        // Tilting fully while driving for three seconds turns right; scene 2 then runs at a time
        // scale of 0.2, while scene 11 turns on the overhead camera instead.
        Run("pref steering 1", "tilt 1", "down 730 100", "wait 3", "up");
        Assert.Equal(scene == 2 ? 0.2f : 1, Time.timeScale);
        Assert.Equal(scene == 11, Active("Overhead Camera"));

        // Thirteen more seconds finish the turn to a yaw of 90 degrees, within one, and the dump.
        // The truck then takes control, the camera and the load, the score reaches 20 and the time
        // scale goes back to 1.
        Run("wait 13", "tilt 0");
        Assert.Equal(90, Find("Excavator").transform.rotation.eulerAngles.y, 1);
        Assert.False(Car("Excavator").enabled);
        Assert.True(Car("ExcavatorTruck").enabled && Get<Rotation>("ExcavatorTruck").enabled);
        Assert.Equal(Find("ExcavatorTruck").transform, Get<SmoothFollow>("Main Camera").target);
        Assert.True(Find("TruckLoad").activeSelf && !Find("BucketLoad").activeSelf);
        Assert.Equal(20, PlayerPrefs.GetInt("Score"));
        Assert.Equal(1, Time.timeScale);

        // Five seconds of gas on the truck pass the level. The pass dialog shows 30, the truck
        // becomes kinematic, and OpenLevels becomes the scene index for scenes below 11 and 0 for
        // scene 11.
        Run("down 730 100", "wait 5");
        Assert.True(Find("PassDialog").activeSelf);
        Assert.True(Find("ExcavatorTruck").rigidbody.isKinematic);
        Assert.Equal("30", Get<UILabel>("PassScore").text);
        Assert.Equal(scene < 11 ? scene : 0, PlayerPrefs.GetInt("OpenLevels"));
        Run("click click_Levels", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void BricksPassControlToTheTruckAndLevel10ShowsTheOverheadCamera()
    {
        // In scene 10 the same dig hides the bricks stack and enables the truck with the overhead
        // camera on, while the main camera keeps following the excavator.
        Scene(10, "wait 3", "down 730 100", "wait 1.5", "up", "wait 5");
        Assert.False(Find("BricksStack").activeSelf);
        Assert.True(Car("ExcavatorTruck").enabled);
        Assert.True(Find("Overhead Camera").activeSelf);
        Assert.Equal(Find("Excavator").transform, Get<SmoothFollow>("Main Camera").target);
        Assert.Equal(10, PlayerPrefs.GetInt("Score"));

        Run("down 730 100", "wait 5");
        // While the truck drives, the overhead camera shares its x.
        Assert.Equal(Find("ExcavatorTruck").transform.position.x, Find("Overhead Camera").transform.position.x);
        Assert.True(Find("PassDialog").activeSelf);
    }

    [Fact]
    public void ReachingPFinalPassesTheLevel()
    {
        // 7.5 seconds clear scene 3's seven-second help, and six seconds of gas then pass the
        // level with a score of 10.
        Scene(3, "wait 7.5", "down 730 100", "wait 6");
        Assert.True(Find("PassDialog").activeSelf && GameDialogs.isGameOver);
        Assert.Equal(10, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void PauseStopsTheEngineSoundAndResumeStartsItAgain()
    {
        // Escape pauses, hides the HUD and stops the engine sound; click_Resume undoes all three.
        Scene(2, "wait 3", "key Escape");
        Assert.True(GameDialogs.isGamePause && Find("PauseDialog").activeSelf);
        Assert.False(Find("HUD").activeSelf);
        Assert.False(Get<AudioSource>("Excavator").isPlaying);

        Run("click click_Resume");
        Assert.False(GameDialogs.isGamePause || Find("PauseDialog").activeSelf);
        Assert.True(Get<AudioSource>("Excavator").isPlaying && Rotation.stopsteer);

        // Two presses of Escape pause and then resume, bringing the HUD back.
        Run("key Escape", "key Escape");
        Assert.False(GameDialogs.isGamePause || Find("PauseDialog").activeSelf);
        Assert.True(Find("HUD").activeSelf && Rotation.stopsteer);
    }

    [Fact]
    public void TheTimerFailsTheLevelAtZeroAndTheDialogsLoadScenes()
    {
        // Three seconds into scene 4 the label reads 179. After 180 more seconds the level fails
        // and FailTime reads 182.
        Scene(4, "wait 3");
        Assert.Equal("179 Sec", Get<UILabel>("TimeLabel").text);
        Run("wait 180");
        Assert.True(Find("FailDialog").activeSelf && GameDialogs.isGameOver);
        Assert.Equal("182", Get<UILabel>("FailTime").text);

        Run("click click_RateUs");
        Assert.StartsWith("market://details", Application.openedURL);
        // Restart reloads scene 4 and Next loads 5, each checked after 0.1 seconds, while MainMenu
        // loads scene 0 with no wait.
        Run("click click_Restart", "wait 0.1");
        Assert.Equal(4, Application.loadedLevel);
        Run("click click_Next", "wait 0.1");
        Assert.Equal(5, Application.loadedLevel);
        Run("click click_MainMenu");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void TheTimeBarGrowsEachTickWhilePlayingAndFailsTheLevelPast44_7()
    {
        Scene(2, "wait 3");
        Transform bar = Find("TimeBar").transform;
        float start = bar.localScale.x;
        // Two seconds add 0.2 to the bar's x scale.
        Run("wait 2");
        Assert.Equal(start + 0.2f, bar.localScale.x, 3);

        // Set just under 44.7, the bar reads 44.75 half a second later with the level not yet
        // failed, and one second after that the fail dialog is up.
        bar.localScale = new Vector3(44.65f, 1, 1);
        Run("wait 0.5");
        Assert.Equal(44.75f, bar.localScale.x, 3);
        Assert.False(GameDialogs.isGameOver);
        Run("wait 1");
        Assert.True(Active("FailDialog"));
    }

    [Fact]
    public void FuelDrainsOnePercentATickAndFailsTheLevelWhenEmpty()
    {
        Scene(2, "wait 3");
        float full = Get<FuelScript>("Fuel").barLength;
        Run("wait 2");
        // Two seconds leave 99 percent twice, full × 0.99 × 0.99, which the fuel bar's x scale
        // shows to four places.
        Assert.Equal(full * 0.99f * 0.99f, Find("FuelBar").transform.localScale.x, 4);

        // With barLength at 0.005 the fuel runs out within a second and the level fails.
        Get<FuelScript>("Fuel").barLength = 0.005f;
        Run("wait 1");
        Assert.True(Find("FailDialog").activeSelf);

        // Scene 5 drains fuel at a fuelDropSpeed of 2.
        Scene(5, "wait 0.1");
        Assert.Equal(2, Get<FuelScript>("Fuel").fuelDropSpeed);
    }

    [Fact]
    public void TheCamerasAndTheArrowFollowTheExcavator()
    {
        Scene(2, "wait 3", "down 730 100", "wait 1");
        Vector3 excavator = Find("Excavator").transform.position;
        Transform main = Find("Main Camera").transform;
        // After a second of gas, the main camera is 5 to 15 units behind along z and looks mostly
        // along +z. The arrow shares the excavator's z, and the minimap camera shares its x.
        Assert.InRange(excavator.z - main.position.z, 5, 15);
        Assert.True(main.forward.z > 0.8f);
        Assert.Equal(excavator.z, Find("Arrow").transform.position.z);
        Assert.Equal(excavator.x, Find("Minimap Camera").transform.position.x);
    }
}
