/*
 * Builds in code the objects the race scripts expect. These are a player car carrying physics,
 * collider, renderer and script components, four enemy cars with renderers, five materials, three
 * safe points, and two car-selection objects wired to the same cars. Frame plays one engine frame
 * on the player car only, so the scripts on the selection objects run only when sent Start by
 * hand.
 */
using UnityEngine;

// The race scene as its scene file would hold it, built in code, and the engine's frame.
public class RaceScene
{
    public readonly GameObject player = new GameObject("Player");
    public readonly GameObject[] enemies = new GameObject[4];
    public readonly Material[] mats = new Material[5];
    public readonly Transform[] safePoints = new Transform[3];
    public readonly DirectionScript direction;
    public readonly PlayerCar_Script car;
    public readonly CarSelection carSelection;
    public readonly CarSelection2 carSelection2;

    public RaceScene()
    {
        // ResetButton is derived from this size: 800 × 480 puts its point at (710, 420).
        Screen.width = 800;
        Screen.height = 480;
        for (int i = 0; i < mats.Length; i++)
            mats[i] = new Material { name = "Material " + i };
        for (int i = 0; i < enemies.Length; i++)
        {
            enemies[i] = new GameObject("Enemy " + (i + 1));
            enemies[i].AddComponent<Renderer>();
        }
        // Safe points every 100 along the track, all facing along it.
        for (int i = 0; i < safePoints.Length; i++)
        {
            safePoints[i] = new GameObject("Safe point " + i).transform;
            safePoints[i].position = new Vector3(0, 0, 100 * i);
        }

        // SendMessage reaches components in the order they are added here, so each frame
        // DirectionScript gets Update and OnGUI before PlayerCar_Script does.
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        player.AddComponent<ColliderFriction>().frictionValue = 0.8f;
        player.AddComponent<Renderer>();
        player.AddComponent<CarControl>();
        direction = player.AddComponent<DirectionScript>();
        direction.safePoints = safePoints;
        direction.aTexture = new Texture { name = "Wrong way", width = 60, height = 60 };
        direction.resetTexture = new Texture { name = "Reset", width = 90, height = 90 };
        car = player.AddComponent<PlayerCar_Script>();
        // The wheels and joystick sit on their own objects, so player.SendMessage never reaches
        // them. The host sets wheel rpm on them directly.
        car.FrontLeftWheel = new GameObject("Front left wheel").AddComponent<WheelCollider>();
        car.FrontRightWheel = new GameObject("Front right wheel").AddComponent<WheelCollider>();
        // The tests' numbers use the first ratio, 4, for gear 0: 600 / 4 for torque and wheel rpm
        // × 4 for the engine.
        car.GearRatio = new[] { 4f, 3f, 2f, 1.5f, 1f };
        car.movementJoystick = new GameObject("Joystick").AddComponent<Joystick>();
        car.accelerate = new AudioClip { name = "Engine" };
        car.crash = new AudioClip { name = "Crash" };
        car.bgMusic = new AudioClip { name = "Music" };

        carSelection = new GameObject("Five-car race").AddComponent<CarSelection>();
        carSelection.mats = mats;
        carSelection.playerCar = player;
        carSelection.enemy1Car = enemies[0];
        carSelection.enemy2Car = enemies[1];
        carSelection.enemy3Car = enemies[2];
        carSelection.enemy4Car = enemies[3];
        carSelection2 = new GameObject("Four-car race").AddComponent<CarSelection2>();
        carSelection2.mats = mats;
        carSelection2.playerCar = player;
        // The four-car selection wires only three enemies, so the fourth keeps whatever the
        // five-car selection gave it.
        carSelection2.enemyCar = enemies[0];
        carSelection2.enemy2Car = enemies[1];
        carSelection2.enemy3Car = enemies[2];
    }

    // A point inside the reset button, where OnGUI draws it.
    public Vector3 ResetButton => new Vector3(Screen.width - 90, Screen.height - 60, 0);

    // One frame: time moves on, the player car gets Update and OnGUI, and this frame's key press
    // and click are spent.
    public void Frame()
    {
        Time.time += 1 / 60f;
        // Drawn is cleared before OnGUI, so afterwards it holds only this frame's textures.
        GUI.drawn.Clear();
        player.SendMessage("Update");
        player.SendMessage("OnGUI");
        // The key press and the click last one frame, as GetKeyDown does. A click that no button
        // took is dropped.
        Input.keyDown = null;
        GUI.click = null;
    }
}
