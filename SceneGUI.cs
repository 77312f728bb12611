using UnityEngine;

public class SceneGUI : MonoBehaviour
{
    // The car chosen before the race.
    public static int index;
}
