using UnityEngine;
using Xunit;

public class WaterTests
{
    [Fact]
    public void PlayerFloatsSlowerOnTheLakeAndWalksOnAfterIt()
    {
        var scene = Program.BuildScene();
        Engine.Step(Program.FrameTime);
        Assert.Contains("water", scene.pathFind.availableTags);
        scene.forwardButton.OnPointerDown(new UnityEngine.EventSystems.PointerEventData());
        var landSpeed = Program.Speed(scene);

        Program.StepUntil(() => scene.player.transform.position.z > 4);
        for (var frame = 0; frame < 50; frame++)
        {
            Assert.Equal(0.3f * landSpeed, Program.Speed(scene), 2);
            Assert.InRange(scene.player.transform.position.y, 0.5f - 0.15f, 0.5f + 0.15f);
        }
        Assert.False(scene.attack.active);
        Assert.False(scene.player.useGravity);
        Assert.False(scene.move.rotateToGround);

        Program.StepUntil(() => scene.player.transform.position.z > 9);
        Assert.Equal(0, scene.player.transform.position.y);
        Assert.Equal(landSpeed, Program.Speed(scene), 2);
        Assert.True(scene.attack.active && scene.player.useGravity && scene.move.rotateToGround);
    }

    [Fact]
    public void WaterSurfWithoutMoveAbilitySwitchesItselfOff()
    {
        Program.BuildScene();
        var creature = new GameObject("Creature");
        creature.SetActive(false);
        var surfObject = new GameObject("WaterSurf");
        surfObject.transform.SetParent(creature.transform);
        var surf = surfObject.AddComponent<WaterSurfAbility>();
        creature.AddComponent<Animal>();
        creature.SetActive(true);

        Engine.Step(Program.FrameTime);

        Assert.False(surf.active);
        Assert.False(surfObject.activeSelf);
    }
}
