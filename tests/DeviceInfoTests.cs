/*
 * Tests how devices are classified from the platform, processor count, model name and display
 * metrics. All of these are static settings, so each test sets the platform back to WindowsPlayer
 * at its end.
 */
using UnityEngine;
using Xunit;

public class DeviceInfoTests
{
    [Fact]
    public void DesktopAndPowerfulDevicesAreTold()
    {
        // A Windows player counts as desktop and as neither a small screen nor a tablet.
        Application.platform = RuntimePlatform.WindowsPlayer;
        Assert.True(DeviceInfo.IsDesktop);
        Assert.False(DeviceInfo.IsSmallScreen);
        Assert.False(DeviceInfo.IsTablet);
        Application.platform = RuntimePlatform.Android;
        Assert.False(DeviceInfo.IsDesktop);

        SystemInfo.processorCount = 1;
        // One processor is never enough to count as powerful.
        Assert.False(DeviceInfo.IsPowerfulDevice);
        SystemInfo.processorCount = 2;
        // Two processors with a Kindle Fire model still don't count as powerful. The same two
        // processors with the model "PC" do.
        SystemInfo.deviceModel = "Amazon Kindle Fire";
        Assert.False(DeviceInfo.IsPowerfulDevice);
        SystemInfo.deviceModel = "PC";
        Assert.True(DeviceInfo.IsPowerfulDevice);
        Application.platform = RuntimePlatform.WindowsPlayer;
    }

    [Fact]
    public void AnAndroidDisplayOfSixInchesOrMoreIsATablet()
    {
        Application.platform = RuntimePlatform.Android;
        // At 160 dpi a 1280 by 800 display has a diagonal of about 9.4 inches, which is over six.
        Program.SetDisplay(1280, 800, 160);
        Assert.True(DeviceInfo.IsAndroidTablet());
        // At 240 dpi a 480 by 800 display has a diagonal of about 3.9 inches, so it is no tablet.
        Program.SetDisplay(480, 800, 240);
        Assert.False(DeviceInfo.IsAndroidTablet());
        Application.platform = RuntimePlatform.WindowsPlayer;
    }
}
