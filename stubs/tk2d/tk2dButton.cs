// Stand-in for 2D Toolkit (1.x) tk2dButton: a button object; the game only reaches its collider.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
}
