/*
 * Static shortcut that closes the application through Unity's Application.Quit.
 */
using UnityEngine;

public static class QuitHelper
{
	public static void Quit()
	{
		Application.Quit();
	}
}
