/*
 * Tests of water surfing. The player is pushed forward across the lake, where speed, height and
 * the other abilities are checked, then walks on to land past it. StartAloneOnACreature builds a
 * creature carrying a single ability, which shows how the surf ability behaves without a move
 * ability.
 */
using UnityEngine;
using Xunit;

public class WaterTests
{
    [Fact]
    public void PlayerFloatsSlowerOnTheLakeAndWalksOnAfterIt()
    {
        var scene = Program.BuildScene();
        Engine.Step(Program.FrameTime);
        // Path finding must treat "water" as an available tag.
        Assert.Contains("water", scene.pathFind.availableTags);
        scene.forwardButton.OnPointerDown(new UnityEngine.EventSystems.PointerEventData());
        var landSpeed = Program.Speed(scene);

        // Once past z 4 the player floats, so fifty samples require water speed and a height
        // within 0.5 ± amplitude.
        Program.StepUntil(() => scene.player.transform.position.z > 4);
        for (var frame = 0; frame < 50; frame++)
        {
            Assert.Equal(scene.waterSurf.speedMultiplier * landSpeed, Program.Speed(scene), 2);
            Assert.InRange(scene.player.transform.position.y, 0.5f - scene.waterSurf.amplitude, 0.5f + scene.waterSurf.amplitude);
        }
        // While floating, attack, gravity and rotation to the ground are all off.
        Assert.False(scene.attack.active);
        Assert.False(scene.player.useGravity);
        Assert.False(scene.move.rotateToGround);

        // Past z 9 the player is back on land at y 0, with land speed and all three restored.
        Program.StepUntil(() => scene.player.transform.position.z > 9);
        Assert.Equal(0, scene.player.transform.position.y);
        Assert.Equal(landSpeed, Program.Speed(scene), 2);
        Assert.True(scene.attack.active && scene.player.useGravity && scene.move.rotateToGround);
    }

    internal static T StartAloneOnACreature<T>() where T : Ability
    {
        Program.BuildScene();
        var creature = new GameObject("Creature");
        // The creature stays inactive until both components are added, so Unity defers the
        // ability's Awake and OnEnable until Animal is present.
        creature.SetActive(false);
        var abilityObject = new GameObject(typeof(T).Name);
        abilityObject.transform.SetParent(creature.transform);
        var ability = abilityObject.AddComponent<T>();
        creature.AddComponent<Animal>();
        creature.SetActive(true);
        Engine.Step(Program.FrameTime);
        return ability;
    }

    [Fact]
    public void WaterSurfWithoutMoveAbilitySwitchesItselfOff()
    {
        // With no move ability on the creature, the surf ability deactivates both itself and its
        // GameObject.
        var surf = StartAloneOnACreature<WaterSurfAbility>();

        Assert.False(surf.active);
        Assert.False(surf.gameObject.activeSelf);
    }
}
