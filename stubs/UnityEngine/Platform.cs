// Stand-in for what Unity reads from the device it runs on and from the player. Where only the
// engine or the player could say, the host sets it; each such member says so.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        OSXDashboardPlayer,
        WindowsEditor,
        Android
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static LogCallback _logCallback;

        /// <summary>The stand-in's own: the platform that the host plays.</summary>
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;

        /// <summary>The stand-in's own, for the host: runs one frame of deltaTime seconds. Destroys what
        /// is due, then calls Update and then OnGUI of each live behaviour; GUI.pressed lasts this frame.</summary>
        public static void RunFrame(float deltaTime)
        {
            Object.Now += deltaTime;
            foreach (var due in Object.Doomed.Where(d => d.Value <= Object.Now).ToArray())
            {
                Object.Doomed.Remove(due);
                Object.Destroy(due.Key);
            }
            GUI.drawn.Clear();
            var behaviours = GameObject.Live.SelectMany(o => o.Components).OfType<MonoBehaviour>().ToArray();
            foreach (var behaviour in behaviours) Object.SendMessage(behaviour, "Update");
            foreach (var behaviour in behaviours) Object.SendMessage(behaviour, "OnGUI");
            GUI.pressed = null;
        }

        public static string loadedLevelName { get; private set; }

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            _logCallback = handler;
        }

        internal static void Log(string condition, string stackTrace, LogType type)
        {
            if (_logCallback != null) _logCallback(condition, stackTrace, type);
        }
    }

    public static class Debug
    {
        /// <summary>The stand-in's own: whether the host plays a debug build.</summary>
        public static bool isDebugBuild;

        public static void Log(object message)
        {
            Application.Log(message.ToString(), Environment.StackTrace, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Application.Log(message.ToString(), Environment.StackTrace, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Application.Log(message.ToString(), Environment.StackTrace, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
        }
    }

    public static class Screen
    {
        /// <summary>The stand-in's own: the screen's size, which the host sets.</summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Input
    {
        /// <summary>The stand-in's own: the player's pointer, which the host sets: whether each mouse
        /// button (or, for 0, one touch) is held, and where.</summary>
        public static readonly bool[] heldButtons = new bool[3];
        public static Vector3 mousePosition;

        public static bool GetMouseButton(int button)
        {
            return heldButtons[button];
        }
    }

    public static class SystemInfo
    {
        /// <summary>This machine's core count, which the host may set to stand for another device.</summary>
        public static int processorCount = Environment.ProcessorCount;

        /// <summary>The stand-in's own: the device's model, which the host sets.</summary>
        public static string deviceModel = "PC";

        public static string processorType { get { return RuntimeInformation.ProcessArchitecture.ToString(); } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static string deviceName { get { return Environment.MachineName; } }

        public static string deviceUniqueIdentifier
        {
            get { return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : ""; }
        }

        // As a machine with no graphics device reports them.
        public static int graphicsDeviceID { get { return 0; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static int graphicsMemorySize { get { return 0; } }
        public static int graphicsShaderLevel { get { return 0; } }
    }

    /// <summary>
    /// Stand-in for Unity's Android bridge, standing for an Android device: it knows the one path from
    /// UnityPlayer's currentActivity to its display's metrics. A class, method or field that it does
    /// not stand for throws, as a missing one does through JNI; off Android it throws, as Unity's does.
    /// </summary>
    public class AndroidJavaObject
    {
        /// <summary>The stand-in's own: the device's display, which the host sets.</summary>
        public static int displayWidthPixels = 480;
        public static int displayHeightPixels = 800;
        public static float displayXdpi = 240;
        public static float displayYdpi = 240;

        private static readonly string[] Classes =
        {
            "com.unity3d.player.UnityPlayer", "android.app.Activity", "android.view.WindowManager",
            "android.view.Display", "android.util.DisplayMetrics"
        };

        private readonly string _className;
        private readonly Dictionary<string, object> _fields = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args)
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                throw new Exception("AndroidJavaObject is only supported on Android");
            }
            if (!Classes.Contains(className))
            {
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            }
            _className = className;
            if (className == "android.util.DisplayMetrics")
            {
                SetMetrics(0, 0, 0, 0);
            }
            if (className == "com.unity3d.player.UnityPlayer")
            {
                _fields["currentActivity"] = new AndroidJavaObject("android.app.Activity");
            }
        }

        public T Get<T>(string fieldName)
        {
            object value;
            if (!_fields.TryGetValue(fieldName, out value))
            {
                throw new Exception("java.lang.NoSuchFieldError: " + _className + "." + fieldName);
            }
            return (T)value;
        }

        public T GetStatic<T>(string fieldName)
        {
            return Get<T>(fieldName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        private object Invoke(string methodName, object[] args)
        {
            switch (_className + "." + methodName)
            {
                case "android.app.Activity.getWindowManager":
                    return new AndroidJavaObject("android.view.WindowManager");
                case "android.view.WindowManager.getDefaultDisplay":
                    return new AndroidJavaObject("android.view.Display");
                case "android.view.Display.getMetrics":
                    ((AndroidJavaObject)args[0]).SetMetrics(displayWidthPixels, displayHeightPixels, displayXdpi, displayYdpi);
                    return null;
            }
            throw new Exception("java.lang.NoSuchMethodError: " + _className + "." + methodName);
        }

        private void SetMetrics(int widthPixels, int heightPixels, float xdpi, float ydpi)
        {
            _fields["widthPixels"] = widthPixels;
            _fields["heightPixels"] = heightPixels;
            _fields["xdpi"] = xdpi;
            _fields["ydpi"] = ydpi;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
