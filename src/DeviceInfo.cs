/*
 * Answers platform questions from Unity's runtime platform and system info. Tablet detection runs
 * once, on Android, by measuring the screen's physical diagonal through Java display metrics.
 */
using UnityEngine;

public static class DeviceInfo
{
    public static Platform PlatformType = Platform.Desktop;

    #region DeviceType
    public static bool IsDesktop
    {
        get
        {
            // Only Windows and macOS players and editors count; every other platform reads false.
            return Application.platform == RuntimePlatform.WindowsPlayer ||
                   Application.platform == RuntimePlatform.WindowsEditor ||
                   Application.platform == RuntimePlatform.OSXEditor ||
                   Application.platform == RuntimePlatform.OSXPlayer ||
                   Application.platform == RuntimePlatform.OSXDashboardPlayer;
        }
    }

    public static bool IsPowerfulDevice
    {
        // Requires more than one CPU core and excludes one device model by exact string match.
        get { return SystemInfo.processorCount > 1 && SystemInfo.deviceModel != "Amazon Kindle Fire"; }
    }

    public static bool IsSmallScreen
    {
        // Anything that is neither a tablet nor a desktop counts as small, so every non-Android
        // mobile platform does.
        get { return !IsTablet && !IsDesktop; }
    }

    private static bool? _isTablet;

    /// <summary>
    /// Measured once and cached for the rest of the run; off Android it is false.
    /// </summary>
    public static bool IsTablet
    {
        get
        {
            if (_isTablet == null)
            {
                // The && short-circuit keeps the Java calls in IsAndroidTablet from running on
                // other platforms.
                _isTablet = Application.platform == RuntimePlatform.Android && IsAndroidTablet();
            }
            return (bool)_isTablet;
        }
    }

    public static bool IsAndroidTablet()
    {
        var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var metrics = new AndroidJavaObject("android.util.DisplayMetrics");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject wm = activity.Call<AndroidJavaObject>("getWindowManager");
        AndroidJavaObject display = wm.Call<AndroidJavaObject>("getDefaultDisplay");
        display.Call("getMetrics", metrics);

        int heightPixels = metrics.Get<int>("heightPixels"); // gets the value of a field
        int widthPixels = metrics.Get<int>("widthPixels");
        float xdpi = metrics.Get<float>("xdpi");
        float ydpi = metrics.Get<float>("ydpi");

        // Pixels divided by dots per inch give inches. For example, 1280x800 at 160 dpi is 8 by 5
        // inches, a diagonal of about 9.4, so it counts as a tablet.
        float inchesX = widthPixels / xdpi;
        float inchesY = heightPixels / ydpi;
        double diagonal = System.Math.Sqrt(System.Math.Pow(inchesX, 2) + System.Math.Pow(inchesY, 2));

        return diagonal >= 6;
    }
    #endregion
}
