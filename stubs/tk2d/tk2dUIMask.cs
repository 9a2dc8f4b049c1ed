// Stand-in for 2D Toolkit (tk2d): the UI mask, referenced by the game only.
using UnityEngine;

public class tk2dUIMask : MonoBehaviour
{
}
