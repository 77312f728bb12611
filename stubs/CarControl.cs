// Stands in for the car controller of the vehicle-physics asset on the player car: only the gear
// that the game reads, from how the car's Rigidbody moves against the way the car faces.
using UnityEngine;

public class CarControl : MonoBehaviour
{
    public string getGear()
    {
        float along = Vector3.Dot(GetComponent<Rigidbody>().velocity, transform.forward);
        return along > 0 ? "D" : along < 0 ? "R" : "N";
    }
}
