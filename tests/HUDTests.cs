/*
 * Tests the HUD's layout and the HUD window's camera dragging and Back button. The tests set
 * screen size, input, frames and the sound setting by hand.
 */
using UnityEngine;
using Xunit;

public class HUDTests
{
    [Fact]
    public void TheFreezeButtonSitsAtTheRightEdgeNearTheTop()
    {
        Screen.width = 1280;
        Screen.height = 720;
        new GameObject("HUD").AddComponent<HUD>();
        Assert.Equal(1280, HUD.FreezeButtonPosition.x);
        // On a 1280 by 720 screen the button's x is the right edge, and its y of 666 is 54 pixels
        // short of the full height.
        Assert.Equal(666, HUD.FreezeButtonPosition.y, 3);
    }

    [Fact]
    public void DragsMoveTheCameraWithinItsLimitsAndFadeAfterRelease()
    {
        Program.BuildScene();
        Screen.height = 800;
        Transform camera = Camera.mainCamera.transform;
        camera.position = new Vector3(0, 10, -10);
        ((HUDWindow)Object.FindObjectOfType(typeof(HUDWindow))).BaseAwake();

        // On an 800-high screen a drag of 40 pixels lowers the camera from 10 to 9, one unit.
        Program.Drag(400, 440);
        Assert.Equal(9, camera.position.y, 3);
        float before = camera.position.y;
        Application.RunFrame(Program.FrameTime);
        float first = before - camera.position.y;
        before = camera.position.y;
        Application.RunFrame(Program.FrameTime);
        float second = before - camera.position.y;
        // After release the camera keeps moving, by a smaller amount each frame.
        Assert.True(first > second && second > 0);
        Program.RunFrames(2);
        before = camera.position.y;
        Application.RunFrame(Program.FrameTime);
        // Two more frames later the movement has stopped.
        Assert.Equal(before, camera.position.y);

        // A drag over the full height stops the camera at 0, and the reverse drag stops it at 10,
        // the limits of its range.
        Program.Drag(0, 800);
        Assert.Equal(0, camera.position.y);
        Program.Drag(800, 0);
        Assert.Equal(10, camera.position.y);
        // Lets the remaining motion finish so that it doesn't carry into later tests.
        Program.RunFrames(2);
    }

    [Fact]
    public void BackClicksWhenSoundIsOnHidesTheStoreAndLoadsTheMainMenu()
    {
        Program.BuildScene();
        ((HUDWindow)Object.FindObjectOfType(typeof(HUDWindow))).BaseStart();
        // Counts the sounds played so far, so that only Back's click is measured.
        int clicks = Program.FindAudioSource().played.Count;
        StoreHUD.Instance.Active = true;
        Program.Press("Back");
        Assert.Equal(clicks + 1, Program.FindAudioSource().played.Count);
        // Back plays one click, hides the store and loads the main menu.
        Assert.False(StoreHUD.Instance.Active);
        Assert.Equal("MainMenu", Application.loadedLevelName);

        Common.Sound = false;
        StoreHUD.Instance.Active = true;
        Program.Press("Back");
        // With sound off, Back plays no click.
        Assert.Equal(clicks + 1, Program.FindAudioSource().played.Count);
        // Sound is a shared static setting, so it is turned back on for other tests.
        Common.Sound = true;
    }
}
