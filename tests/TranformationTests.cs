/*
 * Exercises Tranformation in a fresh example Scene for each test, since xUnit builds a new class
 * instance per test and the Scene constructor clears the static frame loop and runs the first
 * frame. The tests call the player's public methods directly, advance the simulated clock with
 * Frames, and check which objects are active, where they stand, what the cameras and arrows
 * target, and the state of controllers and rigidbodies. Timed steps are bracketed by two checks,
 * such as 1.9 s and then 0.2 s more, so a change is shown to fall inside that window of 1/64 s
 * frames.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's frame loop is static, like the engine's.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives Tranformation in the example's scene through the engine stand-in's frame loop.</summary>
public class TranformationTests
{
    readonly Scene scene = new();
    Tranformation Player => scene.player;
    GameObject Dog => scene.dogs.germanshepherds;

    /// <summary>
    /// Zero seconds still runs one frame, since RunFrames loops with do-while.
    /// </summary>
    static void Frames(float seconds = 0) => MonoBehaviour.RunFrames(seconds);

    static void Showing(bool shown, params UnityEngine.Object[] objects)
    {
        foreach (UnityEngine.Object o in objects)
            Assert.True(((o as Component)?.gameObject ?? (GameObject)o).activeSelf == shown, $"{o.name} should {(shown ? "" : "not ")}show");
    }

    /// <summary>
    /// Each entry helper pairs the show-button call with the sit-in call, then runs one frame
    /// before the caller asserts.
    /// </summary>
    void EnterCar(string pickup)
    {
        Player.showDriveButton(scene.world[pickup]);
        Player.sitInVehicle();
        Frames();
    }

    void EnterColourCar(string pickup)
    {
        Player.showDriveButton_its(scene.world[pickup]);
        Player.setin_its_vehicle();
        Frames();
    }

    void RideBike()
    {
        Player.show_bikeDriveButton(scene.world["bike"]);
        Player.sit_in_bike();
        Frames();
    }

    [Fact]
    public void StartShowsTheWalkingHud()
    {
        Showing(true, Player.board_in, Player.Fly, Dog);
        Showing(false, Player.board_out, Player.Walk, Player.bike_cam, Player.bike_canvas, Player.rccCanvas, Player.flyingCtrlCanvas);
    }

    [Fact]
    public void PlainCarWithNoPointerIsEnteredAndLeftBesideIt()
    {
        GameObject car = scene.world["car"];
        Player.showDriveButton(car);
        Showing(true, Player.Drive);
        Player.sitInVehicle();
        Frames();
        Showing(false, Dog, Player.Drive, Player.board_in);
        Showing(true, Player.WalkFromDrive, Player.rccCanvas, Player.drivingCam);
        Assert.True(car.GetComponent<RCC_CarControllerV3>().enabled);
        Assert.Equal(RigidbodyConstraints.None, car.GetComponent<Rigidbody>().constraints);
        Assert.Same(car.transform, Player.drivingCam.GetComponent<VehicleCamera>().target);
        Assert.Same(scene.quest.TargetPoint.transform, car.transform.Find("ArrowObject").GetComponent<arrow>().target);

        Player.getOutOfVehicle();
        Showing(true, Dog, Player.board_in, Player.Fly);
        Showing(false, Player.WalkFromDrive, Player.rccCanvas, Player.drivingCam);
        Assert.False(car.GetComponent<RCC_CarControllerV3>().enabled);
        // The walker leaves at the car's (10, 0, 20) plus (6, 0.5, 1).
        Assert.Equal(new Vector3(16, 0.5f, 21), Dog.transform.position);
    }

    [Fact]
    public void ColourCarTakesThePickupsPlaceAndLeavesAReplica()
    {
        GameObject pickup = scene.world["WhiteCar"], car = Player.white_car;
        // The pose is saved before entering, because the pickup is then moved to (0, 0, 50) and
        // white_car takes this pose.
        var pose = (pickup.transform.position, pickup.transform.rotation);
        Player.showDriveButton_its(pickup);
        Showing(true, Player.Drive_its);
        Player.setin_its_vehicle();
        Frames();
        Assert.Equal(pose, (car.transform.position, car.transform.rotation));
        Assert.Equal("Player", car.tag);
        Assert.Equal(new Vector3(0, 0, 50), pickup.transform.position);
        Showing(true, car, Player.drivingCam, Player.WalkFromDrive_its);
        Showing(false, Dog, Player.Drive_its);
        Assert.Same(car.transform, Player.drivingCam.GetComponent<VehicleCamera>().target);

        Player.getOutOfVehicle_its();
        // The walker leaves at the pickup's (30, 0, 40) plus (5, 0.5, 5), the car is parked at
        // (500, -15, 500), and a whitedummy clone stands where the pickup was, with the car body's
        // half-turned rotation.
        Assert.Equal(new Vector3(35, 0.5f, 45), Dog.transform.position);
        Assert.Equal(new Vector3(500, -15, 500), car.transform.position);
        GameObject replica = Player.dummy_obj;
        Assert.Equal("whitedummy(Clone)", replica.name);
        Assert.Equal((pose.position, car.transform.GetChild(1).rotation), (replica.transform.position, replica.transform.rotation));
        Assert.True(replica.GetComponent<BoxCollider>().enabled && replica.GetComponent<Rigidbody>().useGravity);
        Showing(true, Dog, Player.board_in, Player.Fly);
        Showing(false, Player.drivingCam, Player.WalkFromDrive_its);
    }

    [Fact]
    public void BikeIsACopyOfThePrefabThatBikeoutDestroys()
    {
        Player.show_bikeDriveButton(scene.world["bike"]);
        Showing(true, Player.bike_in_btn);
        Player.sit_in_bike();
        Frames();
        BikeCamera follow = Player.bike_cam.GetComponent<BikeCamera>();
        GameObject bike = follow.target.gameObject;
        // The ridden bike is a clone of bike_prefeb, placed at the pickup's (0, 2, 30).
        Assert.Equal("bike_prefeb(Clone)", bike.name);
        Assert.Equal(new Vector3(0, 2, 30), bike.transform.position);
        Assert.Same(bike.transform.GetChild(0).GetChild(0), follow.BikerMan);
        Assert.Equal(new Vector3(0, 0, 50), scene.world["bike"].transform.position);
        Showing(true, Player.bike_cam, Player.bike_canvas, Player.bike_out_btn);
        Showing(false, Dog, Player.board_in, Player.bike_in_btn);

        Player.bikeout();
        // The walker leaves at the bike's (0, 2, 30) plus (5, 0, 5).
        Assert.Equal(new Vector3(5, 2, 35), Dog.transform.position);
        // Assert.False works through Object's implicit bool, which is false once bikeout has
        // destroyed the bike.
        Assert.False(bike);
        Assert.Equal("bike_dummy(Clone)", Player.dummy_obj.name);
        Showing(true, Dog, Player.board_in, Player.Fly);
        Showing(false, Player.bike_cam, Player.bike_canvas, Player.bike_out_btn);
    }

    [Fact]
    public void WaterBoardSwapsFormsAfterTheStretch()
    {
        TouchZone[] zones = scene.dogs.cfpp.GetComponent<TouchController>().touchZones;
        GameObject board = scene.dogs.spider;
        VehicleCamera follow = scene.dogs.player_camera.GetComponent<VehicleCamera>();
        // The swap falls between 1.9 and 2.1 simulated seconds after watr_b_in, and board_out
        // shows within two seconds after that.
        Player.watr_b_in();
        Assert.False(zones[3].enabled || zones[4].enabled);
        Assert.Equal("stretch", Dog.GetComponent<AttackTriggerC>().mainModel.GetComponent<Animator>().trigger);
        Frames(1.9f);
        Showing(true, Dog);
        Frames(0.2f);
        Showing(true, board, scene.dogs.spider_joystick);
        Showing(false, Dog, scene.dogs.joysticks, Player.board_out);
        Assert.Equal(Dog.transform.position, board.transform.position);
        Assert.Same(board.transform, follow.target);
        Frames(2);
        Showing(true, Player.board_out);

        // Moving the board shows that the walker comes back where the board is now, not where the
        // walker left it.
        board.transform.position = new Vector3(7, 0, 8);
        Player.watr_b_out();
        Frames(1.9f);
        Showing(false, Dog);
        Frames(0.2f);
        Showing(true, Dog, scene.dogs.joysticks);
        Showing(false, board, scene.dogs.spider_joystick, Player.board_in);
        Assert.Equal(new Vector3(7, 0, 8), Dog.transform.position);
        Assert.Same(Dog.transform, follow.target);
        Assert.True(zones[3].enabled && zones[4].enabled);
        Frames(2);
        Showing(true, Player.board_in);
    }

    [Fact]
    public void WalkerSpawnsButtonsHideAndReplicasFallThenGo()
    {
        Player.spawnWalkerAtPoint(new Vector3(1, 2, 3));
        Assert.Equal(new Vector3(1, 2, 3), Dog.transform.position);
        Player.showDriveButton_its(scene.world["RedCar"]);
        Player.show_bikeDriveButton(scene.world["bike"]);
        Player.showDriveButton(scene.world["car"]);
        Player.hideDriveButton();
        Showing(false, Player.Drive, Player.Drive_its, Player.bike_in_btn, Player.WalkFromDrive);

        // For both duyoff and laser, the replica gets gravity between 1.9 and 2.1 s and is
        // destroyed between 6.9 and 7.1 s, that is 1.9 + 0.2 + 4.8 and then 0.2 more.
        foreach (System.Action remove in new System.Action[] { Player.duyoff, Player.laser })
        {
            // dummy_obj is set by hand to a fresh reddummy clone, so each pass tracks its own
            // replica.
            GameObject replica = Player.dummy_obj = UnityEngine.Object.Instantiate(Player.reddummy, default, Quaternion.identity);
            remove();
            Frames(1.9f);
            Assert.False(replica.GetComponent<Rigidbody>().useGravity);
            Frames(0.2f);
            Assert.True(replica.GetComponent<Rigidbody>().useGravity);
            Frames(4.8f);
            Assert.True(replica);
            Frames(0.2f);
            Assert.False(replica);
        }
    }

    /// <summary>
    /// At speed 10 the exit stays hidden and at 9.9 it shows; a frame runs after each change, so
    /// the check sees that frame's result.
    /// </summary>
    static void ExitShowsOnlyBelowTen(System.Action<float> speed, Image exit)
    {
        speed(10);
        Frames();
        Showing(false, exit);
        speed(9.9f);
        Frames();
        Showing(true, exit);
    }

    [Fact]
    public void ExitButtonsShowOnlyBelowSpeedTen()
    {
        RideBike();
        GameObject bike = Player.bike_cam.GetComponent<BikeCamera>().target.gameObject;
        ExitShowsOnlyBelowTen(v => bike.GetComponent<BikeControl>().speed = v, Player.bike_out_btn);
        Player.bikeout();
        // The destroyed bike no longer holds off the plain car's branch.
        EnterCar("car");
        ExitShowsOnlyBelowTen(v => scene.world["car"].GetComponent<RCC_CarControllerV3>().speed = v, Player.WalkFromDrive);
        Player.getOutOfVehicle();
        EnterColourCar("YellowCar");
        ExitShowsOnlyBelowTen(v => Player.yellow_car.GetComponent<RCC_CarControllerV3>().speed = v, Player.WalkFromDrive_its);
    }

    [Fact]
    public void ColourIsCheckedYellowWhiteRedAndANameWithNoneDrivesNothing()
    {
        // The pickup's name holds both red and WHITE, and white_car is chosen; its world key is
        // still RedCar.
        scene.world["RedCar"].name = "red and WHITE";
        EnterColourCar("RedCar");
        Assert.Same(Player.white_car.transform, Player.drivingCam.GetComponent<VehicleCamera>().target);
        Player.getOutOfVehicle_its();
        GameObject replica = Player.dummy_obj;
        Assert.Equal("whitedummy(Clone)", replica.name);

        // The name car holds no colour, so nothing is driven, the pickup stays at (10, 0, 20), and
        // leaving changes neither the replica nor the parked white_car.
        EnterColourCar("car");
        Showing(false, Player.drivingCam, Dog);
        Assert.Equal(new Vector3(10, 0, 20), scene.world["car"].transform.position);
        Player.getOutOfVehicle_its();
        Assert.Same(replica, Player.dummy_obj);
        Assert.Equal(new Vector3(500, -15, 500), Player.white_car.transform.position);
    }

    [Fact]
    public void CarMissionReaimsTheArrowAndLastQuestLeavesANewCarsArrowAlone()
    {
        arrow first = scene.world["car"].transform.Find("ArrowObject").GetComponent<arrow>();
        scene.quest.carMission = true;
        EnterCar("car");
        Assert.Same(scene.quest.TargetPoint.transform, first.target);
        // The arrow switches from TargetPoint to successTargetPoint between 0.45 and 0.55 s after
        // entering, and leaving the car hides it.
        Frames(0.45f);
        Assert.Same(scene.quest.TargetPoint.transform, first.target);
        Frames(0.1f);
        Assert.Same(scene.quest.successTargetPoint.transform, first.target);
        Player.getOutOfVehicle();
        Showing(false, first);

        // With lastQuest set, a newly entered car's arrow stays hidden with no target, while the
        // first car's arrow shows again.
        scene.quest.lastQuest = true;
        EnterCar("WhiteCar");
        arrow second = scene.world["WhiteCar"].transform.Find("ArrowObject").GetComponent<arrow>();
        Showing(false, second);
        Assert.Null(second.target);
        Showing(true, first);
    }

    [Fact]
    public void AfterAColourCarRideOnlyTheRightExitShows()
    {
        EnterColourCar("YellowCar");
        Player.getOutOfVehicle_its();
        EnterCar("car");
        Showing(true, Player.WalkFromDrive);
        Showing(false, Player.WalkFromDrive_its);
        Player.getOutOfVehicle();
        RideBike();
        Showing(true, Player.bike_out_btn);
        Showing(false, Player.WalkFromDrive_its);
    }
}
