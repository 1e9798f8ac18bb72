/*
 * Checks the per-frame scripts in a level scene: steady movers and turners, the flickering fire
 * light, the camera rig and virtual joystick, the FPS counter, restart, the screenshot key, and
 * the zombie. Each test loads a level through Play.Level and finds objects by name. It advances
 * time with wait commands or single frames of Engine.FrameTime, and steers with drag, release and
 * key commands. Angles are read through the stub Quaternion's eulerAngles and compared to two
 * decimals, positions to three, so small float error in the per-frame sums still passes.
 */
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneScriptTests
{
    static Transform Of(string name) { return Play.Object(name).transform; }

    [Fact]
    public void MoversAndTurnersGoAtTheirSpeedsPerSecond()
    {
        Play.Level(1);
        Vector3 player = Of("Player").position, clouds = Of("Clouds").position;
        Vector3 sun = Of("Sun").rotation.eulerAngles, rotator = Of("Rotator").rotation.eulerAngles;
        // Start values are read before this one-second wait, so each check below is the change
        // over one second at that object's speed.
        Play.Do("wait 1");
        Assert.Equal(player.z + 6, Of("Player").position.z, 3);
        Assert.Equal(clouds.z - 2, Of("Clouds").position.z, 3);
        Assert.Equal(sun.x + 2, Of("Sun").rotation.eulerAngles.x, 2);
        Assert.Equal(sun.y + 4, Of("Sun").rotation.eulerAngles.y, 2);
        Assert.Equal(rotator.y + 5, Of("Rotator").rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void MotionFollowsTheObjectsOwnAxes()
    {
        Play.Level(1);
        Transform clouds = Of("Clouds"), sun = Of("Sun");
        clouds.GetComponent<CloudsControl>().cloudsMoveSpeed_z = 3;
        sun.rotation = Quaternion.Euler(0, 90, 0);
        sun.GetComponent<SunControl>().sunRotationSpeed_y = 0;
        sun.GetComponent<SunControl>().sunRotationSpeed_x = 10;
        float x = clouds.position.x, z = clouds.position.z;
        Play.Do("wait 1");
        // With cloudsMoveSpeed_z set to 3, the clouds gain 3 on x while their z still falls by 2.
        Assert.Equal(x + 3, clouds.position.x, 3);
        Assert.Equal(z - 2, clouds.position.z, 3);
        // The sun is turned to yaw 90 and spun only about x. It ends at the angles of
        // Quaternion.Euler(10, 90, 0), so the x turn leaves the yaw at 90.
        Assert.Equal(10, sun.rotation.eulerAngles.x, 2);
        Assert.Equal(90, sun.rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void FireLightFlickersSmoothlyBetweenItsLimits()
    {
        Play.Level(1);
        Light light = Play.Object("FireLight").GetComponent<Light>();
        // Samples the light's intensity once per frame for 180 frames.
        float[] seen = Enumerable.Range(0, 180).Select(i => { Engine.Run(Engine.FrameTime); return light.intensity; }).ToArray();
        Assert.All(seen, i => Assert.InRange(i, 1.5f, 2.5f));
        Assert.True(seen.Max() - seen.Min() > 0.1f);
        // Skip(1) shifts the sequence by one, so index i pairs seen[i + 1] with seen[i]. Each
        // frame-to-frame change must stay within ±0.1.
        Assert.All(seen.Skip(1).Select((v, i) => v - seen[i]), step => Assert.InRange(step, -0.1f, 0.1f));
    }

    [Fact]
    public void RigFollowsTheTargetAndLeansWithTheJoystick()
    {
        Play.Level(1);
        Play.Do("wait 2");
        Transform rig = Of("CameraRig"), camera = Of("Camera");
        Assert.Equal(0, rig.position.x);
        Assert.InRange(rig.position.y, 0.5f, 2);
        Assert.InRange(rig.position.z, 1, Of("Player").position.z);
        // The drag leans the camera sideways within the rig. After release, a second later it has
        // eased back by at least 1.
        Play.Do("drag 250 150", "wait 1");
        Assert.InRange(camera.localPosition.x, 3, 7);
        float leaned = camera.localPosition.x;
        Play.Do("release", "wait 1");
        Assert.InRange(camera.localPosition.x, 0, leaned - 1);
    }

    [Fact]
    public void JoystickIsHeldToLengthOneAndResetOnRelease()
    {
        Play.Level(1);
        VirtualJoystick stick = Play.Find<VirtualJoystick>();
        Play.Do("drag 200 100");
        Assert.Equal(0.5f, stick.InputDirection.x, 3);
        // A drag to 200 100 gives x 0.5 and z −0.5.
        Assert.Equal(-0.5f, stick.InputDirection.z, 3);
        Play.Do("drag 450 450");
        // The far drag is held to length 1 with x equal to z, about 0.707 each.
        Assert.Equal(1, stick.InputDirection.magnitude, 3);
        Assert.Equal(stick.InputDirection.x, stick.InputDirection.z, 3);
        Play.Do("release");
        Assert.Equal(0, stick.InputDirection.magnitude);
    }

    [Fact]
    public void FpsShowsTheFramesOfEachSecond()
    {
        Play.Level(1);
        Play.Do("wait 1.1");
        // After 1.1 s one full second has been counted, and either 59 or 60 frames passes.
        Assert.Matches("^FPS: (59|60)$", Play.Find<FPSscript>().fpsText.text);
    }

    [Fact]
    public void RestartReloadsTheSceneWithTimeRunningAfterAPause()
    {
        Play.Level(2);
        GameplayManager before = GameplayManager.Instance;
        // Restart is sent while paused, after time has stopped. The scene reloads with a new
        // GameplayManager, and time runs again.
        Play.Do("GameplayManager.OnClickPause", "wait 0.5", "FPSscript.Restart", "wait 0.5");
        Assert.Equal("2", SceneManager.GetActiveScene().name);
        Assert.NotSame(before, GameplayManager.Instance);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Shown("PauseScreen"));
    }

    [Fact]
    public void ScreenShotSavesATripleSizeCaptureOnlyOnP()
    {
        Play.Level(1);
        Play.Do("wait 1");
        Assert.DoesNotContain("Screenshot", Play.Output);
        Play.Do("key P");
        string line = Play.Output.Split('\n').Single(l => l.StartsWith("Screenshot"));
        // 2400x1440 is the stub's 800x480 screen tripled. The stub writes the path with slashes in
        // place of any backslashes.
        Assert.Matches("^Screenshot 2400x1440 saved to F:/New Folder/1[0-9]{4}.png$", line.Trim());
        Assert.True(File.Exists(line.Trim().Split(" saved to ")[1]));
    }

    [Fact]
    public void ZombieCrawlsDownAndIsRemovedWholeAfterFiveSeconds()
    {
        Play.Level(1);
        Transform zombie = Of("Zombie");
        float y = zombie.position.y;
        Engine.Run(Engine.FrameTime);
        // One frame lowers the zombie by 9.8 × Engine.FrameTime on y.
        Assert.Equal(y - 9.8f * Engine.FrameTime, zombie.position.y, 3);
        Play.Do("wait 4.8");
        Assert.True(Play.Shown("ZombieBody"));
        Play.Do("wait 0.2");
        // At 4.8 s the body is still shown. By 5 s both Zombie and ZombieBody are gone from the
        // scene.
        Assert.False(Engine.Objects.Any(o => o.name == "Zombie" || o.name == "ZombieBody"));
    }
}
