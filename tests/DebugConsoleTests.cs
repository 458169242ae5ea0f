/*
 * Tests the in-game debug console only through what its window draws. Each case opens the console
 * in a debug build, clears it, logs something, runs one frame and reads the text and colour pairs
 * that GUI recorded. The cases cover the line cap, Clear, how the engine's own log is shown, the
 * popup on an exception, command buttons, the colour of each message type, and the rule that only
 * a debug build may open the console. The draw happens inside the frame, so GUI.drawn is read only
 * after Window has run one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DebugConsoleTests
{
    /// <summary>Opens the console in a debug build, clears it and logs through log; returns what its
    /// window drew in the next frame.</summary>
    private static List<KeyValuePair<string, Color>> Window(Action log)
    {
        // isDebugBuild is set before IsOpen, because the last test shows that setting IsOpen
        // outside a debug build leaves it false.
        Debug.isDebugBuild = true;
        DebugConsole.IsOpen = true;
        // The console's state is static and shared by every test, so each window starts from
        // Clear.
        DebugConsole.Clear();
        log();
        Application.RunFrame(Program.FrameTime);
        return GUI.drawn.ToList();
    }

    private static List<string> Lines(List<KeyValuePair<string, Color>> drawn)
    {
        // Log lines are drawn with a ">> " prefix, so this keeps them and drops the window title
        // and the buttons.
        return drawn.Select(d => d.Key).Where(text => text.StartsWith(">> ")).ToList();
    }

    [Fact]
    public void TheOldestLineGoesPastMaxLinesAndClearEmptiesTheWindow()
    {
        var lines = Lines(Window(() =>
        {
            for (int i = 1; i <= 51; i++) DebugConsole.Log("line " + i);
        }));
        Assert.Equal(50, lines.Count);
        Assert.Equal(">> line 2", lines[0]);
        Assert.Equal(">> line 51", lines[49]);

        // With nothing logged after Clear, no log line is drawn.
        Assert.Empty(Lines(Window(() => { })));
    }

    [Fact]
    public void TheEnginesLogLandsAsItsTypesAndAnExceptionOpensTheConsoleInADebugBuildOnly()
    {
        var drawn = Window(() =>
        {
            Debug.Log("engine log");
            Debug.LogError("engine error");
        });
        // Engine messages are shown as console lines: Debug.Log in white and Debug.LogError in
        // red.
        Assert.Contains(new KeyValuePair<string, Color>(">> engine log", Color.white), drawn);
        Assert.Contains(new KeyValuePair<string, Color>(">> engine error", Color.red), drawn);

        DebugConsole.Instance.PopupOnException = true;
        DebugConsole.IsOpen = false;
        Debug.isDebugBuild = false;
        // Outside a debug build, even with PopupOnException set, an exception leaves the console
        // closed.
        Debug.LogException(new InvalidOperationException("boom"));
        Assert.False(DebugConsole.IsOpen);
        Debug.isDebugBuild = true;
        Debug.LogException(new InvalidOperationException("boom"));
        Assert.True(DebugConsole.IsOpen);
        // Reset so that exceptions logged by later tests don't open the console.
        DebugConsole.Instance.PopupOnException = false;
    }

    [Fact]
    public void ARegisteredCommandIsAButtonThatRunsItsCallbackAndCloseClosesTheWindow()
    {
        int runs = 0;
        var drawn = Window(() => DebugConsole.RegisterCommand("Hello", args => runs++));
        // The button shows the command name in lower case, so "Hello" appears as "hello".
        Assert.Contains("button: hello", drawn.Select(d => d.Key));
        Program.Press("hello");
        Assert.Equal(1, runs);
        // Registering the same name a second time throws, so command names are unique.
        Assert.Throws<ArgumentException>(() => DebugConsole.RegisterCommand("Hello", args => { }));

        // Unregistering with "HELLO" removes the command registered as "Hello", so the names match
        // regardless of case.
        drawn = Window(() => DebugConsole.UnRegisterCommand("HELLO"));
        Assert.DoesNotContain("button: hello", drawn.Select(d => d.Key));
        Program.Press("close");
        Assert.False(DebugConsole.IsOpen);
    }

    [Fact]
    public void TheOpenWindowDrawsEachLineInItsTypesColourAndOnlyADebugBuildOpensIt()
    {
        var drawn = Window(() =>
        {
            DebugConsole.Log("normal");
            DebugConsole.LogWarning("warning");
            DebugConsole.LogError("error");
            DebugConsole.Log("system", DebugConsole.MessageTypes.System);
            // Color.white is passed here, yet the expected line below is magenta, the colour of
            // the Command type.
            DebugConsole.Log("command", DebugConsole.MessageTypes.Command, Color.white, false);
            DebugConsole.Log("custom", new Color(0, 0, 1, 1));
        });
        // The window title is the first thing drawn, before any log line.
        Assert.Equal("window: Debug Console", drawn[0].Key);
        Assert.Equal(new[]
        {
            new KeyValuePair<string, Color>(">> normal", Color.white),
            new KeyValuePair<string, Color>(">> warning", Color.yellow),
            new KeyValuePair<string, Color>(">> error", Color.red),
            new KeyValuePair<string, Color>(">> system", Color.green),
            new KeyValuePair<string, Color>(">> command", Color.magenta),
            new KeyValuePair<string, Color>(">> custom", new Color(0, 0, 1, 1))
        }, drawn.Where(d => d.Key.StartsWith(">> ")));

        DebugConsole.IsOpen = false;
        Debug.isDebugBuild = false;
        // With the debug build off, a request to open is refused.
        DebugConsole.IsOpen = true;
        Assert.False(DebugConsole.IsOpen);
    }
}
