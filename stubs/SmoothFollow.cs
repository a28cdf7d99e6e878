// Stand-in for the follow-camera script the game took from elsewhere; Detection2 only looks it up.
using UnityEngine;

public class SmoothFollow : MonoBehaviour { }
