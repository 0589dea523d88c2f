/*
 * Tests of the single renderer mark that the home object places under itself for the map. The
 * mark's position, its tint and whether it exists depend on which map singletons are present.
 */
using UnityEngine;
using Xunit;

public class HomeTests
{
    [Fact]
    public void HomePutsOneMarkOnTheMap()
    {
        var scene = Program.BuildScene();
        Engine.Step(Program.FrameTime);

        var mark = Assert.Single(scene.home.GetComponentsInChildren<Renderer>());
        Assert.Equal("Home", mark.gameObject.name);
        // Vector3.ToString prints two decimals, so the mark must sit exactly at (20, 45, -10).
        Assert.Equal("(20.00, 45.00, -10.00)", mark.transform.position.ToString());
    }

    [Fact]
    public void WithoutLegendTheHomeTintsItsOwnCopyOfTheMark()
    {
        var scene = Program.BuildScene();
        // Without a legend the mark is magenta, while the shared mark material stays white, so the
        // home tints a copy.
        MapLegendController.Instance = null;
        Engine.Step(Program.FrameTime);

        var mark = Assert.Single(scene.home.GetComponentsInChildren<Renderer>());
        Assert.Equal("(20.00, 45.00, -10.00)", mark.transform.position.ToString());
        Assert.Equal(Color.magenta, mark.sharedMaterial.color);
        Assert.Equal(Color.white, scene.mapMark.sharedMaterial.color);
    }

    [Fact]
    public void WithoutMapTheHomeMakesNoMark()
    {
        var scene = Program.BuildScene();
        // With no map instance no renderer is created.
        MapController.Instance = null;
        Engine.Step(Program.FrameTime);

        Assert.Empty(scene.home.GetComponentsInChildren<Renderer>());
    }
}
