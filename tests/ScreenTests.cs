/*
 * Checks screen layout and helpers through the host: background size per screen argument, texture
 * scrolling, camera shake, FileManager round trips and the tutorial arrow.
 */
using System.IO;
using Xunit;

public class ScreenTests
{
    /// <summary>
    /// Width is 1408 in both rows and the height keeps the screen's aspect ratio: 720 × 1408 / 1280
    /// = 792, and 1920 × 1408 / 1080 ≈ 2503.
    /// </summary>
    [Theory]
    [InlineData("screen=1280x720", "1408x792")]
    [InlineData("screen=1080x1920", "1408x2503")]
    public void BackgroundFitsScreen(string screen, string size)
    {
        Assert.Contains("Background sprite=bg " + size + " (0.00,0.00,5.00)", Game.Run("show UIRoot/Panel_Title", screen));
    }

    [Fact]
    public void TextureScrolls()
    {
        string o = Game.Run("wait 0.1; show UIRootBack; wait 1; show UIRootBack/Clouds");
        Assert.Contains("Clouds uv(0.07,0.03,", o);
        // The two readings are one second apart, and the offsets are expected to have grown by 0.5
        // and 0.25.
        Assert.Contains("Clouds uv(0.57,0.28,", o);
    }

    [Fact]
    public void ShakeMovesCameras()
    {
        string o = Game.Run("@; wait 0.1; show Cameras; wait 1; show Cameras/Gauge; @ 1; wait 0.5; show Cameras/Gauge; @ 0; wait 0.1; show UIRoot/Camera"
            .Replace("@", "call Cameras/Canvas CameraShake.Shake"));
        // \1 repeats the first camera's captured position, so every listed camera must show the
        // same shaken offset.
        Assert.Matches(@"Capture (\(0.44,.*\))\n  MainUI \1\n  Left1 \1\n  Right2 \1\n  Gauge \1\n  Inven \1\n  Canvas \1\n  EffectOnUI \1\n", o);
        Assert.Matches(@"Gauge\n.* 1\n.*\n.*\nGauge\n", o);
        Assert.Contains("Camera (0.65,", o);
    }

    [Fact]
    public void FileRoundTrip()
    {
        string f = Game.NewFolder();
        // File b never exists; a is checked, written with "hi", checked again and read back.
        string o = Game.Run("@ReadStringFromFile b; @FileExist a; @WriteStringToFile hi a; @FileExist a; @ReadStringFromFile a"
            .Replace("@", "call FileManager FileManager."), "", f);
        Assert.Matches("File b\n.*a\nFalse\n.*\n.*a\nTrue\n.*a\nhi\n$", o);
        Assert.Equal("hi\n", File.ReadAllText(f + "/a"));
        Assert.True(File.Exists(f + "/inventory.txt"));
    }

    [Fact]
    public void ArrowPointsAndFollowsOk()
    {
        // "@" is replaced before "%" because the text that replaces "@" contains "%".
        string o = Game.Run(("call @ %.ActivateArrow 10,20,0 30 2; wait 0.4; show @; wait 0.4; show @/Org/Sprite; set UIRoot2/Camera Camera.orthographicSize 2; "
            + "call @ %.ActivateOKArrow UIRoot2/OK 40 1; set UIRoot2/OK Transform.localPosition 300,100,0; wait 0.1; call @ %.DeactivateArrow; wait 0.3; show @")
            .Replace("@", "UIRoot/%").Replace("%", "TutorialArrow"));
        Assert.Contains("(10.00,20.00,0.00) rot(0.00,0.00,90.00)\n  Org (30.00,0.00,0.00)\n    Sprite sprite=arrow (50.00,", o);
        Assert.Contains("arrow (0.00,", o);
        Assert.Contains("(150.00,50.00,0.00) rot(0.00,0.00,45.00) [off]\n  Org (40.00,0.00,0.00)\n    Sprite sprite=arrow (21.88,", o);
    }
}
