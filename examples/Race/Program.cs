/*
 * Plays the race scene from the console for the car index in the first argument (0 by default). It
 * wakes the player car, runs both car selections and prints their colours. It then drives 220
 * scripted frames with a spin, an R-key reset, a button reset and two collisions, and prints the
 * car's end state. The engine classes here do no physics, so the loop sets wheel rpm, velocity and
 * position itself before each RaceScene.Frame.
 */
using System;
using System.Linq;
using UnityEngine;

// The start: plays the engine's part for the race scene, with the car that the menu chose.
SceneGUI.index = args.Length > 0 ? int.Parse(args[0]) : 0;
var scene = new RaceScene();
var player = scene.player;
var body = player.GetComponent<Rigidbody>();
// Awake goes to every component before any of them gets Start, in the order the engine uses.
player.SendMessage("Awake");
player.SendMessage("Start");
Console.WriteLine($"== friction {player.GetComponent<Collider>().material.dynamicFriction}");
// Both selections paint the same player and the same first three enemies, so the second line shows
// the four-car pick written over the first.
foreach (var (selection, enemies) in new[] { (scene.carSelection.gameObject, 4), (scene.carSelection2.gameObject, 3) })
{
    selection.SendMessage("Start");
    Console.WriteLine($"== {selection.name}: player {player.GetComponent<Renderer>().material.name}, enemies "
        + string.Join(", ", scene.enemies.Take(enemies).Select(e => e.GetComponent<Renderer>().material.name)));
}

// Joystick forward, the device tilted; the car starts 30 along the track.
Input.axes["Vertical"] = 1;
Input.acceleration = new Vector3(0, 0.2f, 0);
player.transform.position = new Vector3(0, 0, 30);
for (int frame = 1; frame <= 220; frame++)
{
    // The physics: the wheels speed up and the car rolls on.
    scene.car.FrontLeftWheel.rpm = scene.car.FrontRightWheel.rpm = 4 * frame;
    body.velocity = new Vector3(0, 0, frame / 10f);
    // Each frame moves the car velocity/60 along z, which is frame/600. By frame 60 it has gone
    // 1830/600 = 3.05 past 30.
    player.transform.position = new Vector3(0, 0, player.transform.position.z + body.velocity.z / 60);
    if (frame == 60)
        player.transform.rotation = Quaternion.FromToRotation(Vector3.forward, new Vector3(1, 0, -1));
    if (frame == 61)
        Input.keyDown = KeyCode.R;
    if (frame == 215)
        GUI.click = scene.ResetButton;
    scene.Frame();
    if (frame == 60)
        Console.WriteLine($"== spun round: wrong way {DirectionScript.wrongDirection}, drawn {GUI.drawn.FirstOrDefault()?.name}");
    if (frame == 61 || frame == 215)
        Console.WriteLine($"== reset ({(frame == 61 ? "R" : "button")}): position z {player.transform.position.z}, "
            + $"speed {body.velocity.magnitude}, wrong way {DirectionScript.wrongDirection}");
    if (frame == 62)
        foreach (var name in new[] { "Terrain", "Barrier" })
        {
            player.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject(name) });
            Console.WriteLine($"== hit {name}: crash sound playing {scene.car.crashAudio.isPlaying}");
        }
}

Console.WriteLine($"== gear {player.GetComponent<CarControl>().getGear()}, gearbox {scene.car.CurrentGear}, "
    + $"engine pitch {player.GetComponent<AudioSource>().pitch}, motor torque {scene.car.FrontLeftWheel.motorTorque}, "
    + $"steer {scene.car.FrontLeftWheel.steerAngle}, drag {body.drag}, centre of mass y {body.centerOfMass.y}");
Console.WriteLine($"== distance covered {DirectionScript.distanceCovered} (direction), {PlayerCar_Script.distanceCovered} (car)");
Console.WriteLine($"== sounds playing: engine {scene.car.accelerateAudio.isPlaying}, crash {scene.car.crashAudio.isPlaying}, "
    + $"music {scene.car.backgroundScore.isPlaying}");
