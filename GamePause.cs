/*
 * One static flag that the race scripts read to tell whether play is paused.
 */
using UnityEngine;

public class GamePause : MonoBehaviour
{
    public static bool gamePaused;
}
