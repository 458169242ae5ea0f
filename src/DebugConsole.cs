/*
 * Shows an in-game log window, drawn with Unity's immediate-mode GUI while it is open. Messages
 * arrive through the static Log helpers, which go through a singleton found or created on first
 * use, and through Unity's own log callback, which Awake hooks up. They are kept in a list capped
 * at MaxLinesForDisplay and drawn on each GUI pass, coloured by their type or by a custom colour.
 * A table of lower-cased command names maps to callbacks, which appear as buttons under the log;
 * Awake registers three of them.
 */
using System;
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class DebugConsole : MonoBehaviour
{
    public enum MessageTypes
    {
        Normal,
        Error,
        Warning,
        Command,
        System
    }

    public enum Mode
    {
        Log,
        WatchVars
    }

    /// <summary>
    /// Buttons in the window call these callbacks with no arguments, so args arrives as an empty
    /// array.
    /// </summary>
    public delegate void DebugCommand(params string[] args);

    public Font ConsoleFont;
    /// <summary>
    /// Cap on kept messages. Each new message beyond it drops the oldest one.
    /// </summary>
    public int MaxLinesForDisplay = 50;
    public Color DefaultTextColor = Color.white;
    /// <summary>
    /// When set, an exception logged through Unity opens the window, but only in debug builds.
    /// </summary>
    public bool PopupOnException;

    private static DebugConsole _instance = null;

    private Mode _mode;
    /// <summary>
    /// Keys are stored lower-cased, so registration, lookup and removal ignore case.
    /// </summary>
    private Dictionary<string, DebugCommand> _cmdTable;
    private StringBuilder _displayString;
    private Rect _windowRect;
    private Vector2 _logScrollPos = Vector2.zero;
    private bool _isOpen;
    private List<Message> _messages;
    private Vector2 _toolBoxScrollPos;
    private bool scaling;

    /// <summary>
    /// The getter goes through Instance and so may create the console. The setter is ignored
    /// outside debug builds.
    /// </summary>
    public static bool IsOpen
    {
        get { return Instance._isOpen; }
        set
        {
            if (Debug.isDebugBuild)
            {
                Instance._isOpen = value;
            }
        }
    }

    public static DebugConsole Instance
    {
        get
        {
            // Lookup order: the cached instance, then any DebugConsole already in the scene, then
            // a new GameObject carrying one.
            if (_instance == null)
            {
                // Try to find it in the scene
                _instance = FindObjectOfType(typeof (DebugConsole)) as DebugConsole;

                // doesn't exist, create one
                if (_instance == null)
                {
                    var cmdObj = new GameObject();
                    // Adding the component runs its Awake, which registers the commands and hooks
                    // the Unity log before the lookup below runs.
                    cmdObj.AddComponent("DebugConsole");
                    cmdObj.name = "Debug Console";

                    _instance = FindObjectOfType(typeof (DebugConsole)) as DebugConsole;
                }
            }

            return _instance;
        }
    }

    private void Awake()
    {
        // A second console removes only its own component. The first stays the singleton, and this
        // GameObject is left in place.
        if (_instance != null && _instance != this)
        {
            Destroy(this);
            return;
        }

        _instance = this;
        _messages = new List<Message>();
        // The window fills the screen less a 10-pixel margin on each side. For example, 1280x720
        // gives a 1260x700 window at (10, 10).
        _windowRect = new Rect(10, 10, Screen.width - 20, Screen.height - 20);
        _cmdTable = new Dictionary<string, DebugCommand>();
        _displayString = new StringBuilder();

        // Dictionary.Add throws on a duplicate key, so registering one of these three names again
        // elsewhere fails.
        RegisterCommandCallback("close", CMDClose);
        RegisterCommandCallback("clear", CMDClear);
        RegisterCommandCallback("sysinfo", CMDSysInfo);

        AttachToDebugLog();
    }

    private void OnGUI()
    {
        if (!_isOpen)
        {
            return;
        }

        GUI.skin.font = ConsoleFont;

        // The fixed id -1111 ties this window to the BringWindowToFront call below, which keeps
        // the console above other GUI windows.
        _windowRect = GUI.Window(-1111, _windowRect, MainWindow, "Debug Console");
        GUI.BringWindowToFront(-1111);
    }

    public static void Log(string text)
    {
        Instance.LogMessage(text);
    }

    public static void Log(string text, MessageTypes messageType)
    {
        Instance.LogMessage(text, messageType);
    }

    public static void Log(string text, Color displayColor)
    {
        Instance.LogMessage(text, displayColor);
    }

    public static void Log(string text, MessageTypes messageType, Color displayColor, bool useCustomColor)
    {
        Instance.LogMessage(text, messageType, displayColor, useCustomColor);
    }

    public static void LogWarning(string text)
    {
        Instance.LogMessage(text, MessageTypes.Warning);
    }

    public static void LogError(string text)
    {
        Instance.LogMessage(text, MessageTypes.Error);
    }

    public static void Clear()
    {
        Instance.ClearLog();
    }

    public static void RegisterCommand(string commandString, DebugCommand commandCallback)
    {
        Instance.RegisterCommandCallback(commandString, commandCallback);
    }

    public static void UnRegisterCommand(string commandString)
    {
        Instance.UnRegisterCommandCallback(commandString);
    }

    public void CMDClose(params string[] args)
    {
        _isOpen = false;
    }

    public void CMDClear(params string[] args)
    {
        ClearLog();
    }

    private static void CMDSysInfo(string[] args)
    {
        // Writes three System-type lines, shown in green, describing the CPU, the device and the
        // graphics hardware.
        Log(string.Format("CPU: {0}, cores: {1}, sysMemory: {2}, OS: {3}",
                          SystemInfo.processorType, SystemInfo.processorCount,
                          SystemInfo.systemMemorySize, SystemInfo.operatingSystem), MessageTypes.System);
        Log(string.Format("DeviceId: {0}, deviceName: {1}, deviceModel: {2}", SystemInfo.deviceUniqueIdentifier,
                          SystemInfo.deviceName, SystemInfo.deviceModel), MessageTypes.System);
        Log(string.Format("GraphicsID: {0}, graphicsName: {1}, graphicsMemory: {2}, shadersLevel: {3}",
                          SystemInfo.graphicsDeviceID, SystemInfo.graphicsDeviceName, SystemInfo.graphicsMemorySize,
                          SystemInfo.graphicsShaderLevel), MessageTypes.System);
    }

    private void MainWindow(int windowID)
    {
        // Only Log mode draws any contents. In WatchVars mode the window is empty but can still be
        // dragged.
        switch (_mode)
        {
            case Mode.Log:
                GUILayout.BeginVertical();

                GUILayout.Label("Normal Log:");
                _logScrollPos = GUILayout.BeginScrollView(_logScrollPos);
                DisplayNormalLog();
                GUILayout.EndScrollView();

                GUILayout.FlexibleSpace();

                // Command buttons sit in a 50-pixel-high strip, in the table's enumeration order.
                _toolBoxScrollPos = GUILayout.BeginScrollView(_toolBoxScrollPos, GUILayout.Height(50));
                GUILayout.BeginHorizontal();
                foreach (KeyValuePair<string, DebugCommand> mapping in _cmdTable)
                {
                    if (GUILayout.Button(mapping.Key))
                    {
                        mapping.Value(); //invoke command
                    }
                }
                GUILayout.EndHorizontal();
                GUILayout.EndScrollView();

                GUILayout.EndVertical();
                break;
        }

        // With no rectangle given, the whole window acts as the drag handle.
        GUI.DragWindow();
    }

    #region public interfaces

    public void LogMessage(string text)
    {
        LogMessage(text, MessageTypes.Normal, Color.white, false);
    }

    public void LogMessage(string text, MessageTypes messageType)
    {
        LogMessage(text, messageType, Color.white, false);
    }

    public void LogMessage(string text, Color displayColor)
    {
        LogMessage(text, MessageTypes.Normal, displayColor, true);
    }

    public void LogMessage(string text, MessageTypes messageType, Color displayColor, bool useCustomColor)
    {
        // Messages logged before Awake has created the list are dropped.
        if (_messages != null)
        {
            if (useCustomColor)
            {
                _messages.Add(new Message(text, messageType, displayColor));
            }
            else
            {
                _messages.Add(new Message(text, messageType));
            }

            // Only one entry is removed per call. With the default of 50, the 51st message evicts
            // the first.
            if (_messages.Count > MaxLinesForDisplay)
            {
                _messages.RemoveAt(0);
            }

            // A y offset far beyond any content keeps the view on the newest lines at the next
            // draw.
            _logScrollPos = new Vector2(_logScrollPos.x, 50000);
        }
    }

    public void ClearLog()
    {
        _messages.Clear();
    }

    public void RegisterCommandCallback(string commandString, DebugCommand commandCallback)
    {
        _cmdTable.Add(commandString.ToLower(), commandCallback);
    }

    public void UnRegisterCommandCallback(string commandString)
    {
        // Unknown names are ignored rather than throwing.
        if (_cmdTable.ContainsKey(commandString.ToLower()))
        {
            _cmdTable.Remove(commandString.ToLower());
        }
    }

    #endregion

    #region Display methods

    private void DisplayNormalLog()
    {
        if (_messages != null && _messages.Count > 0)
        {
            foreach (Message aMessage in _messages)
            {
                // Colour precedence: a custom colour comes first, then the type colour (Error red,
                // Warning yellow, System green, Command magenta). Normal lines use
                // DefaultTextColor.
                Color textColor = DefaultTextColor;
                if (aMessage.UseCustomColor)
                {
                    textColor = aMessage.DisplayColor;
                }
                else
                {
                    if (aMessage.MessageType == MessageTypes.Error)
                        textColor = Color.red;
                    else if (aMessage.MessageType == MessageTypes.Warning)
                        textColor = Color.yellow;
                    else if (aMessage.MessageType == MessageTypes.System)
                        textColor = Color.green;
                    else if (aMessage.MessageType == MessageTypes.Command)
                        textColor = Color.magenta;
                }

                // GUI.color is saved and restored so the tint does not carry over to later
                // controls.
                Color tempGuiColor = GUI.color;
                GUI.color = textColor;
                GUILayout.Label(">> " + aMessage.MessageText);
                GUI.color = tempGuiColor;
            }
        }
    }

    /// <summary>
    /// Rebuilds _displayString from scratch as tagged text. Each line is wrapped as
    /// [tag]text[/tag], where the tag comes from the type or reads customColor(...) with the
    /// colour's string form; Normal lines are left untagged. An empty list leaves the previous text
    /// as it was.
    /// </summary>
    private void BuildDisplayString()
    {
        if (_messages != null && _messages.Count > 0)
        {
            _displayString = new StringBuilder();

            foreach (Message aMessage in _messages)
            {
                string colorTag = string.Empty;
                if (!aMessage.UseCustomColor)
                {
                    if (aMessage.MessageType == MessageTypes.Error)
                        colorTag = "error";
                    else if (aMessage.MessageType == MessageTypes.Warning)
                        colorTag = "warning";
                    else if (aMessage.MessageType == MessageTypes.System)
                        colorTag = "system";
                    else if (aMessage.MessageType == MessageTypes.Command)
                        colorTag = "command";
                }
                else
                {
                    colorTag = "customColor(" + aMessage.DisplayColor + ")";
                }

                if (!string.IsNullOrEmpty(colorTag))
                {
                    _displayString.AppendLine(">> [" + colorTag + "]" + aMessage.MessageText + "[/" + colorTag + "]");
                }
                else
                {
                    _displayString.AppendLine(">> " + aMessage.MessageText);
                }
            }
        }
    }

    #endregion

    #region Hook into Unity's log messaging

    private void AttachToDebugLog()
    {
        // Routes every Unity log message into DebugLogHandler. DetachFromDebugLog passes null to
        // remove it.
        Application.RegisterLogCallback(DebugLogHandler);
    }

    private void DetachFromDebugLog()
    {
        Application.RegisterLogCallback(null);
    }

    private void DebugLogHandler(string condition, string stackTrace, LogType type)
    {
        switch (type)
        {
            case LogType.Error:
                LogError(condition);
                break;
            case LogType.Exception:
                // Exceptions keep their stack trace on the lines after the message. Other log
                // types, such as Assert, fall to the default branch and are logged as Normal.
                LogError(string.Format("{0}\nStacktrace:\n{1}", condition, stackTrace));
                if (PopupOnException)
                {
                    // This goes through IsOpen, so it only opens the window in debug builds.
                    IsOpen = true;
                }
                break;
            case LogType.Warning:
                LogWarning(condition);
                break;
            default:
                Log(condition, MessageTypes.Normal);
                break;
        }
    }

    #endregion

    /// <summary>
    /// A basic console message. Contains message text, message type, and display color.
    /// </summary>
    private struct Message
    {
        private string _messageText;
        private MessageTypes _messageType;
        private Color _displayColor;
        private bool _useCustomColor;

        /// <summary>
        /// Constructors without a colour leave _useCustomColor false and the colour at its default.
        /// Those given a colour set it to true, which DisplayNormalLog checks first.
        /// </summary>
        public Message(string messageText)
        {
            _messageText = messageText;
            _messageType = MessageTypes.Normal;
            _displayColor = new Color();
            _useCustomColor = false;
        }

        public Message(string messageText, MessageTypes messageType)
        {
            _messageText = messageText;
            _messageType = messageType;
            _displayColor = new Color();
            _useCustomColor = false;
        }

        public Message(string messageText, MessageTypes messageType, Color displayColor)
        {
            _messageText = messageText;
            _messageType = messageType;
            _displayColor = displayColor;
            _useCustomColor = true;
        }

        public Message(string messageText, Color displayColor)
        {
            _messageText = messageText;
            _messageType = MessageTypes.Normal;
            _displayColor = displayColor;
            _useCustomColor = true;
        }

        public string MessageText
        {
            get { return _messageText; }
            set { _messageText = value; }
        }

        public MessageTypes MessageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }

        public Color DisplayColor
        {
            get { return _displayColor; }
            set { _displayColor = value; }
        }

        public bool UseCustomColor
        {
            get { return _useCustomColor; }
            set { _useCustomColor = value; }
        }
    }
}
