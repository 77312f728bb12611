using UnityEngine;

[System.Serializable]
public class PlayerCar_Script : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares one counter and it keeps its value across scene loads;
    /// nothing here resets it.
    /// </summary>
    [System.NonSerialized]
    public static float distanceCovered;
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public float[] GearRatio; // Gear Ratios
    public int CurrentGear; // The current gear the car is in
    public float EngineTorque = 600.0f; // The maximum torque the motor can generate
    public float MaxEngineRPM = 3000.0f; // The maximum RPM the car can accelerate to
    public float MinEngineRPM = 1000.0f; // The minimum RPM the car needs to get acceleration
    public GameObject leftBrakeLights;
    public GameObject rightBrakeLights;
    public Joystick movementJoystick;
    private float EngineRPM; // The current engine RPM the car is driving at
    private Transform thisTransform;

    // --- AUDIO VARIABLES
    public AudioSource accelerateAudio;
    public float accelarateVolume;
    public AudioSource crashAudio;
    public float crashVolume;
    public AudioSource backgroundScore;
    public float backgroundVolume;
    public float motorInputL; //Left Motor Torque
    public float gearInputL;
    public AudioClip accelerate;
    public AudioClip crash;
    public AudioClip bgMusic;
    public float speed = 10f;
    private float moveValue;
    public int gear;
    private float moveSound;
    private Vector3 movement; //Accessor to read joystick
    public float curDir;
    public float vertSpeed;
    private Vector3 rota;

    // Use this for initialization
    public virtual void Awake()
    {
        //Sound
        accelerateAudio = gameObject.AddComponent<AudioSource>();
        accelerateAudio.loop = true;
        accelerateAudio.playOnAwake = false;
        accelerateAudio.clip = accelerate;
        accelerateAudio.volume = accelarateVolume;
        crashAudio = gameObject.AddComponent<AudioSource>();
        crashAudio.loop = false;
        crashAudio.playOnAwake = false;
        crashAudio.clip = crash;
        crashAudio.volume = crashVolume;
        backgroundScore = gameObject.AddComponent<AudioSource>();
        backgroundScore.loop = true;
        backgroundScore.playOnAwake = true;
        backgroundScore.clip = bgMusic;
        backgroundScore.volume = backgroundVolume;
        
    }

    public virtual void Start()
    {
        Vector3 centerOfMass = GetComponent<Rigidbody>().centerOfMass;
        // The centre of mass is lowered to -1.5 on the local Y axis so the car is harder to roll
        // over.
        centerOfMass.y = -1.5f;
        GetComponent<Rigidbody>().centerOfMass = centerOfMass;
        thisTransform = GetComponent<Transform>();
    }

    // Update is called once per frame
    public virtual void Update()
    {
        Sound();
        //For Joystick input
        if (movementJoystick)
            movement = movementJoystick.GetAxis();
        // Only inputs longer than 1 are shortened, so a diagonal push never gives more than full
        // throttle while small pushes keep partial throttle.
        if (movement.sqrMagnitude > 1)
            movement.Normalize();


        // Drag grows with speed; at 50 m/s it is 0.2.
        GetComponent<Rigidbody>().drag = GetComponent<Rigidbody>().velocity.magnitude / 250;
        // This is the average front wheel rpm times the current gear ratio, e.g. (300 + 500) / 2 *
        // 4 = 1600. Every ratio must be non-zero and CurrentGear must be a valid index.
        EngineRPM = ((FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2) * GearRatio[CurrentGear]; // We determine the speed of the car
        ShiftGears(); // We perform the gear change operations
        // Abs lets reversing raise the pitch too. At 1500 of 3000 RPM the pitch is 1.5, and it is
        // capped at 2 once RPM reaches the maximum.
        GetComponent<AudioSource>().pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1.0f; // We set the pitch of the car's engine audio source
        if (GetComponent<AudioSource>().pitch > 2.0f)
            GetComponent<AudioSource>().pitch = 2.0f;
        // This counts frames rather than metres, so the total depends on frame rate.
        if (EngineRPM > 0 && !DirectionScript.wrongDirection)
        {
            distanceCovered += 1;
            print("Distance Covered:" + distanceCovered);

        }

        //Based on Joystick Input

        FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * movement.y * 50;
        FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * movement.y * 50;

        //Touch screen tilt steering

        if (Input.acceleration.y > 20)
        {
            Vector3 accel = Input.acceleration;
            accel.y = 20;
        }
        // A tilt of 0.5 on the Y axis gives a 25 degree steer angle.
        FrontLeftWheel.steerAngle = 50 * Input.acceleration.y;
        FrontRightWheel.steerAngle = 50 * Input.acceleration.y;
              

        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(transform.position, -transform.up, out hit))
        {
            Quaternion terrainRotation = Quaternion.FromToRotation(transform.up, hit.normal);
        }
    }

    // This function handles the gear shifting
    public virtual void ShiftGears()
    {
        // Both checks use only the left wheel's rpm. If no gear fits, the current gear is kept.
        int AppropriateGear; // The appropriate gear to use
        // If the engine's RPM is too high we need to shift up
        if (EngineRPM >= MaxEngineRPM)
        {
            AppropriateGear = CurrentGear;
            // Scanning up from gear 0 picks the first gear that brings RPM below the maximum, so
            // ratios are expected in descending order.
            for (int gc = 0; gc < GearRatio.Length; gc++)
            {
                if (FrontLeftWheel.rpm * GearRatio[gc] < MaxEngineRPM)
                {
                    AppropriateGear = gc;
                    break;
                }
            }
            CurrentGear = AppropriateGear;
        }
        // If the engine's RPM is too low we need to shift down
        if (EngineRPM <= MinEngineRPM)
        {
            AppropriateGear = CurrentGear;
            // Scanning down from the last gear picks the highest index that keeps RPM above the
            // minimum.
            for (int gc = GearRatio.Length - 1; gc >= 0; gc--)
            {
                if (FrontLeftWheel.rpm * GearRatio[gc] > MinEngineRPM)
                {
                    AppropriateGear = gc;
                    break;
                }
            }
            CurrentGear = AppropriateGear;
        }
    }

    public virtual void Sound()
    {
        // The music is restarted whenever it is not playing, including after a pause.
        if (!backgroundScore.isPlaying)
            backgroundScore.Play(); 
        
        //Running Car
        if (GamePause.gamePaused == false)
        {
            if (EngineRPM >= 200)
            {
                if (!accelerateAudio.isPlaying)
                    accelerateAudio.Play();
            }
        }
        else if (GamePause.gamePaused == true)
            accelerateAudio.Stop();
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // Only an object named exactly "Terrain" is ignored. The crash sound is not restarted
        // while it is still playing.
        if (collision.gameObject.name == "Terrain")
            return;
        if (!crashAudio.isPlaying)
            crashAudio.Play();
    }
}
