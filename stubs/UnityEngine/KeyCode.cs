// Stand-in for the Unity engine (UnityEngine): the keys the game reads (Unity's values).
namespace UnityEngine
{
	public enum KeyCode
	{
		Backspace = 8,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha1 = 49,
		Alpha2 = 50,
		A = 97,
		D = 100,
		W = 119,
		UpArrow = 273,
		RightArrow = 275,
		LeftArrow = 276
	}
}
