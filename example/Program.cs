/*
 * Reads commands from standard input until it ends and drives the scene with them. The words wait,
 * speed and quest are handled here, and any other first word is taken as a public method declared
 * on Tranformation and invoked by reflection on the scene's player. Each command is followed by
 * one frame and a line that echoes it with the active HUD objects, the walker's state and
 * position, and the active cameras with their targets. A failing command prints its error instead,
 * and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The start: builds the scene, then takes one command a line from standard input (see README),
// runs a frame after each and prints what the HUD, the walker and the cameras show.
var scene = new Scene();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    try
    {
        Run(words);
        // RunFrames(0) still runs one frame, so Start, Update and due coroutines react to the
        // command before the state is printed.
        MonoBehaviour.RunFrames(0);
        Console.WriteLine($"{line} | {Show()}");
    }
    catch (Exception e)
    {
        // Invoke wraps the called method's exception in TargetInvocationException, so the inner
        // message is shown; a missing word or an unparsable number also ends up here.
        Console.WriteLine($"{line} | error: {(e.InnerException ?? e).Message}");
    }
}

void Run(string[] words)
{
    Tranformation player = scene.player;
    switch (words[0])
    {
        case "wait":
            MonoBehaviour.RunFrames(Number(words[1]));
            return;
        case "speed":
            // An active bike camera sends the speed to the bike it follows; otherwise the speed
            // goes to the car the driving camera follows, and with no target this line throws and
            // an error is printed.
            if (player.bike_cam.gameObject.activeSelf)
                player.bike_cam.GetComponent<BikeCamera>().target.GetComponent<BikeControl>().speed = Number(words[1]);
            else
                player.drivingCam.GetComponent<VehicleCamera>().target.GetComponent<RCC_CarControllerV3>().speed = Number(words[1]);
            return;
        case "quest":
            FieldInfo field = typeof(QuestManager).GetField(words[1]) ?? throw new ArgumentException($"no quest field {words[1]}");
            field.SetValue(scene.quest, bool.Parse(words[2]));
            return;
    }
    // DeclaredOnly keeps out inherited members such as StartCoroutine.
    MethodInfo method = typeof(Tranformation).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
        ?? throw new ArgumentException($"no method {words[0]}");
    Type parameter = method.GetParameters().FirstOrDefault()?.ParameterType;
    // Arguments follow the first parameter's type: "spawnWalkerAtPoint 1 2 3" gives new Vector3(1,
    // 2, 3), and "showDriveButton car" passes scene.world["car"].
    object[] arguments =
        parameter == null ? [] :
        parameter == typeof(Vector3) ? [new Vector3(Number(words[1]), Number(words[2]), Number(words[3]))] :
        [scene.world.GetValueOrDefault(words[^1]) ?? throw new ArgumentException($"no object {words[^1]}")];
    method.Invoke(player, arguments);
}

// Invariant culture, so 9.9 parses with a dot whatever the machine's locale.
float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

string Show()
{
    GameObject walker = scene.dogs.germanshepherds;
    var cameras = new (GameObject camera, Transform target)[]
    {
        (scene.dogs.player_camera, scene.dogs.player_camera.GetComponent<VehicleCamera>().target),
        (scene.player.drivingCam, scene.player.drivingCam.GetComponent<VehicleCamera>().target),
        (scene.player.bike_cam.gameObject, scene.player.bike_cam.GetComponent<BikeCamera>().target),
    };
    return $"HUD: {string.Join(" ", scene.hud.Where(o => o.activeSelf).Select(o => o.name))}"
        + $" | walker {(walker.activeSelf ? "on" : "off")} at {walker.transform.position}"
        + $" | camera: {string.Join(", ", cameras.Where(c => c.camera.activeSelf).Select(c => $"{c.camera.name} -> {c.target?.name}"))}";
}
