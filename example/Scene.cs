/*
 * Builds the scene the game's components expect. One controller object carries Tranformation,
 * dogsactive and QuestManager, and named blank objects are made and wired into their fields: the
 * walker with its model, the board form, five touch zones, the cameras, the HUD objects, hidden
 * colour cars, replica templates, a bike prefab, and the pickups and quest points placed in the
 * world. ClearScene runs first, so each Scene starts the static loop at time zero with only its
 * own behaviours. The closing RunFrames(0) runs one frame, which calls Start on the behaviours
 * that are enabled and active in the hierarchy. Hud and Put record objects in hud and world, which
 * Program and the tests read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part of loading the scene: builds the blank objects that Tranformation's fields
/// expect (there is no art), sets those fields, then runs the first frame (Start).
/// </summary>
public class Scene
{
    public readonly Tranformation player;
    public readonly dogsactive dogs;
    public readonly QuestManager quest;
    /// <summary>The world's objects that commands name: the pickups and the quest points.</summary>
    public readonly Dictionary<string, GameObject> world = new();
    /// <summary>The HUD's buttons and canvases.</summary>
    public readonly List<GameObject> hud = new();

    public Scene()
    {
        // Resets the shared static loop, so the behaviours and coroutines of an earlier Scene,
        // such as the previous test's, stop running.
        MonoBehaviour.ClearScene();
        var controller = new GameObject("controller");
        player = controller.AddComponent<Tranformation>();
        dogs = controller.AddComponent<dogsactive>();
        quest = controller.AddComponent<QuestManager>();

        GameObject dog = dogs.germanshepherds = Obj("germanshepherds");
        dog.transform.position = new Vector3(0, 0.5f, 0);
        // Children keep creation order: par is the dog's child 0 and model is child 1, and model's
        // Animator is the one that AttackTriggerC.mainModel points to.
        Obj("par", false, dog);
        GameObject model = Obj("model", true, dog);
        model.AddComponent<Animator>();
        dog.AddComponent<AttackTriggerC>().mainModel = model;
        dogs.spider = Obj("spider", false);
        Obj("board", false, dogs.spider);
        dogs.cfpp = Obj("cfpp");
        // There are five zones; the tests expect boarding to turn off zones 3 and 4.
        dogs.cfpp.AddComponent<TouchController>().touchZones = new[] { new TouchZone(), new TouchZone(), new TouchZone(), new TouchZone(), new TouchZone() };
        dogs.joysticks = Obj("joysticks");
        dogs.spider_joystick = Obj("spider_joystick", false);
        dogs.player_camera = Obj("player_camera");
        // The follow camera starts on the walker; the tests expect boarding to move it to the
        // board and leaving the board to move it back.
        dogs.player_camera.AddComponent<VehicleCamera>().target = dog.transform;

        // Every Image and Canvas field is a HUD object of the field's name; Start and the buttons' code show them.
        foreach (var field in typeof(Tranformation).GetFields())
        {
            // GetFields without flags returns public fields only, and each HUD object is named
            // after its field, so Program's HUD line prints field names.
            if (field.FieldType == typeof(Image)) field.SetValue(player, Hud(field.Name, false).AddComponent<Image>());
            if (field.FieldType == typeof(Canvas)) field.SetValue(player, Hud(field.Name).AddComponent<Canvas>());
        }
        player.btn_laser = Hud("btn_laser");
        // One object serves as both flying.btn_flyin and player.flyingButton.
        player.flyingButton = controller.AddComponent<flying>().btn_flyin = Hud("btn_flyin");
        player.flyingUpButton = Hud("flyingUpButton", false);
        player.flyingDownButton = Hud("flyingDownButton", false);
        player.rccCanvas = Hud("rccCanvas");
        player.MainControl = Hud("MainControl");
        player.drivingCam = Obj("drivingCam", false);
        player.drivingCam.AddComponent<VehicleCamera>();
        player.bike_cam = Obj("bike_cam").AddComponent<Camera>();
        player.bike_cam.gameObject.AddComponent<BikeCamera>();

        // The colour cars and replica templates are not put in world; the tests reach them through
        // the player's fields.
        player.yellow_car = Car("yellow_car", false);
        player.white_car = Car("white_car", false);
        player.red_car = Car("red_car", false);
        player.yellowdummy = Replica("yellowdummy");
        player.whitedummy = Replica("whitedummy");
        player.reddummy = Replica("reddummy");
        player.bike_dummy = Replica("bike_dummy");
        player.bike_prefeb = Obj("bike_prefeb");
        player.bike_prefeb.AddComponent<BikeControl>();
        // bike_prefeb's child 0 is biker, and biker's child 0 is rider; the tests expect a clone's
        // BikeCamera.BikerMan to be that rider.
        Obj("rider", true, Obj("biker", true, player.bike_prefeb));
        Obj("body", true, player.bike_prefeb);

        // Pickups are keyed by name in world; the tests expect a driven or ridden pickup to be
        // moved to (0, 0, 50).
        Put(Car("car"), 10, 0, 20);
        Put(Car("YellowCar"), -10, 0, 20);
        Put(Car("WhiteCar"), 30, 0, 40);
        Put(Car("RedCar"), -30, 0, 40);
        Obj("body", true, Put(Obj("bike"), 0, 2, 30)).AddComponent<Renderer>();
        quest.TargetPoint = Put(Obj("TargetPoint"), 100, 0, 100);
        quest.successTargetPoint = Put(Obj("successTargetPoint"), -100, 0, 100);
        MonoBehaviour.RunFrames(0);
    }

    static GameObject Obj(string name, bool active = true, GameObject parent = null)
    {
        var o = new GameObject(name);
        o.SetActive(active);
        o.transform.parent = parent?.transform;
        return o;
    }

    GameObject Hud(string name, bool active = true)
    {
        GameObject o = Obj(name, active);
        hud.Add(o);
        return o;
    }

    GameObject Put(GameObject o, float x, float y, float z)
    {
        o.transform.position = new Vector3(x, y, z);
        // 0.7071 is about sin 45°, so this is a 90° turn about Y, and every object put in world
        // gets it.
        o.transform.rotation = new Quaternion(0, 0.7071f, 0, 0.7071f);
        // The key is the object's name at the time of Put, so renaming the object later leaves the
        // key unchanged.
        world[o.name] = o;
        return o;
    }

    /// <summary>A car with a disabled controller, a frozen Rigidbody, a hidden quest arrow and a body turned half round.</summary>
    static GameObject Car(string name, bool active = true)
    {
        GameObject car = Obj(name, active);
        // The car starts with driving off; the tests expect entering it to enable the controller
        // and set the constraints to None.
        car.AddComponent<RCC_CarControllerV3>().enabled = false;
        car.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        // ArrowObject is child 0 and body is child 1; in the tests, a colour car's replica takes
        // child 1's rotation.
        Obj("ArrowObject", false, car).AddComponent<arrow>();
        GameObject body = Obj("body", true, car);
        body.AddComponent<Renderer>();
        // (0, 1, 0, 0) is a 180° turn about Y.
        body.transform.rotation = new Quaternion(0, 1, 0, 0);
        return car;
    }

    static GameObject Replica(string name)
    {
        GameObject replica = Obj(name);
        // The collider is off and useGravity keeps its false default; the tests expect both to be
        // turned on in clones.
        replica.AddComponent<BoxCollider>().enabled = false;
        replica.AddComponent<Rigidbody>();
        return replica;
    }
}
