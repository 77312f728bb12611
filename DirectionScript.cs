using UnityEngine;

[System.Serializable]
public class DirectionScript : MonoBehaviour
{
    [System.NonSerialized]
    public static bool wrongDirection;
    public Texture aTexture;
    public Texture resetTexture;
    [System.NonSerialized]
    public static int distanceCovered;
    public int lapCount = 1;
    public GUISkin newSkin;
    public Transform[] safePoints;
    private int resetTime;
    private bool resetNow = true;
    private int resetCounter;

    public virtual void Update()
    {
        //To Reset Player Car
        if (Input.GetKeyDown(KeyCode.R) && resetNow)
        {
            // After a reset, further resets are blocked for 150 frames, about 2.5 s at 60 fps.
            resetNow = false;
            ResetCar();
        }
        if (!resetNow)
        {
            resetCounter++;
            if (resetCounter == 150)
            {
                resetNow = true;
                resetCounter = 0;
            }

        }
        if (resetTime == Time.time)
            resetNow = true;
        // Distance counts only while the gear reads "D" and the car is not driving the wrong way.
        if (GetComponent<CarControl>().getGear() == "D" && !wrongDirection)
        {
            distanceCovered++;
            print("Distance Covered: " + distanceCovered);
        }
        else
            print("Distance Not covered..." + GetComponent<CarControl>().getGear());
        Transform nearestTransform = null;
        // Find the nearest position
        float bestDist = 200;
        var currPosition = transform.position;
        foreach (var stPoint in safePoints)
        {
            var dist = Vector3.Distance(currPosition, stPoint.position);
            if (bestDist <= dist)
                continue;
            bestDist = dist;
            nearestTransform = stPoint;
        }
        var angle = nearestTransform == null ? 0 : Vector3.Angle(nearestTransform.forward, transform.forward);
        // The car counts as driving the wrong way when it faces 90 degrees or more away from the
        // nearest safe point, e.g. 120 degrees; with no safe point within 200 it does not.
        if (angle >= 90)
            wrongDirection = true;
        else
            wrongDirection = false;
    }

    public virtual void ResetCar()
    {
        Transform nearestTransform = null;
        // Find the nearest position
        var bestDist = 150f;
        var currPosition = transform.position;
        foreach (var stPoint in safePoints)
        {
            var dist = Vector3.Distance(currPosition, stPoint.position);
            if (bestDist <= dist)
                continue;
            bestDist = dist;
            nearestTransform = stPoint;
        }
        // No safe point within 150: nothing to reset to, so no cooldown either.
        if (nearestTransform == null)
        {
            resetNow = true;
            return;
        }
        transform.position = nearestTransform.position;
        transform.rotation = nearestTransform.rotation;
        transform.Translate(0, 0, 0);
        // Gets current RigidBody of this gameObject
        GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

    //Using GUI
    public virtual void OnGUI()
    {
        //Displays the new skin
        if (newSkin != null)
            GUI.skin = newSkin;
        if (wrongDirection)
            GUI.DrawTexture(new Rect(Screen.width / 2, Screen.height / 2, 60, 60), aTexture);
        // The button is sized at the texture size divided by 1.8. It is still drawn during the
        // cooldown, but clicks do nothing until resetNow is true again.
        if (!GamePause.gamePaused && GUI.Button(new Rect(Screen.width - resetTexture.width - 20, Screen.height - resetTexture.height / 1.8f - 50, resetTexture.width / 1.8f, resetTexture.height / 1.8f), resetTexture, string.Empty) && resetNow)
        {
            resetNow = false;
            ResetCar();
        }
    }
}
