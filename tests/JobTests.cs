/*
 * Runs the example through Program.Start and Program.Do as a player would type it, then reads back
 * positions, rotations, the GUI record and each script's sound and particle counts. Each test
 * starts over with Program.Start, which empties the scene, the coroutines and the input. All of
 * this engine state is static, so tests must run one at a time, as the assembly attribute sets.
 * Game opens level 1 and runs one frame so every script has had its Start.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of the game, driven by typed commands through the example's own levels.</summary>
public class JobTests {
    /// <summary>
    /// Unlike Main, nothing here catches exceptions, so a bad command fails the test.
    /// </summary>
    static void Run(params string[] commands) => Array.ForEach(commands, Program.Do);

    static Transform Find(string name) => GameObject.Find(name).transform;

    static T Script<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    static void Game() {
        Program.Start(1);
        Run("frame");
    }

    static void Near(float x, float y, float z, Vector3 v) {
        Assert.Equal(x, v.x, 2);
        Assert.Equal(y, v.y, 2);
        Assert.Equal(z, v.z, 2);
    }

    /// <summary>Finger 0 starts a swipe, then finger 1 touches far off and holds while finger 0 moves on.</summary>
    static readonly string[] SecondFingerDown = { "touch 300 200 Began 0", "frame", "touch 340 200 Moved 0", "frame",
        "touch 340 200 Stationary 0", "touch 600 200 Began 1", "frame", "touch 350 200 Moved 0", "touch 600 200 Stationary 1", "frame" };

    /// <summary>
    /// Reads the width from the progress bar's record. Split at comma and space, part 0 holds the
    /// label text and x, part 1 holds y and part 2 holds the width.
    /// </summary>
    static float BarWidth() => float.Parse(GUI.drawn.Single(d => d.StartsWith("Label progressBar")).Split(", ")[2]);

    [Fact]
    public void LoadingScreenSlidesTheBarThenLoadsTheGame() {
        Program.Start(0);
        Run("frame");
        float start = BarWidth();
        // 20 frames of 0.1 s make 2 s, which widen the bar by 150 to 153 pixels before the game is
        // built.
        Run("frame 20 0.1");
        Assert.InRange(BarWidth() - start, 150, 153);
        Assert.Null(GameObject.Find("Cannon"));
        Run("frame 30 0.1");
        Assert.NotNull(GameObject.Find("Cannon"));
    }

    [Fact]
    public void FrameRateShowsWhileF1IsHeld() {
        Game();
        Run("down F1", "frame 40 0.05");
        Assert.Contains("Box Sample Studio Inc.", GUI.drawn);
        Assert.Contains("Box Frame rate: 20.00", GUI.drawn);
        Run("up F1", "frame");
        Assert.DoesNotContain(GUI.drawn, d => d.StartsWith("Box"));
    }

    [Fact]
    public void SpaceFiresAndKnocksTheCannonBackEscapeQuits() {
        Game();
        Run("down Space", "frame", "up Space");
        Assert.Equal(1, Script<AudioSource>("Cannon").plays);
        Assert.Equal(1, Script<ParticleEmitter>("Cannon").emissions);
        // The shot leaves the cannon half a unit along -x. 20 frames later, a third of a second at
        // 1/60 s, it is back at the origin.
        Near(-0.5f, 0, 0, Find("Cannon").position);
        Run("frame 20");
        Near(0, 0, 0, Find("Cannon").position);
        Run("down Escape", "frame");
        Assert.True(Application.quit);
    }

    [Fact]
    public void DraggingTheBarrelAimsTheCannonInsteadOfTheCamera() {
        Game();
        // The pointer starts at the screen centre, (400, 260), whose ray meets the barrel at (0,
        // 1, 0) before the plane, so the press goes to the barrel.
        Run("down Mouse0", "frame", "mouse 402 261", "frame");
        Assert.Equal(54, Find("Base").rotation.eulerAngles.y, 2);
        Assert.Equal(342, Find("Barrel").localRotation.eulerAngles.z, 2);
        Run("mouse 402 263", "frame");
        Assert.Equal(331, Find("Barrel").localRotation.eulerAngles.z, 2);
        // The camera has not moved: it is still 15 back from the pivot pitched 20° down, at (0, 1
        // + 15 sin 20°, -15 cos 20°).
        Near(0, 6.13f, -14.10f, Find("Main Camera").position);
        // At y 450, high on the screen, the pointer's ray misses the barrel. So after release, a
        // one-pixel drag turns the pivot to 10 degrees of yaw instead.
        Run("up Mouse0", "frame", "mouse 400 450", "frame", "down Mouse0", "frame", "mouse 401 450", "frame");
        Assert.Equal(10, Find("Pivot").rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void WheelZoomsInUntilSomethingIsWithinTheNoseAndOutUntilMaxZoomOut() {
        Game();
        Run("scroll 0.1", "frame");
        Assert.Equal(-13.5f, Find("Main Camera").localPosition.z, 2);
        Run("scroll 0.1", "frame", "scroll 0.1", "frame", "scroll 0.1", "frame", "scroll 0.1", "frame");
        // Each 0.1 step so far takes a tenth off the distance: 15, 13.5, 12.15, 10.94 and 9.84.
        // The fifth step leaves it at 9.84.
        Assert.Equal(-9.84f, Find("Main Camera").localPosition.z, 2);
        Near(0, 1, 0, Find("Pivot").position);
        for (int i = 0; i < 5; i++) Run("scroll -0.5", "frame");
        float far = Find("Main Camera").localPosition.z;
        Assert.True(Vector3.Distance(Vector3.zero, Find("Main Camera").position) >= 20);
        Run("scroll -0.5", "frame");
        Assert.Equal(far, Find("Main Camera").localPosition.z, 2);
    }

    [Fact]
    public void InsideTheNoseTheWheelMovesThePivotWhenNothingIsAhead() {
        Game();
        // The right drag, 10 pixels right and 10 down, moves the pivot half a unit per pixel
        // against the drag, from (0, 1, 0) to (-5, 6, 0).
        Run("mouse 400 450", "frame", "down Mouse1", "frame", "mouse 410 440", "frame", "up Mouse1", "frame");
        Near(-5, 6, 0, Find("Pivot").position);
        for (int i = 0; i < 6; i++) Run("scroll 0.1", "frame");
        Assert.Equal(-9.84f, Find("Main Camera").localPosition.z, 2);
        // The zoom stops at 9.84 as before. The later steps move the pivot 0.2 in all along the
        // view, pitched 20° (π/9) down, which is (0, -0.2 sin 20°, 0.2 cos 20°).
        Near(-5, 6 - 0.2f * MathF.Sin(MathF.PI / 9), 0.2f * MathF.Cos(MathF.PI / 9), Find("Pivot").position);
    }

    [Fact]
    public void LeftDragAboveTheMenuStripOrbitsWithPitchClamped() {
        Game();
        Run("mouse 400 300", "frame", "down Mouse0", "frame", "mouse 401 302", "frame");
        // From pitch 20 and yaw 0, one pixel right and two up give pitch 18 and yaw 10.
        Near(18, 10, 0, Find("Pivot").rotation.eulerAngles);
        Run("mouse 401 202", "frame");
        Assert.Equal(80, Find("Pivot").rotation.eulerAngles.x, 2);
        Run("up Mouse0", "mouse 400 40", "frame", "down Mouse0", "frame", "mouse 420 40", "frame");
        Assert.Equal(10, Find("Pivot").rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void RightDragPansThePivotAgainstTheDrag() {
        Game();
        Run("mouse 400 450", "frame", "down Mouse1", "frame", "mouse 410 440", "frame");
        Near(-5, 6, 0, Find("Pivot").position);
    }

    [Fact]
    public void DoubleClickFliesToTheClickedPoint() {
        Game();
        Run("down Mouse0", "frame", "up Mouse0", "frame", "down Mouse0", "frame", "up Mouse0", "frame 150");
        // 150 frames are 2.5 s at 1/60 s. The pivot stops where the centre ray meets the barrel's
        // top face, at y 1 + 0.25.
        Near(0, 1.25f, -0.69f, Find("Pivot").position);
        Assert.Equal(-7.13f, Find("CameraProxy").localPosition.z, 2);
        Near(0, 3.69f, -7.39f, Find("Main Camera").position);
    }

    [Fact]
    public void SingleClicksAndDoubleClicksOnThePlaneStayPut() {
        Game();
        Run("down Mouse0", "frame", "up Mouse0", "frame 30", "mouse 400 100", "frame");
        Run("down Mouse0", "frame", "up Mouse0", "frame", "down Mouse0", "frame", "up Mouse0", "frame 130");
        Near(0, 1, 0, Find("Pivot").position);
        RotateOnMouse orbit = Script<RotateOnMouse>("Pivot");
        orbit.setPos(new Vector3(1, 2, 3));
        Near(1, 2, 3, Find("Pivot").position);
        Assert.Throws<InvalidCastException>(() => orbit.setPos("1 2 3"));
    }

    [Fact]
    public void FloorGuardPutsTheCameraBackAboveTheFloor() {
        Game();
        Run("mouse 400 300", "frame", "down Mouse0", "frame", "mouse 400 340", "frame");
        Assert.Equal(20, Find("Pivot").rotation.eulerAngles.x, 2);
        // Forty pixels up leaves the pitch at 20 and the camera at its start. One pixel more gives
        // 19.
        Near(0, 6.13f, -14.10f, Find("Main Camera").position);
        Run("mouse 400 341", "frame");
        Assert.Equal(19, Find("Pivot").rotation.eulerAngles.x, 2);
    }

    [Fact]
    public void RadarCursorReplacesTheSystemCursorOverTheRadar() {
        Game();
        Run("mouse 520 260", "frame");
        Assert.False(Screen.showCursor);
        // Pointer y counts up and GUI y counts down, so on the 520-pixel screen y 260 is GUI y 260
        // too. The label is drawn 5 left of it and 11 above it, at (515, 249).
        Assert.Contains("Label RadarCursor at (515, 249, 23, 33)", GUI.drawn);
        Run("mouse 600 300", "frame");
        Assert.True(Screen.showCursor);
        Assert.DoesNotContain(GUI.drawn, d => d.Contains("RadarCursor"));
    }

    [Fact]
    public void TouchSwipesAimAndOnlyShortTapsFire() {
        Game();
        Run("touch 300 200 Began", "frame", "touch 320 200 Moved", "frame", "touch 340 200 Moved", "frame", "touch 350 200 Moved", "frame");
        Assert.Equal(185, Find("Base").rotation.eulerAngles.y, 2);
        Run("touch 350 240 Moved", "frame", "touch 350 340 Moved", "frame");
        Assert.Equal(331, Find("Barrel").localRotation.eulerAngles.z, 2);
        Run("frame 20", "touch 350 340 Ended", "frame");
        Assert.Equal(0, Script<AudioSource>("TouchInput1").plays);
        Run("touch 100 100 Began", "frame", "touch 100 100 Ended", "frame");
        Assert.Equal(1, Script<AudioSource>("TouchInput1").plays);
        Assert.Equal(1, Script<ParticleEmitter>("TouchInput1").emissions);
        float yaw = Script<TouchInput1>("TouchInput1").x;
        Run(SecondFingerDown);
        // While a second finger is down, finger 0's moves leave the yaw unchanged. Once that
        // finger has ended, the yaw moves on by 5 degrees.
        Assert.Equal(yaw, Script<TouchInput1>("TouchInput1").x, 2);
        Run("touch 350 200 Stationary 0", "touch 600 200 Ended 1", "frame", "touch 400 200 Moved 0", "frame", "touch 410 200 Moved 0", "frame");
        Assert.Equal(yaw + 5, Script<TouchInput1>("TouchInput1").x, 2);
    }

    [Fact]
    public void GameDemoTapsOnTheGuiStripDoNotFire() {
        Game();
        Run("touch 50 100 Began", "frame", "touch 50 100 Ended", "frame");
        Assert.Equal(0, Script<AudioSource>("TouchInput_GameDemo").plays);
        Assert.Equal(1, Script<AudioSource>("TouchInput1").plays);
        Run("touch 61 100 Began", "frame", "touch 61 100 Ended", "frame");
        Assert.Equal(1, Script<ParticleEmitter>("TouchInput_GameDemo").emissions);
        Run(SecondFingerDown);
        Assert.Equal(180, Script<TouchInput_GameDemo>("TouchInput_GameDemo").x, 2);
    }

    [Fact]
    public void MenuButtonsSlideTheirPanelsInAndTheLastSlidesAllOut() {
        Game();
        Assert.Contains("Button Camera at (0, 200, 100, 60)", GUI.drawn);
        // Pointer y counts up and GUI y counts down on the 520-pixel screen, so presses at mouse y
        // 470, 380 and 200 land at GUI y 50, 140 and 320.
        Run("mouse 50 470", "frame", "down Mouse0", "frame", "up Mouse0", "frame 30");
        Assert.Equal(0.5f, Find("Panel0").position.x, 2);
        Run("frame 40", "mouse 50 380", "frame", "down Mouse0", "frame", "up Mouse0", "frame 70");
        Near(0, 0, 2, Find("Panel1").position);
        Run("down Mouse0", "frame", "up Mouse0", "frame");
        Assert.Equal(2, Script<User_Interface>("Menu").zIndex);
        Script<User_Interface>("Menu").moveTexture(4);
        Run("frame 70");
        Near(0, 0, 1, Find("Panel0").position);
        Run("mouse 50 200", "frame", "down Mouse0", "frame", "up Mouse0", "frame 70");
        Assert.All(new[] { "Panel0", "Panel1", "Panel2" }, p => Near(1, 0, 2, Find(p).position));
    }

    [Fact]
    public void FollowerStandsWhereItsTargetStands() {
        Game();
        Find("Base").rotation = Quaternion.Euler(0, 30, 0);
        Find("Base").localPosition = new Vector3(1, 2, 3);
        Run("frame");
        Near(1, 2, 3, Find("Follower").position);
        Assert.Equal(30, Find("Follower").rotation.eulerAngles.y, 2);
    }
}
