/*
 * Each call steps to the next display mode: 1920x1080 fullscreen, 1366x768 fullscreen, 1280x720
 * windowed, 854x480 windowed, then back. fullScreen1920 starts true, so the first call switches to
 * 1366x768.
 */
using UnityEngine;

public class ScreenResolutionScript : MonoBehaviour
{
    public void changeResolution()
    {
        if (fullScreen1920)
        {
            Screen.SetResolution(1366, 768, FullScreenMode.ExclusiveFullScreen);
            fullScreen1920 = false;
            fullScreen1366 = true;
        }
        else if (fullScreen1366)
        {
            Screen.SetResolution(1280, 720, false);
            fullScreen1366 = false;
            window1280 = true;
        }
        else if (window1280)
        {

            Screen.SetResolution(854, 480, false);
            // With every flag now false, the next call falls into the else branch.
            window1280 = false;
        }
        else
        {
            Screen.SetResolution(1920, 1080, FullScreenMode.ExclusiveFullScreen);
            fullScreen1920 = true;
        }
    }

    private bool fullScreen1920 = true, fullScreen1366, window1280;
    public GameObject full1920;

}
