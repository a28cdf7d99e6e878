// Stand-in for the vehicle camera script the game took from elsewhere. near() and far() are the
// messages Detection2 sends it at a tunnel's start and end: they bring the camera nearer and back.
using UnityEngine;

public class VehicleCamera : MonoBehaviour
{
    public float distance = 8;

    void near() { distance = 4; }

    void far() { distance = 8; }
}
