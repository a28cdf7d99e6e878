// Stand-in for the vehicle-physics script the game took from elsewhere, with the members the
// game's scripts call: whether the player drives it, and the score that Detection2 halves.
using UnityEngine;

public class VehicleControl : MonoBehaviour
{
    public bool active = true;
    public static int myscore;
}
