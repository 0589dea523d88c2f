/*
 * Tests of the ads behaviour, built on the program's scene builder and one-second engine steps.
 * The first test captures console output while the player takes four bites and checks the order of
 * the analytics event and the ad request. It also checks that the ads singleton survives a scene
 * load. The second test follows the free-mode ad timestamp through quiet time, damage and a brief
 * spell of mission mode.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdsTests
{
    [Fact]
    public void PlayersDeathIsReportedOnceThenTheLoseAdIsShown()
    {
        var scene = Program.BuildScene();
        Engine.Step(Program.FrameTime);
        // Console.Out is swapped for a StringWriter; the finally block restores it so later tests
        // still print normally.
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            // Four bites of 40 each, yet the expected log holds exactly one Death line, so damage
            // after death must not report again.
            for (var bite = 0; bite < 4; bite++)
                scene.health.Damage(40, "Shark");
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.Equal(new[] { "Analytics event Death: Shark", "Ad requested: lose" }, log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        Assert.Same(scene.ads, AdsControl.Instance);
        // After loading "game", an AdsControl instance named "AdsControl" must still exist.
        SceneManager.LoadScene("game");
        Assert.True(AdsControl.Instance != null && AdsControl.Instance.gameObject.name == "AdsControl");
    }

    [Fact]
    public void FreeModeStampMovesAfterQuietTimeUntilMissionMode()
    {
        var scene = Program.BuildScene();
        Engine.Step(Program.FrameTime);
        var stamp = AdsControl.lastFreeModeAds;
        // The stamp holds through 145 quiet seconds, the damage and 9 more, then has moved 2
        // seconds later.
        StepSeconds(145);
        scene.health.Damage(1, "Shark");
        StepSeconds(9);
        Assert.Equal(stamp, AdsControl.lastFreeModeAds);
        StepSeconds(2);
        Assert.True(AdsControl.lastFreeModeAds > stamp);

        // One second of mission mode is enough to keep the stamp fixed for the next 200 seconds.
        MissionManager.Instance.missionMode = true;
        StepSeconds(1);
        MissionManager.Instance.missionMode = false;
        stamp = AdsControl.lastFreeModeAds;
        StepSeconds(200);
        Assert.Equal(stamp, AdsControl.lastFreeModeAds);
    }

    static void StepSeconds(int seconds)
    {
        foreach (var second in Enumerable.Range(0, seconds))
            Engine.Step(1);
    }
}
