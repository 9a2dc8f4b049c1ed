/*
 * Polls the screen size; other code must call CheckScreenSize every frame. ScreenResized is raised
 * whenever the width or height differs from the last values seen. The starting values of -1 make
 * the first call always fire.
 */
using System;
using UnityEngine;

public class ScreenResizeListener
{
    static int _previousWidth = -1;
    static int _previousHeight = -1;

    public static event Action ScreenResized;

    public static void CheckScreenSize()
    {
        if (_previousWidth == Screen.width && _previousHeight == Screen.height)
            return;

        _previousWidth = Screen.width;
        _previousHeight = Screen.height;

        if (ScreenResized != null)
            ScreenResized();
    }
}
