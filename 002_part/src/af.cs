using UnityEngine;

public class af : MonoBehaviour
{
    public static bool gamePaused;
}
