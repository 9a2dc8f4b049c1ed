// Stand-in for 2D Toolkit (tk2d): font data, referenced by the game only.
using UnityEngine;

public class tk2dFontData : MonoBehaviour
{
}
